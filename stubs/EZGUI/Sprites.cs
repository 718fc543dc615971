// Stand-in for the sprite library (SpriteManager 2 API): sprites that keep their animations and
// advance them with the frames. Nothing is drawn.
using System;
using UnityEngine;

/// <summary>
/// A sprite needs a Renderer on its object, and adds one when it is added.
/// </summary>
public class SpriteRoot : MonoBehaviour
{
	void Awake()
	{
		if (GetComponent<Renderer>() == null)
			gameObject.AddComponent<Renderer>();
	}
}

/// <summary>
/// One animation: its frames, frame rate and loop, and the frame it shows now.
/// </summary>
[Serializable]
public class UVAnimation
{
	public string name;
	public int frameCount;
	public float framerate;
	public bool loop;
	internal int m_nCurFrame;

	public int GetCurPosition()
	{
		return m_nCurFrame;
	}

	public int GetFrameCount()
	{
		return frameCount;
	}
}

public class PackedSprite : SpriteRoot
{
	public Vector3 offset;
	public UVAnimation[] animations = new UVAnimation[0];

	int m_nCurAnim = -1;
	bool m_bPlaying;
	bool m_bPaused;
	bool m_bReverse;
	float m_fAnimTime;

	public int CurAnimIndex
	{
		get { return m_nCurAnim; }
	}

	public UVAnimation GetCurAnim()
	{
		return m_nCurAnim < 0 ? null : animations[m_nCurAnim];
	}

	public void PlayAnim(int nAnim)
	{
		Play(nAnim, false);
	}

	public void PlayAnim(string sName)
	{
		for (int i = 0; i < animations.Length; i++)
		{
			if (animations[i].name == sName)
			{
				Play(i, false);
				return;
			}
		}
	}

	public void PlayAnimInReverse(int nAnim)
	{
		Play(nAnim, true);
	}

	public bool IsAnimating()
	{
		return m_bPlaying;
	}

	public void StopAnim()
	{
		m_bPlaying = false;
	}

	public void PauseAnim()
	{
		m_bPaused = true;
	}

	public void UnpauseAnim()
	{
		m_bPaused = false;
	}

	void Play(int nAnim, bool bReverse)
	{
		if (nAnim < 0 || nAnim >= animations.Length)
			return;
		m_nCurAnim = nAnim;
		m_bReverse = bReverse;
		m_bPlaying = true;
		m_bPaused = false;
		m_fAnimTime = 0;
		ShowFrame(0);
	}

	void Update()
	{
		if (!m_bPlaying || m_bPaused)
			return;
		UVAnimation anim = animations[m_nCurAnim];
		m_fAnimTime += Time.deltaTime;
		int nStep = (int)(m_fAnimTime * anim.framerate);
		if (!anim.loop && nStep >= anim.frameCount)
		{
			nStep = anim.frameCount - 1;
			m_bPlaying = false;
		}
		ShowFrame(nStep);
	}

	void ShowFrame(int nStep)
	{
		UVAnimation anim = animations[m_nCurAnim];
		nStep = anim.frameCount > 0 ? nStep % anim.frameCount : 0;
		anim.m_nCurFrame = m_bReverse ? Math.Max(0, anim.frameCount - 1 - nStep) : nStep;
	}
}

/// <summary>
/// A clip of a Sprite's animation; its frames start at the pixel "start".
/// </summary>
[Serializable]
public class UVAnimation_Auto
{
	public Vector2 start;
}

[Serializable]
public class UVAnimation_Multi
{
	public UVAnimation_Auto[] clips = new UVAnimation_Auto[0];

	/// <summary>
	/// Rebuilds the frames from the clips: the sprite then shows the first clip from its start.
	/// </summary>
	public void BuildUVAnim(Sprite sprite)
	{
		if (clips.Length > 0 && clips[0] != null)
			sprite.SetLowerLeftPixel((int)clips[0].start.x, (int)clips[0].start.y);
	}
}

/// <summary>
/// A sprite cut from a texture by its lower left pixel, size and UVs, tinted by its colour.
/// </summary>
public class Sprite : SpriteRoot
{
	public UVAnimation_Multi[] animations = new UVAnimation_Multi[0];
	public float width;
	public float height;

	Color m_Color = Color.white;
	Vector2 m_vLowerLeftPixel;
	Rect m_UVs;

	public Color color
	{
		get { return m_Color; }
	}

	public Vector2 lowerLeftPixel
	{
		get { return m_vLowerLeftPixel; }
	}

	public void SetColor(Color col)
	{
		m_Color = col;
	}

	public void SetLowerLeftPixel(int x, int y)
	{
		m_vLowerLeftPixel = new Vector2(x, y);
	}

	public void SetUVs(Rect uvs)
	{
		m_UVs = uvs;
	}
}

/// <summary>
/// One animation of a SuperSprite: which of its sprites shows it, and which of that sprite's
/// animations plays.
/// </summary>
[Serializable]
public class SuperSpriteAnim
{
	public string name;
	public PackedSprite sprite;
	public int nSpriteAnim;

	public int GetCurAnim()
	{
		return nSpriteAnim;
	}
}

/// <summary>
/// Plays animations that each show one of its sprites; the others are hidden.
/// </summary>
public class SuperSprite : MonoBehaviour
{
	public SuperSpriteAnim[] animations = new SuperSpriteAnim[0];
	SuperSpriteAnim m_CurAnim;

	public SpriteRoot CurrentSprite
	{
		get { return m_CurAnim != null ? m_CurAnim.sprite : null; }
	}

	public SuperSpriteAnim GetCurAnim()
	{
		return m_CurAnim;
	}

	public void PlayAnim(int nAnim)
	{
		if (nAnim < 0 || nAnim >= animations.Length)
			return;
		m_CurAnim = animations[nAnim];
		foreach (SuperSpriteAnim anim in animations)
			anim.sprite.gameObject.SetActiveRecursively(anim == m_CurAnim);
		m_CurAnim.sprite.PlayAnim(m_CurAnim.nSpriteAnim);
	}

	public bool IsAnimating()
	{
		return m_CurAnim != null && m_CurAnim.sprite.IsAnimating();
	}

	public void StopAnim()
	{
		if (m_CurAnim != null)
			m_CurAnim.sprite.StopAnim();
	}

	public void PauseAnim()
	{
		if (m_CurAnim != null)
			m_CurAnim.sprite.PauseAnim();
	}

	public void UnpauseAnim()
	{
		if (m_CurAnim != null)
			m_CurAnim.sprite.UnpauseAnim();
	}
}
