/*
 * Title menu controller. Start sets the resolution, plays the localized title animation, shows the
 * saved profile and the multiplayer icons, starts the ambiance and sets up the freemium button.
 * Button callbacks drive the flow: Play opens the profile popup, the profile buttons call
 * ActivateProfile, which saves the choice and redraws every label, and New either asks for
 * confirmation over an existing save or goes straight to Settings. Before most scene changes,
 * shared game context is marked as coming from the menu. Update hides the freemium button once the
 * premium state is detected.
 */
using UnityEngine;

public class MNU_Title : MNU_Common
{
    // Attributes
    public enum PROFILE { P_A, P_B, P_C, };
    /// <summary>
    /// Values are passed to PlaySfx as ints, so the member order decides which sound index is used.
    /// </summary>
    public enum SOUNDS { S_OK, S_QUIT, S_SELECT, S_BACK};

    public PackedSprite m_titleSprite;
    public UIActionBtn m_playBtn;
    public UIActionBtn m_successBtn;
    public UIActionBtn m_optionsBtn;
    public UIActionBtn m_quitBtn;
    public UIActionBtn m_FreemiumBtn;
    public UIPanel m_popupPanel;

    public UIButton m_profile1Btn;
    public UIButton m_profile2Btn;
    public UIButton m_profile3Btn;
    public UIButton m_continueBtn;
    public UIButton m_cancelBtn;
    public UIButton m_newBtn;

    public SpriteText m_statusLabel;
    public SpriteText m_dateLabel;
    public SpriteText m_playerLabel;
    public SpriteText m_cpuLabel;
    public SpriteText m_difficultyPlayer1Label;
    public SpriteText m_difficultyPlayer2Label;

    public PackedSprite m_player1Sprite;
    public PackedSprite m_player2Sprite;

    /// <summary>
    /// Entry i belongs to profile i and is matched with GetMapInfo(i).
    /// </summary>
    public PackedSprite []m_MultiSpritesArray = new PackedSprite[0];

    public UIPanel m_confirmPanel;

    /// <summary>
    /// Cached at Start so Update can see the switch to premium during the session.
    /// </summary>
    public bool m_bFreemiumVersion;

    // Methods
    void Start()
    {
        GameSingleton.Instance.ManageResolution(true);
		
        if(m_titleSprite != null)
		{
			// Any language other than "FR" plays the "EN" animation.
			m_titleSprite.PlayAnim(LangManager.GetInstance().GetCurrentLanguageName() == "FR" ? "FR" : "EN");
		}
		
        // The saved int is cast back to a profile; passing false keeps the select sound from
        // playing when the menu opens.
        ActivateProfile((PROFILE)GameSingleton.Instance.saveData.m_OptionsInfo.nSelectedProfile, false);

        UpdateMultiIcone();

        // Play MenuAmb
        {
            AssetHolder holder = GameSingleton.Instance.AssetHolder;
            // Menu ambiance is entry 4 of the ambiance array.
            GameSingleton.Instance.gameContext.PlayAmbiance(holder.GameAmbArray [4]);
        }
        
        m_bFreemiumVersion = GameSingleton.IsFreemiumVersion();
        if( m_FreemiumBtn != null )
        {
            // The button is shown only in the freemium version, and its callback is hooked only
            // then.
            m_FreemiumBtn.gameObject.SetActiveRecursively(m_bFreemiumVersion);

            if( m_bFreemiumVersion )
            {
                m_FreemiumBtn.SetValueChangedDelegate(OnFreemiumBtn);
            }
        }
    }

    void Update()
    {
        // Handle premium buied during this session
        if( m_bFreemiumVersion )
        {
            // Once premium is detected the flag is cleared, so the button is hidden once and the
            // check stops.
            if( !GameSingleton.IsFreemiumVersion() )
            {
                m_bFreemiumVersion = false;
                if(m_FreemiumBtn != null)
                {
                    m_FreemiumBtn.gameObject.SetActiveRecursively(false);
                }
            }
        }
    }

    /////////////////////////
    // Event Callbacks
    /////////////////////////

    void OnPlayButton()
    {
        if (m_popupPanel != null)
        {
            // With no popup panel the Play button acts like New.
            m_popupPanel.BringIn();
        }
        else
        {
            OnPopupNewButton();
        }

        PlaySfx((int)SOUNDS.S_OK);
    }

    void OnProfile1Button()
    {
        ActivateProfile(PROFILE.P_A, true);
    }

    void OnProfile2Button()
    {
        ActivateProfile(PROFILE.P_B, true);
    }

    void OnProfile3Button()
    {
        ActivateProfile(PROFILE.P_C, true);
    }

    #region Profiles

    void ActivateProfile(PROFILE profile, bool bPlaySound)
    {
        GameSingleton gameSingleton = GameSingleton.Instance;
        
        // Update buttons
        if (m_profile1Btn != null)  { m_profile1Btn.controlIsEnabled = (profile != PROFILE.P_A); }
        if (m_profile2Btn != null)  { m_profile2Btn.controlIsEnabled = (profile != PROFILE.P_B); }
        if (m_profile3Btn != null)  { m_profile3Btn.controlIsEnabled = (profile != PROFILE.P_C); }

        // Save selected profile
        int nSelectedProfile = (int)profile;
        // The choice goes into the options save data before the map and saved-game queries below.
        gameSingleton.saveData.m_OptionsInfo.nSelectedProfile = nSelectedProfile;

        MapInfo mapInfo = GameSingleton.Instance.GetMapInfo();

        bool bIsSavedGame = gameSingleton.IsSavedGame();

        // Update UI

        // Date
        if (m_dateLabel != null)
        {
            Vector3 p = m_dateLabel.transform.localPosition;
            if (bIsSavedGame)
            {
                int nElapsedMonth = gameSingleton.GetWarTime();
                string strDate = LangManager.GetInstance().GetString("str_info_elapsedMonth");
                // The %COUNT% placeholder becomes the month count, for example "3".
                strDate = strDate.Replace("%COUNT%", nElapsedMonth.ToString());

                m_dateLabel.Anchor = SpriteText.Anchor_Pos.Middle_Left;
                LangManager.GetInstance().SetText(m_dateLabel, strDate);
                // A saved game shows left-anchored text at x -40; otherwise a centred "..." sits
                // at x 0.
                p.x = -40.0f;
            }
            else
            {
                m_dateLabel.Anchor = SpriteText.Anchor_Pos.Middle_Center;
                LangManager.GetInstance().SetText(m_dateLabel, "...");
                p.x = 0.0f;
            }
            m_dateLabel.transform.localPosition = p;
        }

        // Rows are assigned by controller: the human side takes the player label's row and the CPU
        // side takes the CPU label's row. For example, a CPU North puts North's difficulty and
        // sprite on the CPU row and South's on the player row.
        bool bCpuIsNorth = (gameSingleton.GetArmyController(ARMY_SIDE.AS_North) == ControllerMode.Ctrl_IA);

        // Row heights default to 0 when their labels are missing.
        float fyFirstPos = 0.0f;
        if (m_playerLabel != null)
        {
            fyFirstPos = m_playerLabel.transform.localPosition.y;
        }

        float fySecondPos = 0.0f;
        if (m_cpuLabel != null)
        {
            fySecondPos = m_cpuLabel.transform.localPosition.y;
        }

        // Player1
        if (m_difficultyPlayer1Label != null)
        {
            Vector3 p = m_difficultyPlayer1Label.transform.localPosition;
            if (bIsSavedGame)
            {
                GameDifficulty nDifficulty =  mapInfo.GetDifficulty(ARMY_SIDE.AS_North);

				m_difficultyPlayer1Label.Anchor = SpriteText.Anchor_Pos.Middle_Left;
				LangManager.GetInstance().SetText(m_difficultyPlayer1Label, Tools.GetForceTextFromDifficulty(nDifficulty));
                p.x = 20.0f;
                p.y = bCpuIsNorth ? fySecondPos : fyFirstPos;
            }
            else
            {
                m_difficultyPlayer1Label.Anchor = SpriteText.Anchor_Pos.Middle_Center;
                LangManager.GetInstance().SetText(m_difficultyPlayer1Label, "...");
                // Without a save only x is reset, and the row height is left as it is.
                p.x = 0.0f;
            }
            m_difficultyPlayer1Label.transform.localPosition = p;
        }

        // Player2
        if (m_difficultyPlayer2Label != null)
        {
            Vector3 p = m_difficultyPlayer2Label.transform.localPosition;
            if (bIsSavedGame)
            {
                GameDifficulty nDifficulty = mapInfo.GetDifficulty(ARMY_SIDE.AS_South);

				m_difficultyPlayer2Label.Anchor = SpriteText.Anchor_Pos.Middle_Left;
				LangManager.GetInstance().SetText(m_difficultyPlayer2Label, Tools.GetForceTextFromDifficulty(nDifficulty));
                p.x = 20.0f;
                p.y = bCpuIsNorth ? fyFirstPos : fySecondPos;
            }
            else
            {
                m_difficultyPlayer2Label.Anchor = SpriteText.Anchor_Pos.Middle_Center;
                LangManager.GetInstance().SetText(m_difficultyPlayer2Label, "...");
                p.x = 0.0f;
            }
            m_difficultyPlayer2Label.transform.localPosition = p;
        }

        // Player Sprite
        if (m_player1Sprite != null)
        {
            if (bIsSavedGame)
            {
                Vector3 p = m_player1Sprite.transform.localPosition;
                p.y = bCpuIsNorth ? fySecondPos : fyFirstPos;
                m_player1Sprite.transform.localPosition = p;
            }

            // Both player sprites and the Continue button are shown only when a saved game exists.
            m_player1Sprite.gameObject.SetActiveRecursively(bIsSavedGame);
        }
        
        if (m_player2Sprite != null)
        {
            if (bIsSavedGame)
            {
                Vector3 p = m_player2Sprite.transform.localPosition;
                p.y = bCpuIsNorth ? fyFirstPos : fySecondPos;
                m_player2Sprite.transform.localPosition = p;
            }

            m_player2Sprite.gameObject.SetActiveRecursively(bIsSavedGame);
        }
        
        // Continue button
        if (m_continueBtn != null)
        {
            m_continueBtn.gameObject.SetActiveRecursively(bIsSavedGame);
        }

        // Status label
        if (m_statusLabel != null)
        {
            string strKey = bIsSavedGame ? "str_profiles_inprogress" : "str_profiles_empty_game";
            LangManager lang = LangManager.GetInstance();
            LangManager.GetInstance().SetText(m_statusLabel, lang.GetString(strKey));
        }

        // Play sound
        if (bPlaySound)
        {
            PlaySfx((int)SOUNDS.S_SELECT);
        }
    }

	//Update Multi Icone on the Profil Button
	void UpdateMultiIcone()
	{
		if(m_MultiSpritesArray != null)
		{
			for(int i = 0; i < m_MultiSpritesArray.Length; i++)
			{
				if(m_MultiSpritesArray[i] != null)
				{	
					// Solo hides the profile's multiplayer icon and Local shows it; any other mode
					// leaves the icon unchanged.
					MapInfo mapProfile = GameSingleton.Instance.GetMapInfo(i);
					
					MultiMode nMode = mapProfile.GetMultiMode();
					
					switch(nMode)
					{
						case MultiMode.Solo:
							m_MultiSpritesArray[i].gameObject.SetActiveRecursively(false);
						break;
						
						case MultiMode.Local:
							m_MultiSpritesArray[i].gameObject.SetActiveRecursively(true);
						break;
					}
				}
			}
		}
	}
    #endregion

    #region Map selection

    void LaunchMap()
    {
        GameSingleton gameSingleton = GameSingleton.Instance;

        PlaySfx((int)SOUNDS.S_OK);

        // Context is reset before the scene loads so the map starts from the menu with a start
        // date of 0.
        ResetGameContext();
        gameSingleton.LoadScene("Map");
    }

    void OnPopupCrossButton()
    {
        PlaySfx((int)SOUNDS.S_BACK);

        if (m_popupPanel != null)
        {
            m_popupPanel.Dismiss();
        }
    }

    void OnPopupYesButton()
    {
        LaunchMap();
    }
    #endregion

    #region Confirm popup

    void OnConfirmValidateButton()
    {
        GameSingleton gameSingleton = GameSingleton.Instance;

        // The new game is set up before Settings loads, and this happens only after the player
        // confirms overwriting the save.
        gameSingleton.SetNewGame();
        PlaySfx((int)SOUNDS.S_OK);

        ResetGameContext();
        gameSingleton.LoadScene("Settings");
    }

    void ResetGameContext()
    {
        GameSingleton gameSingleton = GameSingleton.Instance;
        gameSingleton.gameContext.m_FromScene = SceneFrom.From_Menu;
        gameSingleton.gameContext.m_nStartDate = 0;
    }

    void OnConfirmCancelButton()
    {
        // Cancelling goes back to the profile popup instead of closing everything.
        if (m_confirmPanel != null)
        {
            m_confirmPanel.Dismiss();
        }
        if (m_popupPanel != null)
        {
            m_popupPanel.BringIn();
        }
    }

    #endregion

    #region New button
    
    void OnPopupNewButton()
    {
        GameSingleton gameSingleton = GameSingleton.Instance;
        PlaySfx((int)SOUNDS.S_OK);

        // An existing save routes through the confirmation panel, which ends in
        // OnConfirmValidateButton; with no save a new game starts at once.
        if (gameSingleton.IsSavedGame())
        {
            if (m_popupPanel != null)
            {
                m_popupPanel.Dismiss();
            }
            if (m_confirmPanel != null)
            {
                m_confirmPanel.BringIn();
            }
        }
        else
        {
            gameSingleton.SetNewGame();
            ResetGameContext();
            // Without a save, the new game is set up and Settings is loaded straight through
            // Application.LoadLevel.
            Application.LoadLevel("Settings");
        }
    }
    #endregion

    #region Success button
    void OnSuccessButton()
    {
        GameSingleton gameSingleton = GameSingleton.Instance;
        // The target scene is stored first, then the intermediate Loading scene is opened.
        gameSingleton.sNextScene = "Success";
        PlaySfx((int)SOUNDS.S_OK);
        Application.LoadLevel("Loading");
    }

    #endregion

    #region Options button

    void OnOptionsButton()
    {
        GameSingleton gameSingleton = GameSingleton.Instance;
        
        PlaySfx((int)SOUNDS.S_OK);
        // Only the origin scene is set here, and the start date is left untouched, unlike
        // ResetGameContext.
        gameSingleton.gameContext.m_FromScene = SceneFrom.From_Menu;
        Application.LoadLevel("Options");
    }

    #endregion

    #region Quit button
    void OnQuitButton()
    {
        PlaySfx((int)SOUNDS.S_QUIT);
        Application.Quit();
    }
    #endregion

    #region Freemium button
    void OnFreemiumBtn(IUIObject obj)
    {
        // Opens the in-app purchase popup with true as its argument, and ignores the button object
        // it receives.
        GameSingleton.Instance.OpenInAppPopup( true );
    }
    #endregion
}
