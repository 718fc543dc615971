/*
 * Runs the options menu for language, music and effects volume, help display, windowed mode and
 * credits. Start first decides whether languages appear as flags or as text labels, then finds the
 * current language's index. It also loads both sliders from the saved options and wires the toggle
 * and credits callbacks. Handlers write straight into the shared save data and game singleton, and
 * the back button saves before changing scene. Update keeps the windowed toggle in step with the
 * saved fullscreen flag.
 */
using UnityEngine;

public class MNU_Options : MNU_Common 
{
	public enum SOUNDS
	{
		S_OK = 0,
		S_BACK = 1,
		S_PREV = 2,
		S_NEXT = 3,
		S_GAUGE = 4
	};

	/// <summary>
	/// Highest flag-array index that has a flag animation; any language beyond it forces text
	/// labels.
	/// </summary>
	const int FLAGANIM_MAXID = 5;
	public PackedSprite		m_titleSprites;
	public PackedSprite		m_flagSprites;
	public UISlider			m_bgmSlider;
	public UISlider			m_sfxSlider;
	public CreditsScript	m_creditsScript;
	public UIPanel			m_creditsPanel;
	public UIPanel			m_mainPanel;
	public ToggleButtons    m_showHelpBtn;
	public ToggleButtons	m_windowedBtn;
	public GameObject		m_langGroup;
	public SpriteText		m_langLabel;

	/// <summary>
	/// Language codes in flag order. The same index selects the label text ID in the next array, so
	/// the two arrays must stay aligned.
	/// </summary>
	string [] m_flagAnimArray = new string[]{"FR","EN","GE","SP","IT","NL","PO","SW","RU","CN","JP","KR"};
	string [] m_LangTxtArray = new string[]{"LANGUAGE_FR","LANGUAGE_EN","LANGUAGE_GE","LANGUAGE_SP","LANGUAGE_IT","LANGUAGE_NL",
											"LANGUAGE_PO","LANGUAGE_SW","LANGUAGE_RU","LANGUAGE_CN","LANGUAGE_JP","LANGUAGE_KR"};

	int 					m_nCurrentFlagIdx;
	AudioListener 			m_audioListener;
	/// <summary>
	/// Counts effects-slider updates so that the gauge sound skips the first two.
	/// </summary>
	int						m_nSfxSliderUpdateCount;
	bool					m_bUseTextNoFlags;

	// Use this for initialization
	void Start () 
	{
		GameSingleton.Instance.ManageResolution(true);

		LangManager	langMgr = LangManager.GetInstance();

		// Must run before UpdateFlag, which reads m_bUseTextNoFlags.
		CheckFlagOrTexts();

		string		langName = langMgr.GetCurrentLanguageName();
		int			i;

		// If the current language is not in the list, the index stays at 0.
		for (i = 0; i < m_flagAnimArray.Length; ++i)
		{
			if (m_flagAnimArray[i] == langName)
			{
				m_nCurrentFlagIdx = i;
			}
		}

		UpdateFlag();

		m_audioListener	= FindObjectOfType(typeof(AudioListener)) as AudioListener;

		OptionsInfo		options = GameSingleton.Instance.saveData.m_OptionsInfo;

		if (m_bgmSlider != null)
		{
			m_bgmSlider.Value				=	options.fMusicVolume;
			m_bgmSlider.defaultValue		=	options.fMusicVolume;
		}

		if (m_sfxSlider != null)
		{
			m_sfxSlider.Value				=	options.fSfxVolume;
			m_sfxSlider.defaultValue		=	options.fSfxVolume;
		}

		if (m_showHelpBtn != null) 
		{
			m_showHelpBtn.SetButtonValidateDelegate(OnShowHelpButton);
		}
		UpdateShowHelp();

		if (m_windowedBtn != null) 
		{
			m_windowedBtn.SetButtonValidateDelegate(OnWindowedButton);
		}
		UpdateWindowed();
		
		AssetHolder	assetHolder = GameSingleton.Instance.AssetHolder;

		GameSingleton.Instance.gameContext.PlayAmbiance(assetHolder.GameAmbArray[4]);

		if (m_creditsScript != null)
		{
			m_creditsScript.SetEndDelegate(OnEndCredits);
		}
	}
	
	// Update is called once per frame
	void Update () 
	{
		CheckWindowed();
	}

	void OnBackButton()
	{
		PlaySfx((int) SOUNDS.S_BACK);

		GameSingleton	game = GameSingleton.Instance;

		// Saving comes first, so option changes persist whichever scene follows.
		game.Save();

		if (game.gameContext.m_FromScene == SceneFrom.From_Menu)
		{
			Application.LoadLevel("Title");
		}
		else
		{
			game.gameContext.m_FromScene = SceneFrom.From_Options;
			game.LoadScene("Map");
		}
	}

	void OnLangPrevButton()
	{
		int		nSize	= m_flagAnimArray.Length;

		if (LangManager.GetLanguageCount() > 0)
		{
			// Adding nSize - 1 instead of subtracting 1 keeps the index non-negative: with 12
			// codes, 0 becomes 11. The loop then skips codes that LangManager does not know (index
			// -1).
			m_nCurrentFlagIdx = (m_nCurrentFlagIdx + nSize - 1) % nSize;

			while (LangManager.GetLanguageIndex(m_flagAnimArray[m_nCurrentFlagIdx]) == -1)
			{
				m_nCurrentFlagIdx = (m_nCurrentFlagIdx + nSize - 1) % nSize;
			}

			UpdateFlag();
			PlaySfx((int) SOUNDS.S_PREV);
		}
	}

	void OnLangNextButton()
	{
		int		nSize	= m_flagAnimArray.Length;

		if (LangManager.GetLanguageCount() > 0)
		{
			// The same wrap going forward: 11 becomes 0.
			m_nCurrentFlagIdx = (m_nCurrentFlagIdx + 1) % nSize;

			while (LangManager.GetLanguageIndex(m_flagAnimArray[m_nCurrentFlagIdx]) == -1)
			{
				m_nCurrentFlagIdx = (m_nCurrentFlagIdx + 1) % nSize;
			}

			UpdateFlag();
			PlaySfx((int) SOUNDS.S_NEXT);
		}
	}

	void UpdateFlag()
	{
		// With one language or none there is nothing to choose, so the whole language group is
		// hidden.
		if (LangManager.GetLanguageCount() > 1)
		{
			LangManager	langMgr = LangManager.GetInstance();

			if (m_bUseTextNoFlags)
			{
				Debug.Log("##### m_nCurrentFlagIdx : " + m_nCurrentFlagIdx + " ## " + m_LangTxtArray[m_nCurrentFlagIdx] + " ## " + langMgr.GetString(m_LangTxtArray[m_nCurrentFlagIdx]));
				if (m_langLabel != null)
				{
					TranslationScript	transScript = m_langLabel.gameObject.GetComponent<TranslationScript>();

					if (transScript != null)
					{
						// Text mode points the label's TranslationScript at that language's name
						// string and hides the flag sprite.
						transScript.m_sTextID = m_LangTxtArray[m_nCurrentFlagIdx];
					}
				}

				if (m_flagSprites != null)
				{
					m_flagSprites.gameObject.SetActiveRecursively(false);
				}
			}
			else
			{
				if (m_flagSprites != null)
				{
					m_flagSprites.PlayAnim(m_flagAnimArray[m_nCurrentFlagIdx]);
				}

				if (m_langLabel != null)
				{
					m_langLabel.gameObject.SetActiveRecursively(false);
				}
			}

			// The language switches after the display is set. The title artwork then shows its
			// French version only for "FR", and English otherwise.
			langMgr.ChangeCurrentLanguage(m_flagAnimArray[m_nCurrentFlagIdx]);

			if (m_titleSprites != null)
			{
				m_titleSprites.PlayAnim(LangManager.GetInstance().GetCurrentLanguageName() == "FR" ? "FR" : "EN");
			}
		}
		else if (m_langGroup != null)
		{
			m_langGroup.SetActiveRecursively(false);
		}
	}

	void OnMusicSlider()
	{
		if (m_bgmSlider != null)
		{
			UpdateMusicVolume(m_bgmSlider.Value);
		}
	}

	void OnMusicPrevButton()
	{
		if (m_bgmSlider != null)
		{
			// The slider moves in steps of 0.1, and the sound plays even when no slider is
			// assigned.
			m_bgmSlider.Value -= 0.1f;
		}

		PlaySfx((int) SOUNDS.S_PREV);
	}

	void OnMusicNextButton()
	{
		if (m_bgmSlider != null)
		{
			m_bgmSlider.Value += 0.1f;
		}

		PlaySfx((int) SOUNDS.S_NEXT);
	}

	void OnSfxSlider()
	{
		if (m_sfxSlider != null)
		{
			UpdateSfxVolume(m_sfxSlider.Value);
		}
	}

	void OnSfxPrevButton()
	{
		if (m_sfxSlider != null)
		{
			m_sfxSlider.Value -= 0.1f;
		}

		PlaySfx((int) SOUNDS.S_PREV);
	}

	void OnSfxNextButton()
	{
		if (m_sfxSlider != null)
		{
			m_sfxSlider.Value += 0.1f;
		}

		PlaySfx((int) SOUNDS.S_NEXT);
	}

	void UpdateMusicVolume(float fVolume)
	{
		// The level is applied to the listener's own audio source, if it has one, and also through
		// the singleton.
		if (m_audioListener != null && m_audioListener.audio != null)
		{
			m_audioListener.audio.volume	= fVolume;
		}

		GameSingleton.Instance.SetMusicVolume(fVolume);
	}

	void UpdateSfxVolume(float fVolume)
	{
		Debug.Log("#### UpdateSfxVolume : " + fVolume);
		OptionsInfo		options = GameSingleton.Instance.saveData.m_OptionsInfo;

		// Written straight into the saved options, so the next PlaySfx already uses the new level.
		options.fSfxVolume	= fVolume;

		++m_nSfxSliderUpdateCount;
		// The gauge sample plays only from the third update on, and only when nothing else is
		// playing, so samples never overlap.
		if (m_nSfxSliderUpdateCount > 2 && !IsPlayingSfx())
		{
			PlayOnlySfx((int) SOUNDS.S_GAUGE);
		}
	}
	
    void OnShowHelpButton(int nState)
    {
        // Sets all three maps together to the button's new state; 0x3f turns on the six low
        // bits.
        for (int nMap = 0; nMap < 3; nMap++)
        {
            MapInfo info = GameSingleton.Instance.GetMapInfo(nMap);
			if (nState != ToggleButtons.STATE_ON)
			{
				info.nShowHelpMask = 0;
			}
			else
			{
				info.nShowHelpMask = 0x3f;
			}
        }
        UpdateShowHelp();
    }

    void UpdateShowHelp()
    {
        if (m_showHelpBtn != null)
        {
            // Reads only the current map. OnShowHelpButton writes all three maps alike, so any one
            // of them reflects the state.
            MapInfo info = GameSingleton.Instance.GetMapInfo();
            m_showHelpBtn.SetButtonState(info.nShowHelpMask != 0 ? ToggleButtons.STATE_ON : ToggleButtons.STATE_OFF);
        }
    }
	
	void OnWindowedButton(int nState)
	{
		OptionsInfo options = GameSingleton.Instance.saveData.m_OptionsInfo;
		// Flips the flag whatever nState is, applies the resolution, then sets the button from the
		// flag. The button shows ON for windowed.
		options.bFullScreen = !options.bFullScreen;
		SuperCamera.CheckResolution(options.bFullScreen);
		UpdateWindowed();
	}
	
	void UpdateWindowed()
	{
		if (m_windowedBtn != null)
		{
			OptionsInfo options = GameSingleton.Instance.saveData.m_OptionsInfo;
			bool doWindow = !options.bFullScreen;
			m_windowedBtn.SetButtonState(doWindow ? ToggleButtons.STATE_ON : ToggleButtons.STATE_OFF);
		}
	}
	
	void CheckWindowed()
	{
		if (m_windowedBtn != null)
		{
			int state = m_windowedBtn.GetState();
			bool doWindow = !GameSingleton.Instance.saveData.m_OptionsInfo.bFullScreen;
			// Resyncs only when the button state and the saved flag disagree.
			if ((state == ToggleButtons.STATE_ON && !doWindow) || (state != ToggleButtons.STATE_ON && doWindow))
			{
				m_windowedBtn.SetButtonState(doWindow ? ToggleButtons.STATE_ON : ToggleButtons.STATE_OFF);
			}
		}
	}
	
	void OnCreditsButton()
	{
		// Swaps the main panel for the credits panel and starts scrolling. OnEndCredits,
		// registered in Start, reverses each step.
		if (m_mainPanel != null)
		{
			m_mainPanel.Dismiss();
		}

		if (m_creditsPanel != null)
		{
			m_creditsPanel.BringIn();
		}

		if (m_creditsScript != null)
		{
			m_creditsScript.StartScrolling();
		}

		PlaySfx((int) SOUNDS.S_OK);
	}

	void OnEndCredits()
	{
		if (m_creditsPanel != null)
		{
			m_creditsPanel.Dismiss();
		}

		if (m_mainPanel != null)
		{
			m_mainPanel.BringIn();
		}

		if (m_creditsScript != null)
		{
			m_creditsScript.StopScrolling();
		}

		PlaySfx((int) SOUNDS.S_BACK);
	}

	void CheckFlagOrTexts()
	{
		int nLanguageCount = LangManager.GetLanguageCount();

		m_bUseTextNoFlags = false;
		for (int i = 0; i < nLanguageCount; ++i)
		{
			string sLangName = LangManager.GetLanguageName(i);
			int    j;

			// Empty loop: j ends at the code's index, or at 12 when the code is missing.
			for (j = 0; j < m_flagAnimArray.Length && m_flagAnimArray[j] != sLangName; ++j)
			{
			}

			// Any language past index 5, or missing from the list (for example "RU" at 8),
			// switches the whole menu to text labels.
			if (j > FLAGANIM_MAXID)
			{
				m_bUseTextNoFlags = true;
				break;
			}
		}
	}
}
