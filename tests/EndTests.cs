using UnityEngine;
using Xunit;

public class EndTests : GameTest
{
	[Theory]
	[InlineData(true, ARMY_SIDE.AS_North, "BKG_Win_N_Back", 12, 1 << 2)]
	[InlineData(true, ARMY_SIDE.AS_South, "BKG_Win_S_Back", 12, 1 << 5)]
	[InlineData(false, ARMY_SIDE.AS_North, "BKG_Lose_N", 11, 0)]
	[InlineData(false, ARMY_SIDE.AS_South, "BKG_Lose_S", 11, 0)]
	public void EndScreenForEachSideAndOutcome(bool bWin, ARMY_SIDE Side, string sBackground, int nAnimCount, int nDifficultyMask)
	{
		Game.gameContext.m_EndInfo.bIsWin = bWin;
		Game.gameContext.m_EndInfo.ArmySide = Side;
		MapInfo map = Game.GetMapInfo();
		map.bIsSavedGame = true;
		map.NorthDifficulty = GameDifficulty.GDiff_Hard;
		map.SouthDifficulty = GameDifficulty.GDiff_Hard;
		Play("End");

		MNU_End end = Script<MNU_End>();
		Assert.Equal(sBackground, end.BkgSprite.gameObject.renderer.material.mainTexture.name);
		Assert.Equal(bWin, end.FgSprite.gameObject.active);
		Assert.Equal(string.Empty, end.ST_Title.Text);
		AnimatedSprite[] anims = (AnimatedSprite[])Private(end, "m_ASArray");
		Assert.Equal(nAnimCount, anims.Length);
		Assert.All(anims, anim => Assert.True(anim.m_bIsPlaying));
		// The loser's sprite is the side's own.
		if (!bWin)
			Assert.StartsWith(Side == ARMY_SIDE.AS_North ? "NorthLoser" : "SouthLoser", anims[0].m_Ss.gameObject.name);

		AchievementInfo ach = Game.saveData.m_AchievementInfo;
		Assert.Equal(bWin ? 1 : 0, ach.nGameWon);
		Assert.Equal(bWin ? 1 : 0, ach.nHardGameWon);
		Assert.Equal(bWin && Side == ARMY_SIDE.AS_North ? 1 : 0, ach.nNorthGameWon);
		Assert.Equal(bWin && Side == ARMY_SIDE.AS_South ? 1 : 0, ach.nSoutGameWon);
		Assert.Equal(nDifficultyMask, ach.nDifficultyWon);
		Assert.Equal(bWin ? 1 : 0, ach.nHardGameWonRow);
		Assert.Equal(bWin, Services.Achievements.Reported.Contains("ach_win_00"));

		Run("tap:SkipButton");
		Assert.Equal("Title", Host.CurrentLevel);
		Assert.False(Game.IsSavedGame());
		AssertNoError();
	}
}
