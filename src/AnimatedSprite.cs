/*
 * Plays a keyframed 2D animation on a PackedSprite and/or a SuperSprite, moving, rotating, scaling
 * and showing them over time. AnimKey holds one key, filled either by SetDefaultValues or by
 * ReadFromXml. AnimatedSprite collects keys through AddKeyFrame; PlayAnim starts at key 0, and
 * UpdateAnim must then be called each frame. UpdateAnim interpolates the current key from the time
 * it was entered and calls SetKeyFrame to move to the next key, which in turn applies the new
 * key's first pose through UpdateAnim.
 */
using UnityEngine;
using System;
using System.Xml;

/**
 * @struct AnimKey
 * @brief Structure pour stocker l'information d'une image clef d'animation.
 */
public struct AnimKey
{
	/// <summary>
	/// Sub-animation index played on the sprites when this key is entered; -1 leaves the sprite's
	/// current animation running.
	/// </summary>
	public int nAnimId;
	public Vector2 vStart;
	public Vector2 vEnd;
	public float fStartRotate;
	public float fEndRotate;
	public float fStartScale;
	public float fEndScale;
	public float fDuration;
	public bool bVisible;
	public bool bPlayCbk;
	public bool bIsFlipped;
	public MapAudio mapAudio;
	
	/**
	 * @fn SetDefaultValues
	 * @brief Assigner des valeurs par défault à la structure pour être sur que le chargement depuis le xml assigne toutes les variables.
	 */
	public void SetDefaultValues()
	{
		nAnimId = -1;
		vStart = Vector2.zero;
		vEnd = Vector2.zero;
		fStartRotate = 0f;
		fEndRotate = 0f;
		fStartScale = 1f;
		fEndScale = 1f;
		fDuration = 1f;
		bVisible = true;
		bPlayCbk = false;
		bIsFlipped = false;
		mapAudio = MapAudio.Aud_Count;
	}
	
	/// <summary>
	/// Each end value falls back to its start value, so a key that omits an end attribute holds
	/// that property still. A missing fDuration gives 0 here, and UpdateAnim then jumps to the end
	/// values and moves on to the next key.
	/// </summary>
	public void ReadFromXml(ref XmlReader xr)
	{
		nAnimId = Tools.GetXmlIntAttribute(ref xr, "nAnimId", 0);
		vStart.x = Tools.GetXmlFloatAttribute(ref xr, "vStartX", 0f);
		vStart.y = Tools.GetXmlFloatAttribute(ref xr, "vStartY", 0f);
		vEnd.x = Tools.GetXmlFloatAttribute(ref xr, "vEndX", vStart.x);
		vEnd.y = Tools.GetXmlFloatAttribute(ref xr, "vEndY", vStart.y);
		fStartRotate = Tools.GetXmlFloatAttribute(ref xr, "fStartRotate", 0f);
		fEndRotate = Tools.GetXmlFloatAttribute(ref xr, "fEndRotate", fStartRotate);
		fStartScale = Tools.GetXmlFloatAttribute(ref xr, "fStartScale", 1f);
		fEndScale = Tools.GetXmlFloatAttribute(ref xr, "fEndScale", fStartScale);
		fDuration = Tools.GetXmlFloatAttribute(ref xr, "fDuration", 0f);
		bVisible = Tools.ReadBool(xr.GetAttribute("Visible"), true);
		bPlayCbk = Tools.ReadBool(xr.GetAttribute("PlayCbk"), false);
		bIsFlipped = Tools.ReadBool(xr.GetAttribute("Flipped"), false);
        try
        {
            // A missing attribute gives a null string, so Enum.Parse throws ArgumentNullException.
            // The catch maps that to Aud_Count, which SetKeyFrame reads as no sound.
            mapAudio = (MapAudio)System.Enum.Parse(typeof(MapAudio), xr.GetAttribute("mapAudio"));
        }
        catch (ArgumentNullException) { mapAudio = MapAudio.Aud_Count; }
	}

    public void DebugPrint()
    {
        Debug.Log("## nAnimId : " + nAnimId + " vStart : " + vStart + " vEnd : " + vEnd + " bVisible : " + bVisible);
        Debug.Log("## fStartRotate : " + fStartRotate + " fEndRotate : " + fEndRotate + " fDuration : " + fDuration);
    }
}

/**
 * @class AnimatedSprite
 * @brief Base pour construire un sprite animé.
 */
public class AnimatedSprite
{
	public PackedSprite		m_Ps;
    public SuperSprite      m_Ss;       //!<supersprite associated to keys
	
	// Key Array
	public AnimKey[]		m_KeyArray;
	/// <summary>
	/// Index into m_KeyArray of the key being interpolated, and the Time.time at which that key was
	/// entered.
	/// </summary>
	public int				m_nCurrentKey;
	public float			m_fKeyStartTime;
	
	public bool				m_bIsPlaying;
	public bool				m_bIsLoop;
	
	/**
	 * @fn 	Constructor 
	 */
	public AnimatedSprite()
	{
		m_Ps = null;
		m_Ss = null;
		m_KeyArray = new AnimKey[0];
		m_bIsPlaying = false;
	}
	
	public void Destroy()
	{
		// Destruction du sprite packé.
		if (m_Ps != null) {
			UnityEngine.Object.Destroy(m_Ps.gameObject);
		}
		if (m_Ss != null) {
			UnityEngine.Object.Destroy(m_Ss.gameObject);
		}
		m_Ps = null;
		m_Ss = null;
		// Destruction des clefs d'animation.
		m_KeyArray = null;
	}
	
	/// <summary>
	/// Keys play in the order they are added; each call copies the array into one a slot longer.
	/// </summary>
	public void AddKeyFrame(AnimKey key)
	{
		int length = m_KeyArray.Length;
		Array.Resize(ref m_KeyArray, length+1);
		m_KeyArray[length] = key;
	}

    public void DebugPrint()
    {
        Debug.Log("#####################################################");
        Debug.Log("#### anim count : " + m_KeyArray.Length);
        for (int i = 0; i < m_KeyArray.Length; i++)
        {
            m_KeyArray[i].DebugPrint();
        }
    }
	
	/**
	 * @fn PlayAnim.
	 */
	public void PlayAnim(bool bIsLoop)
	{
		// At least one key is required, because SetKeyFrame reads m_KeyArray[0] without a length
		// check.
		m_nCurrentKey = 0;
		m_bIsLoop = bIsLoop;
		m_bIsPlaying = true;
		SetKeyFrame(0);
	}
	
	/// <summary>
	/// Returns Anim_Callback when the entered key has bPlayCbk set, letting the caller react at
	/// that key.
	/// </summary>
	public AnimReturn SetKeyFrame(int nkey)
	{
		if (m_KeyArray == null)
			return AnimReturn.Anim_End;
		
		// Set image visible
		if (m_Ps != null)
		{
			m_Ps.gameObject.SetActiveRecursively(m_KeyArray[nkey].bVisible);
            if (m_KeyArray[nkey].nAnimId != -1)
            {
                m_Ps.PlayAnim(m_KeyArray[nkey].nAnimId);
            }
		}
        if (m_Ss != null)
        {
			m_Ss.gameObject.SetActiveRecursively(m_KeyArray[nkey].bVisible);
            if (m_KeyArray[nkey].nAnimId != -1)
            {
                m_Ss.PlayAnim(m_KeyArray[nkey].nAnimId);
            }
        }
		
		// The start time is set before UpdateAnim so the elapsed time is 0 and the sprite snaps to
		// this key's start values. A key with duration 0 is already complete, so that same call
		// moves on to the following key.
		m_fKeyStartTime = Time.time;
		UpdateAnim();

        if (m_KeyArray[nkey].mapAudio != MapAudio.Aud_Count)
        {
            MapSpec.PlaySfx(m_KeyArray[nkey].mapAudio, false);
        }

		return (m_KeyArray[nkey].bPlayCbk ? AnimReturn.Anim_Callback : AnimReturn.Anim_Play);
	}
	
	public AnimReturn UpdateAnim()
	{
		if (!m_bIsPlaying)
			return AnimReturn.Anim_End;

		float fTime = Time.time;
		float fGap = fTime - m_fKeyStartTime;
		
		// Progress is clamped to 1 so an overshooting frame lands exactly on the end values. For
		// example, with fDuration 2 and 0.5 s elapsed the coefficient is 0.25, so x moving from 0
		// to 100 sits at 25. A key of duration 0 lands on its end values at once.
		float fTimeCoeff = m_KeyArray[m_nCurrentKey].fDuration > 0.0f ? Mathf.Min(1.0f, fGap/m_KeyArray[m_nCurrentKey].fDuration) : 1.0f;
		
		float fPosX = (m_KeyArray[m_nCurrentKey].vEnd.x - m_KeyArray[m_nCurrentKey].vStart.x)*fTimeCoeff+m_KeyArray[m_nCurrentKey].vStart.x;
		float fPosY = (m_KeyArray[m_nCurrentKey].vEnd.y - m_KeyArray[m_nCurrentKey].vStart.y)*fTimeCoeff+m_KeyArray[m_nCurrentKey].vStart.y;
		
		// Only x and y are animated; z keeps the sprite's current local depth. When both sprites
		// exist, m_Ss's position is the one read.
		Vector3 v3Pos = Vector3.zero;
		if (m_Ps != null)
		{
			v3Pos = m_Ps.transform.localPosition;
		}
        if (m_Ss != null)
        {
			v3Pos = m_Ss.transform.localPosition;
        }
		
		v3Pos.x = fPosX;
		v3Pos.y = fPosY;
		
		// For example, rotating from 0 to 90 degrees at coefficient 0.5 gives 45, and scaling from
		// 1 to 3 at the same coefficient gives 2.
		float fRotation = m_KeyArray[m_nCurrentKey].fStartRotate + ((m_KeyArray[m_nCurrentKey].fEndRotate - m_KeyArray[m_nCurrentKey].fStartRotate)*fTimeCoeff);
		float fScale = m_KeyArray[m_nCurrentKey].fStartScale + ((m_KeyArray[m_nCurrentKey].fEndScale - m_KeyArray[m_nCurrentKey].fStartScale)*fTimeCoeff);
		
		if (m_Ps != null)
		{
			m_Ps.transform.localPosition = v3Pos;
			m_Ps.transform.rotation = Quaternion.AngleAxis(fRotation, Vector3.forward);
			// A flipped key mirrors only the PackedSprite, by negating x: scale 2 becomes (-2, 2,
			// 2).
			m_Ps.transform.localScale = new Vector3((m_KeyArray[m_nCurrentKey].bIsFlipped?-fScale:fScale), fScale, fScale);
		}
		
		if (m_Ss != null)
		{
			m_Ss.transform.localPosition = v3Pos;
			m_Ss.transform.rotation = Quaternion.AngleAxis(fRotation, Vector3.forward);
			m_Ss.transform.localScale = new Vector3(fScale, fScale, fScale);
		}
		
		AnimReturn result = AnimReturn.Anim_Play;

		// The key ends once its elapsed time reaches fDuration; after the last key, the index
		// wraps to 0.
		if (fGap >= m_KeyArray[m_nCurrentKey].fDuration)
		{
			// Go to next key, or exit if not longer anims
			if (m_nCurrentKey < (m_KeyArray.Length-1))
			{
				m_nCurrentKey++;
			}
			else
			{
				m_nCurrentKey = 0;
				if (!m_bIsLoop)
				{
					// A non-looping animation stops here, and later UpdateAnim calls return
					// Anim_End at once.
					m_bIsPlaying = false;
					return AnimReturn.Anim_End;
				}
				
			}
			// The key's Anim_Play or Anim_Callback status is passed on to the caller.
			result = SetKeyFrame(m_nCurrentKey);
		}
		
		return result;
	}
}
