/*
 * Plays the Settings scene, where a side, difficulties, the multiplayer mode and advanced options
 * are chosen for the current map. Side toggles set which controller plays North and South.
 * Difficulty arrows stop at the ends by disabling themselves. The multi button cycles Local,
 * Online and back to Solo, changing controllers and which toggles show. The advanced panel edits a
 * working copy that Cancel throws away and Validate keeps.
 */
using UnityEngine;
using Xunit;

public class SettingsTests : GameTest
{
	[Fact]
	public void SideAndDifficulty()
	{
		// Choosing South gives South to player 2 and North to the computer, and turns the North
		// toggle off.
		Play("Settings", "tap:m_selectSouthToggle");
		MapInfo map = Game.GetMapInfo();
		Assert.Equal(ControllerMode.Ctrl_IA, map.NorthCtrl);
		Assert.Equal(ControllerMode.Ctrl_P2, map.SouthCtrl);
		Assert.Equal(ToggleButtons.STATE_OFF, Get<ToggleButtons>("m_selectNorthToggle").GetState());

		// Two presses reach Hard, where the next arrow is disabled; two presses back on South
		// reach Easy, disabling only its previous arrow.
		Run("OnLevelNorthNextButton", "OnLevelNorthNextButton");
		Assert.Equal(GameDifficulty.GDiff_Hard, map.NorthDifficulty);
		Assert.Equal("Hard", Get<PackedSprite>("m_northDifficultySprite").GetCurAnim().name);
		Assert.False(Get<UIButton>("m_levelNorthNext").controlIsEnabled);
		Run("OnLevelSouthPrevButton", "OnLevelSouthPrevButton");
		Assert.Equal(GameDifficulty.GDiff_Easy, map.SouthDifficulty);
		Assert.False(Get<UIButton>("m_levelSouthPrev").controlIsEnabled);
		Assert.True(Get<UIButton>("m_levelSouthNext").controlIsEnabled);
		AssertNoError();
	}

	[Fact]
	public void MultiModeCyclesAndKeepsTheSoloChoices()
	{
		// Local mode gives both sides to human players, forces Automatic on with its button
		// disabled, and hides the solo side toggle.
		Play("Settings", "tap:m_selectSouthToggle", "tap:m_MultiBtn");
		MapInfo map = Game.GetMapInfo();
		Assert.Equal(MultiMode.Local, map.GetMultiMode());
		Assert.Equal(ControllerMode.Ctrl_P1, map.NorthCtrl);
		Assert.Equal(ControllerMode.Ctrl_P2, map.SouthCtrl);
		Assert.True(map.IsEnvironmentInfoEnable(MapEventInfo.Me_Automatic));
		Assert.False(Get<UIButton>("m_AutimaticOn").controlIsEnabled);
		Assert.False(Get<ToggleButtons>("m_selectNorthToggle").gameObject.active);

		// Online mode hands North back to the computer, turns Automatic off, and shows a separate
		// South toggle that is already on.
		Run("tap:m_MultiBtn");
		Assert.Equal(MultiMode.Online, map.GetMultiMode());
		Assert.Equal(ControllerMode.Ctrl_IA, map.NorthCtrl);
		Assert.Equal(ControllerMode.Ctrl_P2, map.SouthCtrl);
		Assert.False(map.IsEnvironmentInfoEnable(MapEventInfo.Me_Automatic));
		Assert.True(Get<ToggleButtons>("m_selectSouthToggleOnline").gameObject.active);
		Assert.Equal(ToggleButtons.STATE_ON, Get<ToggleButtons>("m_selectSouthToggleOnline").GetState());

		// Back in Solo, the Automatic button and the solo toggle return and the online toggle
		// hides.
		Run("tap:m_MultiBtn");
		Assert.Equal(MultiMode.Solo, map.GetMultiMode());
		Assert.True(Get<UIButton>("m_AutimaticOn").controlIsEnabled);
		Assert.True(Get<ToggleButtons>("m_selectSouthToggle").gameObject.active);
		Assert.False(Get<ToggleButtons>("m_selectSouthToggleOnline").gameObject.active);
		AssertNoError();
	}

	[Fact]
	public void AdvancedSettingsCancelAndValidateAndStartDate()
	{
		// The advanced panel replaces the main panel and turns the hidden gag off while it is
		// open.
		Play("Settings", "OnAdvancedButton");
		Assert.True(Get<UIPanel>("m_advancedPanel").gameObject.active);
		Assert.False(Get<UIPanel>("m_mainPanel").gameObject.active);
		Assert.False(Get<HiddenGagScript>("m_hiddenGagScript").Active);
		MapInfo map = Game.GetMapInfo();

		Run("tap:m_weatherToggle", "OnStartDateButton");
		Assert.False(map.IsEnvironmentInfoEnable(MapEventInfo.Me_Weather));
		// Cancel restores the weather option and the start date, updates the toggle and label, and
		// brings back the main panel and the gag.
		Run("OnCancelButton");
		Assert.True(map.IsEnvironmentInfoEnable(MapEventInfo.Me_Weather));
		Assert.Equal(ToggleButtons.STATE_ON, Get<ToggleButtons>("m_weatherToggle").GetState());
		Assert.Equal(0, Game.gameContext.m_nStartDate);
		Assert.Equal("1861", Get<SpriteText>("m_startDateLabel").Text);
		Assert.True(Get<UIPanel>("m_mainPanel").gameObject.active);
		Assert.True(Get<HiddenGagScript>("m_hiddenGagScript").Active);

		// After Validate, reopening and cancelling keeps the attack change and the date of 2,
		// shown as "1863", since Cancel only discards what changed after reopening.
		Run("OnAdvancedButton", "tap:m_attacksToggle", "OnStartDateButton", "OnStartDateButton", "OnValidateButton", "OnAdvancedButton", "OnCancelButton");
		Assert.False(map.IsEnvironmentInfoEnable(MapEventInfo.Me_Attack));
		Assert.Equal(2, Game.gameContext.m_nStartDate);
		Assert.Equal("1863", Get<SpriteText>("m_startDateLabel").Text);
		// Two more presses from 1863 land back on 1861, so the start date wraps round.
		Run("OnStartDateButton", "OnStartDateButton");
		Assert.Equal("1861", Get<SpriteText>("m_startDateLabel").Text);
		AssertNoError();
	}

	[Fact]
	public void HelpPopupHiddenGagGoAndBack()
	{
		Play("Settings");
		InfoPopup popup = Script<InfoPopup>();
		Assert.False(popup.gameObject.active);
		// Help button 4 opens the popup under the main camera at z 50, in front of the scene.
		Run("tap:m_HelpButton[4]");
		Assert.True(popup.gameObject.active);
		Assert.Equal("Main Camera", popup.transform.parent.gameObject.name);
		Assert.Equal(50.0f, popup.transform.localPosition.z);
		Run("tap:m_PopupButton");
		Assert.False(popup.gameObject.active);

		// Tapping the gag plays its own sound, picked by index from the audio array.
		Run("tap:m_hiddenGagScript");
		Assert.Equal("m_audioArray[" + (int)MNU_Settings.SOUNDS.S_GAG + "]", Get<AudioSource>("m_audioSrc").playedClip.name);
		Run("OnGoButton");
		Assert.Equal("Map", Host.CurrentLevel);
		Play("Settings", "OnBackButton");
		Assert.Equal("Title", Host.CurrentLevel);
		AssertNoError();
	}
}
