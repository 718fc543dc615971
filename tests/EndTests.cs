/*
 * Plays the End level for a win and a loss on each side. It checks the title text, background,
 * animations and achievement counters the level produces, then that skipping goes to Title with
 * the ended war saved.
 */
using System.Collections.Generic;
using System.Reflection;
using UnityEngine;
using Xunit;

public class EndTests : GameTest
{
	[Theory]
	[InlineData(true, ARMY_SIDE.AS_North, "BKG_Win_N_Back", 12, 1 << 1, 0, "N won in 14 (medium)")]
	[InlineData(true, ARMY_SIDE.AS_South, "BKG_Win_S_Back", 12, 1 << 5, 1, "S won in 14 (hard)")]
	[InlineData(false, ARMY_SIDE.AS_North, "BKG_Lose_N", 11, 0, 0, "N lost in 14 (medium)")]
	[InlineData(false, ARMY_SIDE.AS_South, "BKG_Lose_S", 11, 0, 0, "S lost in 14 (hard)")]
	public void EndScreenForEachSideAndOutcome(bool bWin, ARMY_SIDE Side, string sBackground, int nAnimCount, int nDifficultyMask, int nHardWins, string sMessage)
	{
		Game.gameContext.m_EndInfo.bIsWin = bWin;
		Game.gameContext.m_EndInfo.ArmySide = Side;
		MapInfo map = Game.GetMapInfo();
		map.bIsSavedGame = true;
		map.nWarTime = 14;
		// North is medium and South hard, so %GRADE% follows the side's own difficulty and
		// %MONTHS% is the war time of 14.
		map.NorthDifficulty = GameDifficulty.GDiff_Normal;
		map.SouthDifficulty = GameDifficulty.GDiff_Hard;
		Game.Save();
		// The shipped texts are empty: a table of the End screen's own is put in for this test.
		FieldInfo texts = typeof(LangManager).GetField("m_texts", BindingFlags.NonPublic | BindingFlags.Static);
		LangManager.GetInstance();
		object shipped = texts.GetValue(null);
		Dictionary<string, string> table = new Dictionary<string, string>();
		table["str_end_north_win"] = "N won in %MONTHS% (%GRADE%)";
		table["str_end_south_win"] = "S won in %MONTHS% (%GRADE%)";
		table["str_end_north_lose"] = "N lost in %MONTHS% (%GRADE%)";
		table["str_end_south_lose"] = "S lost in %MONTHS% (%GRADE%)";
		table["str_grade_medium"] = "medium";
		table["str_grade_hard"] = "hard";
		// The replacement is a list holding one table; the finally puts the shipped value back
		// even if Play throws, because the field is static.
		texts.SetValue(null, new List<Dictionary<string, string>> { table });
		try
		{
			Play("End");
		}
		finally
		{
			texts.SetValue(null, shipped);
		}

		MNU_End end = Script<MNU_End>();
		Assert.Equal(sMessage, end.ST_Title.Text);
		Assert.Equal(sBackground, end.BkgSprite.gameObject.renderer.material.mainTexture.name);
		Assert.Equal(bWin, end.FgSprite.gameObject.active);
		AnimatedSprite[] anims = (AnimatedSprite[])Private(end, "m_ASArray");
		Assert.Equal(nAnimCount, anims.Length);
		Assert.All(anims, anim => Assert.True(anim.m_bIsPlaying));
		// The loser's sprite is the side's own.
		if (!bWin)
			Assert.StartsWith(Side == ARMY_SIDE.AS_North ? "NorthLoser" : "SouthLoser", anims[0].m_Ss.gameObject.name);

		// A win is hard when the winner's own forces are.
		AchievementInfo ach = Game.saveData.m_AchievementInfo;
		Assert.Equal(bWin ? 1 : 0, ach.nGameWon);
		Assert.Equal(nHardWins, ach.nHardGameWon);
		// Only the southern win counts as hard, so it alone starts a row of hard wins.
		Assert.Equal(nHardWins, ach.nHardGameWonRow);
		Assert.Equal(bWin && Side == ARMY_SIDE.AS_North ? 1 : 0, ach.nNorthGameWon);
		Assert.Equal(bWin && Side == ARMY_SIDE.AS_South ? 1 : 0, ach.nSoutGameWon);
		// Only a win sets a difficulty bit: 1 << 1 for a medium northern win and 1 << 5 for a hard
		// southern one.
		Assert.Equal(nDifficultyMask, ach.nDifficultyWon);
		Assert.Equal(bWin, Services.Achievements.Reported.Contains("ach_win_00"));

		Run("tap:SkipButton");
		Assert.Equal("Title", Host.CurrentLevel);
		// The ended war and the counters are saved.
		Reload();
		Assert.False(Game.IsSavedGame());
		Assert.Equal(bWin ? 1 : 0, Game.saveData.m_AchievementInfo.nGameWon);
		AssertNoError();
	}
}
