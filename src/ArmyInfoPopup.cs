using UnityEngine;

[System.Serializable]
public class RegInfo
{
	public PackedSprite Ps;
	public SpriteText St;
	
	public void Destroy()
	{
		Ps = null;
		St = null;
	}
}

/**
 * @class ArmyInfoPopup
 * @brief PopUp.
 */
public class ArmyInfoPopup : MonoBehaviour
{
	public RegInfo[]		m_RegInfoArray = new RegInfo[0];
	public SpriteText		m_CountryLabel;
	
	private PopupOpenAnim	m_PopupAnim = new PopupOpenAnim();
	
	public ARMY_SIDE		m_As;    //!<result of attacker/defender

    public PackedSprite     m_BattleResult;  //!<animation display for battle
    public int              m_nRefAnimId;   //!<current anim id used to display
    public float m_fStartBlinkTime;    //!<start time to blink battle result sprite
    private const float BLINKTIME = 0.2f; //!<time to blink battle result sprite
	
	public ArmyRegimentInfo	m_StartInfo;
	public ArmyRegimentInfo	m_EndInfo;
	
	public ArmyInfoPopup()
	{
	}
	
	private void Start()
	{
	}
	
	private void Update()
	{
	}

    /**
     * @fn	Destructor.
     */
	public void Destroy()
	{
		// Only references are cleared here. No GameObject is destroyed.
		if(m_RegInfoArray!=null)
		{
			for(int i=0;i<m_RegInfoArray.Length;i++)
			{
				if(m_RegInfoArray[i]!=null)
				{
					m_RegInfoArray[i].Destroy();
					m_RegInfoArray[i] = null;
				}
			}
			m_RegInfoArray = null;
		}
		m_CountryLabel = null;
	}

    /**
     * @fn  Change visibility.
     * @param   bShow true --> sprite is visible.
     */
	public void ShowHide(bool bShow)
	{
		gameObject.SetActiveRecursively(bShow);
        // The battle result always ends up hidden here. Only SetBattleResultAnim shows it again.
        m_BattleResult.gameObject.SetActiveRecursively(false);
	}

    /**
     * @fn  Set the armt info.
     * @param   Ainfo   Army infos to use.
     * @param   Ctry    Country related to army.
     */
	public void SetInfo(ArmyInfo Ainfo, Country Ctry)
	{
		// Start counts are kept so UpdateInfos can interpolate toward the counts from SetEndInfo.
		m_StartInfo.nInf = Ainfo.nInf;
		m_StartInfo.nCav = Ainfo.nCav;
		m_StartInfo.nArt = Ainfo.nArt;
		m_As = Ainfo.nSide;
		
		if(Ctry!=null && m_CountryLabel != null)
		{
			LangManager lang = LangManager.GetInstance();
			LangManager.GetInstance().SetText(m_CountryLabel, lang.GetString(Ctry.m_Infos.m_sName));	
		}
		
		for(int i=0;i<m_RegInfoArray.Length;i++)
		{
			// Slots run infantry, cavalry, artillery. Anims 0 to 2 are for the attacker and 3 to 5
			// for the other side. Slots past index 2 get an anim but no text.
			m_RegInfoArray[i].Ps.PlayAnim(i + (Ainfo.nSide == ARMY_SIDE.ARM_ATK ? 0 : 3));
			switch(i)
			{
            //Inf
			case 0:
				LangManager.GetInstance().SetText(m_RegInfoArray[i].St, Ainfo.nInf.ToString());
				break;
            //Cvl
            case 1:
				LangManager.GetInstance().SetText(m_RegInfoArray[i].St, Ainfo.nCav.ToString());
				break;
            //Art
            case 2:
				LangManager.GetInstance().SetText(m_RegInfoArray[i].St, Ainfo.nArt.ToString());
				break;
			}
		}		
	}

    /**
     * @fn  Set end info for transition.
     * @param   Ainfo   Army infos to use.
     */
	public void SetEndInfo(ArmyInfo Ainfo)
	{
		m_EndInfo.nInf = Ainfo.nInf;
		m_EndInfo.nCav = Ainfo.nCav;
		m_EndInfo.nArt = Ainfo.nArt;
	}

    /**
     * @fn Update sprite infos 
     * @param fCoeff  Time ratio.
     */
	public void UpdateInfos(float fCoeff)
	{
        // fCoeff 0 shows the start counts and 1 shows the end counts. The cast truncates, so start
        // 10, end 4 at 0.4 gives 4 + (int)3.6 = 7.
        int nCurrentInfoInf = m_EndInfo.nInf + (int)((m_StartInfo.nInf - m_EndInfo.nInf) * (1.0f - fCoeff));
        int nCurrentInfoCav = m_EndInfo.nCav + (int)((m_StartInfo.nCav - m_EndInfo.nCav) * (1.0f - fCoeff));
        int nCurrentInfoArt = m_EndInfo.nArt + (int)((m_StartInfo.nArt - m_EndInfo.nArt) * (1.0f - fCoeff));

		for (int i = 0; i < m_RegInfoArray.Length; i++)
        {
            m_RegInfoArray[i].Ps.PlayAnim(i + (m_As == ARMY_SIDE.ARM_ATK ? 0 : 3));
			switch(i)
			{
            //Inf
			case 0:
                LangManager.GetInstance().SetText(m_RegInfoArray[i].St, nCurrentInfoInf.ToString());
				break;
            //Cvl
			case 1:
                LangManager.GetInstance().SetText(m_RegInfoArray[i].St, nCurrentInfoCav.ToString());
				break;
            //Art
			case 2:
                LangManager.GetInstance().SetText(m_RegInfoArray[i].St, nCurrentInfoArt.ToString());
				break;
			}
		}

        //blink battle result anim
        if ((fCoeff >= 1.0f) && (m_BattleResult != null) && (m_BattleResult.gameObject.active == true))
        {
            // The sprite blinks with a 0.2 s period: m_nRefAnimId for the first 0.1 s, then
            // m_nRefAnimId + 1. It only blinks once fCoeff reaches 1 and the sprite is active.
            int nBlinkOffset = ((Time.time - m_fStartBlinkTime) % BLINKTIME > BLINKTIME / 2.0f) ? 1 : 0;
            m_BattleResult.PlayAnim(m_nRefAnimId + nBlinkOffset);
        }
	}

    /**
     * @fn Set battle anim info 
     * @param nRefId  anim id.
     */
    public void SetBattleResultAnim(int nRefId)
    {
        if (m_BattleResult != null)
        {
            m_BattleResult.gameObject.SetActiveRecursively(true);            
            m_nRefAnimId = nRefId;
            m_BattleResult.PlayAnim(nRefId);
            // Blink phase is measured from this time.
            m_fStartBlinkTime = Time.time;
        }
    }
}
