/*
 * Walks through the Options scene entered from the map pause menu. Sliders and arrow buttons
 * change the saved music and effect volumes and the live audio sources. Toggles clear the help
 * mask of every map and switch to windowed mode, credits replace the main panel until they end,
 * and Back returns to the map with the settings kept after a reload.
 */
using UnityEngine;
using Xunit;

public class OptionsTests : GameTest
{
	[Fact]
	public void VolumesHelpWindowedCreditsAndBackToTheMapWithTheSave()
	{
		// Map 2 starts with its mask at 0, so the later check shows that the help toggle clears
		// maps 0 and 1 as well.
		Game.GetMapInfo(2).nShowHelpMask = 0;
		Play("Map", "OnPauseButton", "tap:m_BtnArray[1]");
		Assert.Equal("Options", Host.CurrentLevel);

		// The slider is set to 0.4 and the next button adds one step, giving 0.5 for the save, the
		// ambiance source and the camera's source.
		Run("slide:m_bgmSlider=0.4", "OnMusicNextButton");
		Assert.Equal(0.5f, Game.saveData.m_OptionsInfo.fMusicVolume, 3);
		Assert.Equal(0.5f, Game.gameContext.m_AmbianceSource.volume, 3);
		Assert.Equal(0.5f, GameObject.Find("Main Camera").GetComponent<AudioSource>().volume, 3);
		// Setting the sliders at the start plays no gauge sound; the first move does.
		AudioSource source = Get<AudioSource>("m_audioSrc");
		Assert.Null(source.clip);
		// Ten frames pass first so that the gauge sound comes from the button press and not from
		// the sliders being set up.
		Run("step:10", "OnSfxPrevButton");
		Assert.Equal(0.9f, Game.saveData.m_OptionsInfo.fSfxVolume, 3);
		Assert.Equal(0.9f, source.volume, 3);
		Assert.Equal("m_audioArray[" + (int)MNU_Options.SOUNDS.S_GAUGE + "]", source.clip.name);

		Run("tap:m_showHelpBtn");
		Assert.Equal(0, Game.GetMapInfo(0).nShowHelpMask);
		Assert.Equal(0, Game.GetMapInfo(1).nShowHelpMask);
		Assert.Equal(0, Game.GetMapInfo(2).nShowHelpMask);
		Assert.Equal(ToggleButtons.STATE_OFF, Get<ToggleButtons>("m_showHelpBtn").GetState());
		Run("tap:m_windowedBtn");
		Assert.False(Game.saveData.m_OptionsInfo.bFullScreen);
		Assert.False(Screen.fullScreen);
		Assert.Equal(ToggleButtons.STATE_ON, Get<ToggleButtons>("m_windowedBtn").GetState());

		Run("OnCreditsButton");
		Assert.True(Get<UIPanel>("m_creditsPanel").gameObject.active);
		Assert.False(Get<UIPanel>("m_mainPanel").gameObject.active);
		// After 300 frames the credits have closed by themselves, the main panel is back and the
		// ambiance plays.
		Run("step:300");
		Assert.True(Game.gameContext.m_AmbianceSource.isPlaying);
		Assert.False(Get<UIPanel>("m_creditsPanel").gameObject.active);
		Assert.True(Get<UIPanel>("m_mainPanel").gameObject.active);

		Run("OnBackButton");
		Assert.Equal("Map", Host.CurrentLevel);
		Assert.Equal(SceneFrom.From_Options, Game.gameContext.m_FromScene);
		// Reload reads the save back, so the volume and windowed mode must have been written when
		// leaving the scene.
		Reload();
		Assert.Equal(0.5f, Game.saveData.m_OptionsInfo.fMusicVolume, 3);
		Assert.False(Game.saveData.m_OptionsInfo.bFullScreen);
		Assert.True(Game.IsSavedGame());
		AssertNoError();
	}
}
