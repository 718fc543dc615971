/*
 * Drives the map's pause menu through its button array by index. It checks that Continue closes
 * the menu and records the pause time, that Options saves and switches scene, and that Quit goes
 * back to Title with a saved game. With the debug flag set, the extra buttons from index 3 onward
 * start the three mini-games, each with its own argument array in the game context.
 */
using System.IO;
using UnityEngine;
using Xunit;

public class MapMenuTests : GameTest
{
	[Fact]
	public void PauseMenuContinueOptionsAndQuit()
	{
		Play("Map", "OnPauseButton");
		MenuPopup menu = Script<MenuPopup>();
		Assert.True(menu.gameObject.active);
		// Without the debug menu, the pause menu holds exactly three buttons, and Quit sits at
		// index 2.
		Assert.Equal(3, ((UIActionBtn[])Private(menu, "m_BtnArray")).Length);
		Assert.Equal("str_battle_popmenu_btn_quit", Get<UIActionBtn>("m_BtnArray[2]").GetComponentInChildren<TranslationScript>().m_sTextID);

		// The menu stays open for 15 stepped frames before Continue is tapped; the recorded pause
		// time is checked against 18 frames, to three decimals.
		Run("step:15", "tap:m_BtnArray[0]");
		Assert.False(menu.gameObject.active);
		Assert.Equal(18 * Host.FRAME_TIME, Engine.Instance.GetPauseTime(), 3);
		Assert.Equal("m_audioArray[" + (int)MapAudio.Aud_Btn + "]", Get<AudioSource>("m_audioSrc").playedClip.name);

		Run("OnPauseButton", "tap:m_BtnArray[1]");
		Assert.Equal("Options", Host.CurrentLevel);
		Assert.Equal(SceneFrom.From_Map, Game.gameContext.m_FromScene);
		Assert.True(File.Exists(Path.Combine(Application.persistentDataPath, GameSingleton.SAVE_FILE)));

		// A new game is set before quitting, so the saved flag checked after Reload must come from
		// the quit path writing the save.
		Game.SetNewGame();
		Play("Map", "OnPauseButton", "tap:m_BtnArray[2]");
		Assert.Equal("Title", Host.CurrentLevel);
		Reload();
		Assert.True(Game.IsSavedGame());
		Assert.True(Get<UIButton>("m_continueBtn").gameObject.active);
		AssertNoError();
	}

	[Fact]
	public void DebugMenuLaunchesTheMiniGames()
	{
		// The debug flag adds entries after the three normal buttons, so indexes 3 to 5 exist only
		// with it set.
		Game.m_GameSetting.bIsDebugMenu = true;
		Play("Map", "OnPauseButton", "tap:m_BtnArray[3]");
		object[] args = Game.gameContext.m_MiniGameArgs;
		Assert.Equal("Battle", Game.sNextScene);
		Assert.Equal(-1, args[0]);
		// The battle's second argument is drawn in the range 0 to 24; the first is -1. Battle is
		// not a registered level in the test host, so the load error is expected in the log.
		Assert.InRange((int)args[1], 0, 24);
		Assert.Contains("Error: Level 'Battle' couldn't be loaded because it is not registered", Host.Log);

		Play("Map", "OnPauseButton", "tap:m_BtnArray[4]");
		Assert.Equal("FortAttack", Game.sNextScene);
		Assert.Equal(new object[] { -1, -1, -1 }, Game.gameContext.m_MiniGameArgs);
		Play("Map", "OnPauseButton", "tap:m_BtnArray[5]");
		Assert.Equal("TrainAttack", Game.sNextScene);
		Assert.Equal(new object[] { true }, Game.gameContext.m_MiniGameArgs);
	}
}
