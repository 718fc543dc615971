/*
 * Runs the settings menu before a game, keeping its choices in the MapInfo and GameContext held by
 * GameSingleton until OnGoButton loads the Map scene. Start sets North human and South AI, binds
 * the toggle delegates and syncs the widgets. The handlers then write MapInfo or GameContext
 * directly and refresh the labels, sprites, button states and help line that depend on them.
 * Advanced settings work from a snapshot: UpdateAdvancedSettings copies the flags and start date
 * into fields, Cancel writes them back and Validate retakes them. The multi button cycles the mode
 * up to the highest available, keeping the solo side and automatic choice across Local.
 */
using System;
using System.Text;
using UnityEngine;

public class MNU_Settings : MNU_Common
{
	/// <summary>
	/// Sound indices, cast to int and passed to the inherited PlaySfx. S_OK is 0 and the rest
	/// follow in order, so reordering them changes which sound each handler plays.
	/// </summary>
	public enum SOUNDS
	{
		S_OK = 0,
		S_BACK,
		S_PREV,
		S_NEXT,
		S_ADVANCED,
		S_GO,
		S_SELECT,
		S_CHOICE,
		S_GAG,
	};

	public PackedSprite m_titleSprites;

	public UIPanel m_mainPanel;
	public UIPanel m_advancedPanel;

	/// <summary>
	/// Shows the start year, computed as 1861 plus GameContext.m_nStartDate.
	/// </summary>
	public SpriteText m_startDateLabel;
	/// <summary>
	/// Side pickers for Solo mode; UpdateMultiToggleButton shows them only while MapInfo is in
	/// Solo.
	/// </summary>
	public ToggleButtons m_selectNorthToggle;
	public ToggleButtons m_selectSouthToggle;
    /// <summary>
    /// The same pickers for Online mode, shown only while MapInfo is in Online.
    /// </summary>
    public ToggleButtons m_selectNorthToggleOnline;
	public ToggleButtons m_selectSouthToggleOnline;
	/// <summary>
	/// Advanced-panel toggles. Their handlers write straight into MapInfo environment flags, and
	/// Cancel restores the snapshot fields below.
	/// </summary>
	public ToggleButtons m_attacksToggle;
	public ToggleButtons m_weatherToggle;
	public ToggleButtons m_reinforcementToggle;
	public ToggleButtons m_automaticToggle;

	/// <summary>
	/// Its gag trigger plays S_GAG, and it is deactivated while the advanced panel is shown.
	/// </summary>
	public HiddenGagScript m_hiddenGagScript;

	public SpriteText m_northDifficultyLabel;
	public SpriteText m_southDifficultyLabel;
	/// <summary>
	/// These sprites play an animation named "Easy", "Normal" or "Hard", taken from
	/// GetTextDifficulty.
	/// </summary>
	public PackedSprite m_northDifficultySprite;
	public PackedSprite m_southDifficultySprite;

	/// <summary>
	/// Receives the short help lines from SetSimpleHelpText and SetHelpText; when it is null, both
	/// do nothing.
	/// </summary>
	public SpriteText m_helpLabel;

	/// <summary>
	/// UpdateDifficultyPrevNextButtons disables Prev buttons at GDiff_Easy and Next buttons at
	/// GDiff_Hard.
	/// </summary>
	public UIButton m_levelNorthPrev;
	public UIButton m_levelNorthNext;
	public UIButton m_levelSouthPrev;
	public UIButton m_levelSouthNext;
	/// <summary>
	/// OnMultiPress sets this to NORMAL in Solo and Online and to DISABLED in Local.
	/// </summary>
	public UIButton m_AutimaticOn;
	public UIButton[] m_HelpButton = new UIButton[0];
	/// <summary>
	/// Cycles the multiplayer mode; Start hides it when only Solo is available.
	/// </summary>
	public UIActionBtn m_MultiBtn ;
	public UIActionBtn m_AdvancedBtn ;

	/// <summary>
	/// Snapshot of the advanced settings taken by UpdateAdvancedSettings; OnCancelButton writes
	/// these back into MapInfo and GameContext.
	/// </summary>
	private bool m_bIsAttacksActivated;
	private bool m_bIsWeatherActivated;
	private bool m_bIsReinforcementActivated;
	private bool m_bAreBattlesAutomatic;
	/// <summary>
	/// Index of the start year, kept in 0 to 3 by OnStartDateButton.
	/// </summary>
	private int m_nStartDate;
	/// <summary>
	/// Set true by MoveToAdvancedPanel and false by MoveToMainPanel.
	/// </summary>
	private bool m_bIsInAdvancedSettings;

	/// <summary>
	/// Highest mode that GetMaxMultiModeAvailable allows; OnMultiPress wraps the mode cycle after
	/// it.
	/// </summary>
	MultiMode m_MultiModeAvailable;
	/// <summary>
	/// Player side and automatic choice, saved when leaving Solo or Online. Returning from Local
	/// restores them instead of keeping Local's two-human setup.
	/// </summary>
	SoloInfo m_SoloInfo;

	// Use this for initialization
	void Start()
	{
		GameSingleton GameSingletonInstance = GameSingleton.Instance;
		GameSingletonInstance.ManageResolution(true);
		// Plays the "FR" title animation when the current language is French, otherwise "EN".
		if (m_titleSprites != null)
			m_titleSprites.PlayAnim(LangManager.GetInstance().GetCurrentLanguageName() == "FR" ? "FR" : "EN");

		LangManager LangManagerInstance = LangManager.GetInstance();

		MapInfo MapInfoInstance = GameSingletonInstance.GetMapInfo();
		GameContext	GameContextInstance = GameSingletonInstance.gameContext;

		// Difficulties are not reset here, so the widgets show whatever MapInfo already stores.
		UpdateDifficultyText();
		UpdateDifficultySprites();
		UpdateDifficultyPrevNextButtons();

		// Set player to North by default
		MapInfoInstance.NorthCtrl = ControllerMode.Ctrl_P1;
		MapInfoInstance.SouthCtrl = ControllerMode.Ctrl_IA;
		// m_SoloInfo mirrors this default, so the first switch back to Solo restores North as the
		// human side.
		m_SoloInfo = new SoloInfo();
		m_SoloInfo.bTacticMode = false;
		m_SoloInfo.PlayerSide = ARMY_SIDE.AS_North;

		// Each toggle starts ON for a side not driven by the AI; with the defaults above, North is
		// ON and South is OFF.
		if (m_selectNorthToggle != null)
		{
			m_selectNorthToggle.SetButtonValidateDelegate(new ToggleButtons.OnButtonValidateDelegate(OnSelectNorthButton));
			m_selectNorthToggle.SetButtonState(MapInfoInstance.NorthCtrl != ControllerMode.Ctrl_IA ? ToggleButtons.STATE_ON : ToggleButtons.STATE_OFF);
		}

		if (m_selectSouthToggle != null)
		{
			m_selectSouthToggle.SetButtonValidateDelegate(new ToggleButtons.OnButtonValidateDelegate(OnSelectSouthButton));
			m_selectSouthToggle.SetButtonState(MapInfoInstance.SouthCtrl != ControllerMode.Ctrl_IA ? ToggleButtons.STATE_ON : ToggleButtons.STATE_OFF);
		}

        if (m_selectNorthToggleOnline != null)
        {
            m_selectNorthToggleOnline.SetButtonValidateDelegate(new ToggleButtons.OnButtonValidateDelegate(OnSelectNorthButtonOnline));
            m_selectNorthToggleOnline.SetButtonState(MapInfoInstance.NorthCtrl != ControllerMode.Ctrl_IA ? ToggleButtons.STATE_ON : ToggleButtons.STATE_OFF);
        }

		if (m_selectSouthToggleOnline != null)
        {
            m_selectSouthToggleOnline.SetButtonValidateDelegate(new ToggleButtons.OnButtonValidateDelegate(OnSelectSouthButtonOnline));
            m_selectSouthToggleOnline.SetButtonState(MapInfoInstance.SouthCtrl != ControllerMode.Ctrl_IA ? ToggleButtons.STATE_ON : ToggleButtons.STATE_OFF);
        }
		// Binds the advanced toggles and takes the first snapshot that Cancel will restore.
		UpdateAdvancedSettings();

		AssetHolder AssetHolderInstance = GameSingleton.Instance.AssetHolder;
		GameSingleton.Instance.gameContext.PlayAmbiance(AssetHolderInstance.GameAmbArray[4]);
		GameSingletonInstance.SetInfoPopupZ(50.0f);
		// Hides any info popup still showing, after setting its Z.
		OnCloseInfoText();

		if (m_hiddenGagScript != null)
			m_hiddenGagScript.SetTriggerHiddenGag(OnHiddenGag);

		// When only Solo is available, the multi button is hidden and its delegate is never bound,
		// so OnMultiPress and UpdateMultiButton are not reached through it.
		m_MultiModeAvailable = GameSingletonInstance.GetMaxMultiModeAvailable();
		if ( m_MultiModeAvailable == MultiMode.Solo)
		{
			if (m_MultiBtn != null)
				m_MultiBtn.gameObject.SetActiveRecursively(false);
		}
		else
		{
			if (m_MultiBtn != null)
			{
				m_MultiBtn.SetValueChangedDelegate(OnMultiPress);
				UpdateMultiButton();
			}
		}
		// Runs even without a multi button, so the Solo or Online pickers match MapInfo's current
		// mode.
		UpdateMultiToggleButton();
	}

	void OnHiddenGag()
	{
		// Called by the hidden gag script through the delegate set in Start.
		PlaySfx((int)SOUNDS.S_GAG);
	}

	/// <summary>
	/// Writes the localized force name for each side's stored difficulty into the labels, skipping
	/// any label that is null.
	/// </summary>
	void UpdateDifficultyText()
	{
		MapInfo kMapInfo = GameSingleton.Instance.GetMapInfo();
		int iDifficulty = (int)kMapInfo.GetDifficulty(ARMY_SIDE.AS_North);
		if (m_northDifficultyLabel != null)
			LangManager.GetInstance().SetText(m_northDifficultyLabel, GetTextDifficulty(iDifficulty,true, kMapInfo.NorthCtrl != ControllerMode.Ctrl_IA));
		iDifficulty = (int)kMapInfo.GetDifficulty(ARMY_SIDE.AS_South);
		if (m_southDifficultyLabel != null)
			LangManager.GetInstance().SetText(m_southDifficultyLabel, GetTextDifficulty(iDifficulty, true, kMapInfo.SouthCtrl != ControllerMode.Ctrl_IA));
	}

	/// <summary>
	/// Animation names come from the unlocalized branch of GetTextDifficulty; for example,
	/// GDiff_Normal plays "Normal".
	/// </summary>
	void UpdateDifficultySprites()
	{
		MapInfo kMapInfo = GameSingleton.Instance.GetMapInfo();
		int iDifficulty = (int)kMapInfo.GetDifficulty(ARMY_SIDE.AS_North);
		if (m_northDifficultySprite != null)
			m_northDifficultySprite.PlayAnim(GetTextDifficulty(iDifficulty,false, true));
		iDifficulty = (int)kMapInfo.GetDifficulty(ARMY_SIDE.AS_South);
		if (m_southDifficultySprite != null)
			m_southDifficultySprite.PlayAnim(GetTextDifficulty(iDifficulty, false, true));
	}

	/// <summary>
	/// Disabling Prev at Easy and Next at Hard mirrors the guards in the OnLevel handlers, so these
	/// buttons never reach the wrap in UpdateDifficulty.
	/// </summary>
	void UpdateDifficultyPrevNextButtons()
	{
		MapInfo kMapInfo = GameSingleton.Instance.GetMapInfo();

		int iDifficulty = (int)kMapInfo.GetDifficulty(ARMY_SIDE.AS_North);
		if (m_levelNorthPrev != null)
			m_levelNorthPrev.controlIsEnabled = iDifficulty > (int)GameDifficulty.GDiff_Easy;
		if (m_levelNorthNext != null)
			m_levelNorthNext.controlIsEnabled = iDifficulty < (int)GameDifficulty.GDiff_Hard;

		iDifficulty = (int)kMapInfo.GetDifficulty(ARMY_SIDE.AS_South);
		if (m_levelSouthPrev != null)
			m_levelSouthPrev.controlIsEnabled = iDifficulty > (int)GameDifficulty.GDiff_Easy;
		if (m_levelSouthNext != null)
			m_levelSouthNext.controlIsEnabled = iDifficulty < (int)GameDifficulty.GDiff_Hard;
	}

	/// <summary>
	/// Re-reads each flag from MapInfo into its snapshot field, rebinds the toggle delegate and
	/// sets the toggle's state. A flag whose toggle is null is neither read nor snapshotted, so its
	/// field keeps its previous value.
	/// </summary>
	void UpdateAdvancedSettings()
	{
		Debug.Log("UpdateAdvancedSettings ");
		GameContext GameContextInstance = GameSingleton.Instance.gameContext;
		MapInfo MapInfoInstance = GameSingleton.Instance.GetMapInfo();
		if (m_attacksToggle != null)
		{
			m_bIsAttacksActivated = MapInfoInstance.IsEnvironmentInfoEnable(MapEventInfo.Me_Attack);
			m_attacksToggle.SetButtonValidateDelegate(new ToggleButtons.OnButtonValidateDelegate(OnEventAttackButton));
			m_attacksToggle.SetButtonState(m_bIsAttacksActivated ? ToggleButtons.STATE_ON : ToggleButtons.STATE_OFF);
		}

		if (m_weatherToggle != null)
		{
			m_bIsWeatherActivated = MapInfoInstance.IsEnvironmentInfoEnable(MapEventInfo.Me_Weather);
			m_weatherToggle.SetButtonValidateDelegate(new ToggleButtons.OnButtonValidateDelegate(OnEventWeatherButton));
			m_weatherToggle.SetButtonState(m_bIsWeatherActivated ? ToggleButtons.STATE_ON : ToggleButtons.STATE_OFF);
		}

		if (m_reinforcementToggle != null)
		{
			m_bIsReinforcementActivated = MapInfoInstance.IsEnvironmentInfoEnable(MapEventInfo.Me_Renfort);
			m_reinforcementToggle.SetButtonValidateDelegate(new ToggleButtons.OnButtonValidateDelegate(OnEventReinforcementButton));
			m_reinforcementToggle.SetButtonState(m_bIsReinforcementActivated ? ToggleButtons.STATE_ON : ToggleButtons.STATE_OFF);
		}

        // In Local mode the automatic snapshot and toggle are left as they were; this matches
        // OnCancelButton, which also skips Me_Automatic in Local.
        if (MapInfoInstance.GetMultiMode() != MultiMode.Local)
        {
            if (m_automaticToggle != null)
            {
                m_bAreBattlesAutomatic = MapInfoInstance.IsEnvironmentInfoEnable(MapEventInfo.Me_Automatic);
                m_automaticToggle.SetButtonValidateDelegate(new ToggleButtons.OnButtonValidateDelegate(OnAutomaticButton));
                m_automaticToggle.SetButtonState(m_bAreBattlesAutomatic ? ToggleButtons.STATE_ON : ToggleButtons.STATE_OFF);
            }
        }
		if (m_startDateLabel != null)
		{
			// Example: an m_nStartDate of 2 shows "1863".
			m_nStartDate = GameContextInstance.m_nStartDate;
			LangManager.GetInstance().SetText(m_startDateLabel, (1861 + m_nStartDate).ToString());
		}
	}

	/// <summary>
	/// Loads the Map scene through GameSingleton, using the settings now held in MapInfo and
	/// GameContext.
	/// </summary>
	void OnGoButton()
	{
		GameSingleton GameSingletonInstance = GameSingleton.Instance;
		PlaySfx((int)SOUNDS.S_GO);
		GameSingletonInstance.LoadScene("Map");
	}

	void OnAdvancedButton()
	{
		PlaySfx((int)SOUNDS.S_ADVANCED);
		MoveToAdvancedPanel();
	}

	void OnBackButton()
	{
		PlaySfx((int)SOUNDS.S_BACK);
		// Returns to Title directly through Application.LoadLevel, not through
		// GameSingleton.LoadScene.
		UnityEngine.Application.LoadLevel("Title");
	}

	/// <summary>
	/// Undoes advanced-panel edits. The toggle handlers already wrote to MapInfo, so the snapshot
	/// from the last UpdateAdvancedSettings is written back first. UpdateAdvancedSettings then
	/// re-syncs the toggles from the restored values.
	/// </summary>
	void OnCancelButton()
	{
		GameContext GameContextInstance = GameSingleton.Instance.gameContext;
		MapInfo MapInfoInstance = GameSingleton.Instance.GetMapInfo();
		MapInfoInstance.SetEnvironmentInfo(MapEventInfo.Me_Attack, m_bIsAttacksActivated);
		MapInfoInstance.SetEnvironmentInfo(MapEventInfo.Me_Weather, m_bIsWeatherActivated);
		MapInfoInstance.SetEnvironmentInfo(MapEventInfo.Me_Renfort, m_bIsReinforcementActivated);
        if (MapInfoInstance.GetMultiMode() != MultiMode.Local)
        {
            MapInfoInstance.SetEnvironmentInfo(MapEventInfo.Me_Automatic, m_bAreBattlesAutomatic);
        }
		GameContextInstance.m_nStartDate = m_nStartDate;

		UpdateAdvancedSettings();
		PlaySfx((int)SOUNDS.S_BACK);
		MoveToMainPanel();
	}

	/// <summary>
	/// Keeps the edits already in MapInfo and retakes the snapshot, so a later Cancel returns to
	/// these values.
	/// </summary>
	void OnValidateButton()
	{
		UpdateAdvancedSettings();
		PlaySfx((int)SOUNDS.S_OK);
		MoveToMainPanel();
	}

	/// <summary>
	/// The hidden gag is switched off while the advanced panel is up, and MoveToMainPanel switches
	/// it back on.
	/// </summary>
	void MoveToAdvancedPanel()
	{
		if (m_mainPanel != null)
			m_mainPanel.Dismiss();

		if (m_advancedPanel != null)
			m_advancedPanel.BringIn();

		m_bIsInAdvancedSettings = true;

		if (m_hiddenGagScript != null)
			m_hiddenGagScript.Active = false;
	}

	void MoveToMainPanel()
	{
		if (m_mainPanel != null)
			m_mainPanel.BringIn();

		if (m_advancedPanel != null)
			m_advancedPanel.Dismiss();

		m_bIsInAdvancedSettings = false;

		if (m_hiddenGagScript != null)
			m_hiddenGagScript.Active = true;
	}

	/// <summary>
	/// This guard keeps Next from wrapping Hard around to Easy through UpdateDifficulty's modulo.
	/// </summary>
	void OnLevelNorthNextButton()
	{
		MapInfo kMapInfo = GameSingleton.Instance.GetMapInfo();
		if(kMapInfo.GetDifficulty(ARMY_SIDE.AS_North) != GameDifficulty.GDiff_Hard)
			UpdateDifficulty(ARMY_SIDE.AS_North, +1);
	}

	/// <summary>
	/// This guard likewise keeps Prev from wrapping Easy around to Hard.
	/// </summary>
	void OnLevelNorthPrevButton()
	{
		MapInfo kMapInfo = GameSingleton.Instance.GetMapInfo();
		if(kMapInfo.GetDifficulty(ARMY_SIDE.AS_North) != GameDifficulty.GDiff_Easy)
			UpdateDifficulty(ARMY_SIDE.AS_North, -1);
	}

	void OnLevelSouthNextButton()
	{
		MapInfo kMapInfo = GameSingleton.Instance.GetMapInfo();
		if(kMapInfo.GetDifficulty(ARMY_SIDE.AS_South) != GameDifficulty.GDiff_Hard)
			UpdateDifficulty(ARMY_SIDE.AS_South, +1);
	}

	void OnLevelSouthPrevButton()
	{
		MapInfo kMapInfo = GameSingleton.Instance.GetMapInfo();
		if(kMapInfo.GetDifficulty(ARMY_SIDE.AS_South) != GameDifficulty.GDiff_Easy)
			UpdateDifficulty(ARMY_SIDE.AS_South, -1);
	}

	/// <summary>
	/// Steps a side's difficulty by nDirection, refreshes the text, sprites and Prev/Next states,
	/// then writes a help line naming the new force. Any direction other than +1 plays S_PREV.
	/// </summary>
	void UpdateDifficulty(ARMY_SIDE As, int nDirection)
	{
		MapInfo kMapInfo = GameSingleton.Instance.GetMapInfo();
		if (nDirection == +1)
			PlaySfx((int)SOUNDS.S_NEXT);
		else
			PlaySfx((int)SOUNDS.S_PREV);
		// Add +3 to remove negative numbers
		int iDifficulty = ((int)kMapInfo.GetDifficulty(As) + nDirection + 3) % 3;
		kMapInfo.SetDifficulty(As, (GameDifficulty)iDifficulty);
		UpdateDifficultyText();
		UpdateDifficultySprites();
		UpdateDifficultyPrevNextButtons();

		// The help text id differs by side; SetHelpText localizes the force id.
		if(As == ARMY_SIDE.AS_North)
			SetHelpText("str_settings_difficulty_north", "%NDIFFICULTY%", GetForceIdFromDifficulty(iDifficulty), true);
		else
			SetHelpText("str_settings_difficulty_south", "%SDIFFICULTY%", GetForceIdFromDifficulty(iDifficulty), true);
	}

	/// <summary>
	/// Each event toggle handler writes its flag into MapInfo immediately; Cancel undoes it from
	/// the advanced-panel snapshot.
	/// </summary>
	void OnEventAttackButton(int nState)
	{
		PlaySfx((int)SOUNDS.S_CHOICE);
		MapInfo MapInfoInstance = GameSingleton.Instance.GetMapInfo();
		MapInfoInstance.SetEnvironmentInfo(MapEventInfo.Me_Attack, nState == ToggleButtons.STATE_ON);
		SetSimpleHelpText(nState == ToggleButtons.STATE_ON ? "str_settings_indian_on" : "str_settings_indian_off");
	}

	void OnEventWeatherButton(int nState)
	{
		PlaySfx((int)SOUNDS.S_CHOICE);
		MapInfo MapInfoInstance = GameSingleton.Instance.GetMapInfo();
		MapInfoInstance.SetEnvironmentInfo(MapEventInfo.Me_Weather, nState == ToggleButtons.STATE_ON);
		SetSimpleHelpText(nState == ToggleButtons.STATE_ON ? "str_settings_storm_on" : "str_settings_storm_off");
	}

	void OnEventReinforcementButton(int nState)
	{
		PlaySfx((int)SOUNDS.S_CHOICE);
		MapInfo MapInfoInstance = GameSingleton.Instance.GetMapInfo();
		MapInfoInstance.SetEnvironmentInfo(MapEventInfo.Me_Renfort, nState == ToggleButtons.STATE_ON);
		SetSimpleHelpText(nState == ToggleButtons.STATE_ON ? "str_settings_reinforcements_on" : "str_settings_reinforcements_off");
	}

	/// <summary>
	/// Same pattern as the other event toggles, applied to Me_Automatic.
	/// </summary>
	void OnAutomaticButton(int nState)
	{
		PlaySfx((int)SOUNDS.S_CHOICE);
		MapInfo MapInfoInstance = GameSingleton.Instance.GetMapInfo();
		MapInfoInstance.SetEnvironmentInfo(MapEventInfo.Me_Automatic, nState == ToggleButtons.STATE_ON);
		SetSimpleHelpText(nState != ToggleButtons.STATE_ON ? "str_settings_resolution_on" : "str_settings_resolution_off");
	}

	/// <summary>
	/// Cycles the index 0, 1, 2, 3 and back to 0; for example, 3 becomes (3+1)%4 = 0 and the label
	/// shows "1861". The year string is passed to SetHelpText as a literal replacement, not as a
	/// text id.
	/// </summary>
	void OnStartDateButton()
	{
		PlaySfx((int)SOUNDS.S_CHOICE);
		GameContext GameContextInstance = GameSingleton.Instance.gameContext;
		GameContextInstance.m_nStartDate = (GameContextInstance.m_nStartDate + 1) % 4;
		string sStartDate = (GameContextInstance.m_nStartDate + 1861).ToString();

		if (m_startDateLabel != null)
			LangManager.GetInstance().SetText(m_startDateLabel, sStartDate);
		
		SetHelpText("str_settings_year", "%YEAR%", sStartDate, false);
	}

	/// <summary>
	/// Help buttons open the info popup with a text id; closing the popup runs OnCloseInfoText.
	/// </summary>
	void OnAttacksHelpButton()
	{
		ShowInfoText("str_settings_indian_help");
	}

	void OnAutomaticHelpButton()
	{
		ShowInfoText("str_settings_resolution_help");
	}

	void OnReinforcementHelpButton()
	{
		ShowInfoText("str_settings_reinforcements_help");
	}

	void OnWeatherHelpButton()
	{
		ShowInfoText("str_settings_storm_help");
	}

	void OnStartDateHelpButton()
	{
		ShowInfoText("str_settings_year_help");
	}
	
	/// <summary>
	/// Shows the popup with OnCloseInfoText as its button callback.
	/// </summary>
	void ShowInfoText(string sTextId)
	{
		GameSingleton.Instance.ShowInfoText(true, new DelegateOnInfoBtnPress(OnCloseInfoText) , sTextId, true);
	}

	void OnCloseInfoText()
	{
		// Hides the popup and clears its callback.
		GameSingleton.Instance.ShowInfoText(false, null, string.Empty, false);
	}

	/// <summary>
	/// Swaps both sides' controllers together whatever nState is, then resyncs the South picker
	/// from MapInfo. The help line names the North camp when North is not the AI, otherwise the
	/// South camp. Difficulty labels and Prev/Next states are refreshed, but the sprites are not.
	/// </summary>
	void OnSelectNorthButton(int nState)
	{
		PlaySfx((int)SOUNDS.S_SELECT);
		MapInfo MapInfoInstance = GameSingleton.Instance.GetMapInfo();
		MapInfoInstance.ToogleControl(ARMY_SIDE.AS_North);
		MapInfoInstance.ToogleControl(ARMY_SIDE.AS_South);
		if (m_selectSouthToggle != null)
			m_selectSouthToggle.SetButtonState(MapInfoInstance.SouthCtrl != ControllerMode.Ctrl_IA ? ToggleButtons.STATE_ON : ToggleButtons.STATE_OFF);
		SetHelpText("str_settings_side", "%PCAMP%", MapInfoInstance.NorthCtrl != ControllerMode.Ctrl_IA ? "str_nordistes" : "str_sudistes", true);
		UpdateDifficultyText();
		UpdateDifficultyPrevNextButtons();
	}

	/// <summary>
	/// Online counterpart of OnSelectNorthButton; it resyncs only the online South picker.
	/// </summary>
	void OnSelectNorthButtonOnline(int nState)
	{
		PlaySfx((int)SOUNDS.S_SELECT);
		MapInfo MapInfoInstance = GameSingleton.Instance.GetMapInfo();
		MapInfoInstance.ToogleControl(ARMY_SIDE.AS_North);
		MapInfoInstance.ToogleControl(ARMY_SIDE.AS_South);
		if (m_selectSouthToggleOnline != null)
			m_selectSouthToggleOnline.SetButtonState(MapInfoInstance.SouthCtrl != ControllerMode.Ctrl_IA ? ToggleButtons.STATE_ON : ToggleButtons.STATE_OFF);
		SetHelpText("str_settings_side", "%PCAMP%", MapInfoInstance.NorthCtrl != ControllerMode.Ctrl_IA ? "str_nordistes" : "str_sudistes", true);
		UpdateDifficultyText();
		UpdateDifficultyPrevNextButtons();
	}

	/// <summary>
	/// South picker version of the swap; it resyncs the North picker.
	/// </summary>
	void OnSelectSouthButton(int nState)
	{
		PlaySfx((int)SOUNDS.S_SELECT);
		MapInfo MapInfoInstance = GameSingleton.Instance.GetMapInfo();
		MapInfoInstance.ToogleControl(ARMY_SIDE.AS_North);
		MapInfoInstance.ToogleControl(ARMY_SIDE.AS_South);

		if (m_selectNorthToggle != null)
			m_selectNorthToggle.SetButtonState(MapInfoInstance.NorthCtrl != ControllerMode.Ctrl_IA ? ToggleButtons.STATE_ON : ToggleButtons.STATE_OFF);
		SetHelpText("str_settings_side", "%PCAMP%", MapInfoInstance.NorthCtrl != ControllerMode.Ctrl_IA ? "str_nordistes" : "str_sudistes", true);
		UpdateDifficultyText();
		UpdateDifficultyPrevNextButtons();
	}

	/// <summary>
	/// Online South version of the swap; it resyncs the online North picker.
	/// </summary>
	void OnSelectSouthButtonOnline(int nState)
	{
		PlaySfx((int)SOUNDS.S_SELECT);
		MapInfo MapInfoInstance = GameSingleton.Instance.GetMapInfo();
		MapInfoInstance.ToogleControl(ARMY_SIDE.AS_North);
		MapInfoInstance.ToogleControl(ARMY_SIDE.AS_South);

		if (m_selectNorthToggleOnline != null)
			m_selectNorthToggleOnline.SetButtonState(MapInfoInstance.NorthCtrl != ControllerMode.Ctrl_IA ? ToggleButtons.STATE_ON : ToggleButtons.STATE_OFF);
		SetHelpText("str_settings_side", "%PCAMP%", MapInfoInstance.NorthCtrl != ControllerMode.Ctrl_IA ? "str_nordistes" : "str_sudistes", true);
		UpdateDifficultyText();
		UpdateDifficultyPrevNextButtons();
	}

	/// <summary>
	/// Builds an animation name from side, controller and unlocalized difficulty; for example,
	/// North, player and GDiff_Hard give "N_PLA_Hard".
	/// </summary>
	string GetAnimWithParams(bool bIsNorthSide, bool bIsPlayerCtrl, int nDifficulty)
	{
		string sAnimName = bIsNorthSide ? "N_" : "S_";
		sAnimName += bIsPlayerCtrl ? "PLA_" : "CPU_";
		sAnimName += GetTextDifficulty(nDifficulty, false, true);
		return sAnimName;
	}

	/// <summary>
	/// With bLocalize, the text comes from Tools.GetForceTextFromDifficulty. Otherwise it is the
	/// English name used as an animation name, and values outside the three difficulties yield an
	/// empty string.
	/// </summary>
	string GetTextDifficulty(int nDifficulty, bool bLocalize, bool bIsPlayer)
	{
		string sResult = string.Empty;
		if (bLocalize)
		{
			GameDifficulty kGameDifficulty = (GameDifficulty)nDifficulty;
			sResult = Tools.GetForceTextFromDifficulty(kGameDifficulty);
		}
		else
		{
			switch (nDifficulty)
			{
			case (int)GameDifficulty.GDiff_Easy: sResult = "Easy"; break;
			case (int)GameDifficulty.GDiff_Normal: sResult = "Normal"; break;
			case (int)GameDifficulty.GDiff_Hard: sResult = "Hard"; break;
			default: break;
			}
		}
		return sResult;
	}

	/// <summary>
	/// Maps a difficulty to the text id of its force description; other values give an empty
	/// string.
	/// </summary>
	string GetForceIdFromDifficulty(int nDifficulty)
	{
		string sResult = string.Empty;
		switch (nDifficulty)
			{
			case (int)GameDifficulty.GDiff_Easy: sResult = "str_settings_weaks"; break;
			case (int)GameDifficulty.GDiff_Normal: sResult = "str_settings_normals"; break;
			case (int)GameDifficulty.GDiff_Hard: sResult = "str_settings_strongs"; break;
			default: break;
			}
		return sResult;
	}

	/// <summary>
	/// Looks up sTextId and shows the result on the help label.
	/// </summary>
	public void SetSimpleHelpText(string sTextId)
	{
		if (m_helpLabel != null)
		{
			LangManager lm = LangManager.GetInstance();
			LangManager.GetInstance().SetText(m_helpLabel, lm.GetString(sTextId));
		}
	}
	
	// Replace Txt with help text
	public void SetHelpText(string sTextId, string sReplaceTag, string sReplaceValue, bool bIsReplaceValueId)
	{
		// When bIsReplaceValueId is true, sReplaceValue is looked up as a text id before it
		// replaces sReplaceTag; otherwise it is inserted as given.
		if (m_helpLabel != null)
		{
			LangManager lm = LangManager.GetInstance();
			string sTextValue = lm.GetString(sTextId);
			// In Russian, a force id is resolved here and cut before its '('. The Substring ends
			// one character early, so the character just before the parenthesis is dropped too.
			// Clearing the id flag stops the resolved text from being looked up again, and text
			// without '(' is used whole.
			if((sReplaceValue == "str_settings_weaks" || sReplaceValue == "str_settings_normals" || sReplaceValue == "str_settings_strongs") && lm.GetCurrentLanguageName() == "RU")
			{
				sReplaceValue = lm.GetString(sReplaceValue);
				bIsReplaceValueId = false;
				int iParenthesis = sReplaceValue.IndexOf('(');
				if (iParenthesis != -1)
					sReplaceValue = sReplaceValue.Substring(0, iParenthesis - 1);
			}
			LangManager.GetInstance().SetText(m_helpLabel, sTextValue.Replace(sReplaceTag, (bIsReplaceValueId ? lm.GetString(sReplaceValue) : sReplaceValue)));
		}
	}

	/// <summary>
	/// Advances MapInfo to the next multiplayer mode and sets the controllers and the automatic
	/// flag for that mode.
	/// </summary>
	public void OnMultiPress(IUIObject obj)
	{
		MapInfo MapInfoInstance = GameSingleton.Instance.GetMapInfo();
		MultiMode CurrentMultiMode = MapInfoInstance.GetMultiMode();
		// Leaving Solo or Online saves the current side and automatic choice. Leaving Local does
		// not, so Local's two-human setup never overwrites them.
		if (CurrentMultiMode != MultiMode.Local)
		{
			// bTacticMode is the inverse of IsMiniGamesPlay; it is later written back as
			// Me_Automatic.
			m_SoloInfo.bTacticMode = !MapInfoInstance.IsMiniGamesPlay();
			m_SoloInfo.PlayerSide = (MapInfoInstance.NorthCtrl != ControllerMode.Ctrl_IA) ? ARMY_SIDE.AS_North : ARMY_SIDE.AS_South;
		}
		// Wraps after m_MultiModeAvailable; for example, if that casts to 2, a current mode of 2
		// gives (2+1)%3 = 0.
		CurrentMultiMode = (MultiMode)(((int)CurrentMultiMode + 1)%(((int)m_MultiModeAvailable)+1));

		string aidetext = string.Empty;

		switch(CurrentMultiMode)
		{
		// Solo restores the saved side: the human side gets P1 on North or P2 on South and the
		// other side gets the AI. The automatic toggle and flag take bTacticMode.
		case MultiMode.Solo :
			MapInfoInstance.NorthCtrl = m_SoloInfo.PlayerSide == ARMY_SIDE.AS_North ? ControllerMode.Ctrl_P1 : ControllerMode.Ctrl_IA;
			MapInfoInstance.SouthCtrl = m_SoloInfo.PlayerSide == ARMY_SIDE.AS_South ? ControllerMode.Ctrl_P2 : ControllerMode.Ctrl_IA;
			// Forcer Auto 
			if (m_AutimaticOn != null)
			{	m_AutimaticOn.SetControlState(UIButton.CONTROL_STATE.NORMAL);}
			// Selected Element
			if (m_automaticToggle != null)
			{	m_automaticToggle.SetButtonState(m_SoloInfo.bTacticMode ? ToggleButtons.STATE_ON : ToggleButtons.STATE_OFF);}
			// Update MapInfo
			MapInfoInstance.SetEnvironmentInfo(MapEventInfo.Me_Automatic, m_SoloInfo.bTacticMode);
			aidetext = "Multi_Aide_Solo";
			break;
		// Local makes both sides human, forces Me_Automatic on and disables m_AutimaticOn.
		case MultiMode.Local :
			MapInfoInstance.NorthCtrl = ControllerMode.Ctrl_P1;
			MapInfoInstance.SouthCtrl = ControllerMode.Ctrl_P2;
			// Desactivate Auto 
			MapInfoInstance.SetEnvironmentInfo(MapEventInfo.Me_Automatic, true);
			if (m_automaticToggle != null)
			{	m_automaticToggle.SetButtonState(ToggleButtons.STATE_ON);}
			// Selected Element
			if (m_AutimaticOn != null)
			{	m_AutimaticOn.SetControlState(UIButton.CONTROL_STATE.DISABLED);}
			aidetext = "Multi_Aide_Local";
			break;
		// Online restores the controllers and automatic flag exactly as Solo does; only the help
		// text differs.
		case MultiMode.Online :
			MapInfoInstance.NorthCtrl = m_SoloInfo.PlayerSide == ARMY_SIDE.AS_North ? ControllerMode.Ctrl_P1 : ControllerMode.Ctrl_IA;
			MapInfoInstance.SouthCtrl = m_SoloInfo.PlayerSide == ARMY_SIDE.AS_South ? ControllerMode.Ctrl_P2 : ControllerMode.Ctrl_IA;
			// Forcer Auto 
			if (m_AutimaticOn != null)
			{	m_AutimaticOn.SetControlState(UIButton.CONTROL_STATE.NORMAL);}
			// Selected Element
			if (m_automaticToggle != null)
			{	m_automaticToggle.SetButtonState(m_SoloInfo.bTacticMode ? ToggleButtons.STATE_ON : ToggleButtons.STATE_OFF);}
			// Update MapInfo
			MapInfoInstance.SetEnvironmentInfo(MapEventInfo.Me_Automatic, m_SoloInfo.bTacticMode);
			aidetext = "Multi_Aide_Reseau";
			break;
		}

		SetSimpleHelpText(aidetext);
		// The mode is stored only after the switch. It must be stored before the two updates
		// below, because they read it back from MapInfo.
		MapInfoInstance.SetMultiMode(CurrentMultiMode);
		UpdateMultiButton();
		UpdateMultiToggleButton();
	}
	
	/// <summary>
	/// Sets the multi button's child SpriteText to the localized name of the current mode. It reads
	/// m_MultiBtn without a null check, so callers must have it set, as Start and OnMultiPress do.
	/// </summary>
	public void UpdateMultiButton()
	{
		MapInfo MapInfoInstance = GameSingleton.Instance.GetMapInfo();
		MultiMode CurrentMultiMode = MapInfoInstance.GetMultiMode();
		SpriteText spriteText = m_MultiBtn.gameObject.GetComponentInChildren<SpriteText>();
		if (spriteText != null)
		{
			string labelText = string.Empty;
			switch(CurrentMultiMode)
			{
			case MultiMode.Solo : 
			labelText = "Multi_Solo"; break;
			case MultiMode.Local : 
			labelText = "Multi_Local"; break;
			case MultiMode.Online : 
			labelText = "Multi_Online"; break;
			}
			spriteText.Text = LangManager.GetInstance().GetString(labelText);
		}
	}
	
	/// <summary>
	/// Shows the Solo pickers only in Solo and the Online pickers only in Online, so Local hides
	/// all four. A picker's state is resynced from MapInfo only when it is shown.
	/// </summary>
	public void UpdateMultiToggleButton()
	{
		MapInfo MapInfoInstance = GameSingleton.Instance.GetMapInfo();
		MultiMode CurrentMultiMode = MapInfoInstance.GetMultiMode();
		bool isSoloMode = CurrentMultiMode == MultiMode.Solo;
		bool isOnlineMode = CurrentMultiMode == MultiMode.Online;
		if (m_selectNorthToggle != null)
		{
			m_selectNorthToggle.gameObject.SetActiveRecursively(isSoloMode);
			if(isSoloMode)
			m_selectNorthToggle.SetButtonState(MapInfoInstance.NorthCtrl != ControllerMode.Ctrl_IA ? ToggleButtons.STATE_ON : ToggleButtons.STATE_OFF);
		}
		
		if (m_selectSouthToggle != null)
		{
			m_selectSouthToggle.gameObject.SetActiveRecursively(isSoloMode);
			if(isSoloMode)
			m_selectSouthToggle.SetButtonState(MapInfoInstance.SouthCtrl != ControllerMode.Ctrl_IA ? ToggleButtons.STATE_ON : ToggleButtons.STATE_OFF);
		}
		
		if (m_selectNorthToggleOnline != null)
		{
			m_selectNorthToggleOnline.gameObject.SetActiveRecursively(isOnlineMode);
			if(isOnlineMode)
			m_selectNorthToggleOnline.SetButtonState(MapInfoInstance.NorthCtrl != ControllerMode.Ctrl_IA ? ToggleButtons.STATE_ON : ToggleButtons.STATE_OFF);
		}
		
		if (m_selectSouthToggleOnline != null)
		{
			m_selectSouthToggleOnline.gameObject.SetActiveRecursively(isOnlineMode);
			if(isOnlineMode)
			m_selectSouthToggleOnline.SetButtonState(MapInfoInstance.SouthCtrl != ControllerMode.Ctrl_IA ? ToggleButtons.STATE_ON : ToggleButtons.STATE_OFF);
		}
	}
}
