/*
 * Checks ArmyInfo's reading from XML, merging, cloning, size and strength rules. It also pins the
 * stored values of the sides, checks the achievement counters and when they are reported, and does
 * a full save and reload of the selected profile's map settings and counters.
 */
using System.IO;
using System.Runtime.Serialization;
using System.Xml;
using Xunit;

public class ArmyTests : GameTest
{
	static ArmyInfo NewArmy(int nInf, int nCav, int nArt)
	{
		ArmyInfo army = new ArmyInfo();
		army.nInf = nInf;
		army.nCav = nCav;
		army.nArt = nArt;
		return army;
	}

	[Fact]
	public void ArmyReadFromXmlMergedAndCloned()
	{
		XmlReader xr = XmlReader.Create(new StringReader("<ARMY nCav='2' nInf='5' nArt='1' nMapId='7' bAlreadyPlay='1' nSide='AS_South'/>"));
		xr.Read();
		ArmyInfo army = new ArmyInfo();
		army.ReadDataFromXml(ref xr);
		Assert.Equal(ARMY_SIDE.AS_South, army.nSide);
		Assert.True(army.bAlreadyPlay);
		Assert.Equal(8, army.GetSoldiersCount());
		// Weights of 1, 2 and 3 for infantry, cavalry and artillery fit every strength here: 5 + 2
		// × 2 + 3 = 12.
		Assert.Equal(12, army.GetArmyStrength());

		ArmyInfo clone = army.GetClone();
		army.MergeArmy(NewArmy(1, 1, 1));
		Assert.Equal(11, army.GetSoldiersCount());
		// The clone taken before the merge keeps its own counts.
		Assert.Equal(8, clone.GetSoldiersCount());
		Assert.Equal(7, clone.nMapId);
	}

	[Theory]
	[InlineData(0, 0)]
	[InlineData(10, 0)]
	[InlineData(11, 1)]
	[InlineData(21, 2)]
	[InlineData(100, 2)]
	public void ArmySizeGrowsWithEachStandardArmy(int nInf, int nSize)
	{
		// The standard army is 3 infantry, 2 cavalry and 1 artillery: strength 10.
		Assert.Equal(10, new ArmyInfo().GetStandardArmyStrength());
		// Size stays 0 up to one standard strength of 10, is 1 from 11 and 2 from 21, and the 100
		// row shows it stops at 2.
		Assert.Equal(nSize, NewArmy(nInf, 0, 0).GetArmySize());
	}

	[Fact]
	public void SetArmyStrengthRemovesTheLargestUnitsFirst()
	{
		ArmyInfo army = NewArmy(1, 1, 2);
		ArmyRegimentInfo none = army.SetArmyStrength(0);
		Assert.Equal(0, none.nInf + none.nCav + none.nArt);
		ArmyRegimentInfo more = army.SetArmyStrength(50);
		Assert.Equal(new int[] { 1, 1, 2 }, new int[] { more.nInf, more.nCav, more.nArt });
		// Full strength is 1 + 2 + 2 × 3 = 9; reaching 4 drops one artillery (to 6) and then the
		// cavalry (to 4), leaving 1, 0, 1.
		ArmyRegimentInfo less = army.SetArmyStrength(4);
		Assert.Equal(new int[] { 1, 0, 1 }, new int[] { less.nInf, less.nCav, less.nArt });
		// The result is a separate regiment, so the army keeps both its artillery.
		Assert.Equal(2, army.nArt);
		// An odd remainder breaks a larger unit into infantry.
		ArmyRegimentInfo broken = NewArmy(0, 0, 1).SetArmyStrength(2);
		Assert.Equal(new int[] { 2, 0, 0 }, new int[] { broken.nInf, broken.nCav, broken.nArt });
	}

	[Fact]
	public void SavedSidesKeepTheirValues()
	{
		// The sides' numbers are pinned, and the country's serialization constructor must read
		// back what GetObjectData wrote.
		Assert.Equal(0, (int)ARMY_SIDE.ARMY_SIDE_ENEMY);
		Assert.Equal(1, (int)ARMY_SIDE.ARMY_SIDE_PLAYER);
		SerializationInfo info = new SerializationInfo(typeof(OccupiedCountry), new FormatterConverter());
		OccupiedCountry country = new OccupiedCountry();
		country.nId = 4;
		country.nSide = ARMY_SIDE.AS_South;
		country.GetObjectData(info, new StreamingContext());
		OccupiedCountry back = new OccupiedCountry(info, new StreamingContext());
		Assert.Equal(4, back.nId);
		Assert.Equal(ARMY_SIDE.AS_South, back.nSide);
	}

	[Fact]
	public void AchievementThresholdsAndDifficultyMask()
	{
		for (int i = 0; i < 5; i++)
			Game.AddAchievement(GameCenterAchievement.GC_BattleWon, 3);
		// Reached at 12, then reported again at 15.
		Assert.Equal(2, Services.Achievements.Reported.FindAll(s => s == "ach_battle_00").Count);
		Assert.DoesNotContain("ach_battle_01", Services.Achievements.Reported);

		for (int nBit = 0; nBit < 5; nBit++)
			Game.AddAchievement(GameCenterAchievement.GC_DifficultyWon, nBit);
		// A bit that is already set adds nothing, and the report comes only once bit 5 is added.
		Game.AddAchievement(GameCenterAchievement.GC_DifficultyWon, 4);
		Assert.DoesNotContain("ach_all_character", Services.Achievements.Reported);
		Game.AddAchievement(GameCenterAchievement.GC_DifficultyWon, 5);
		Assert.Contains("ach_all_character", Services.Achievements.Reported);

		Game.AddAchievement(GameCenterAchievement.GC_HardGameWonRow, 1);
		Game.AddAchievement(GameCenterAchievement.GC_HardGameWonRow, 1);
		Game.AddAchievement(GameCenterAchievement.GC_HardGameWonRow, -1);
		// A −1 resets the row to 0 rather than subtracting from it.
		Assert.Equal(0, Game.saveData.m_AchievementInfo.nHardGameWonRow);
		for (int i = 0; i < 3; i++)
			Game.AddAchievement(GameCenterAchievement.GC_HardGameWonRow, 1);
		Assert.Contains("ach_hard_win_row", Services.Achievements.Reported);
	}

	[Fact]
	public void SaveRoundTripKeepsEachSlot()
	{
		Game.saveData.m_OptionsInfo.nSelectedProfile = 2;
		MapInfo map = Game.GetMapInfo();
		map.SetDifficulty(ARMY_SIDE.AS_South, GameDifficulty.GDiff_Hard);
		// Each toggle changes a side's controller; after the reload North is IA and South is P2.
		map.ToogleControl(ARMY_SIDE.AS_North);
		map.ToogleControl(ARMY_SIDE.AS_South);
		map.SetEnvironmentInfo(MapEventInfo.Me_Weather, false);
		map.SetEnvironmentInfo(MapEventInfo.Me_Automatic, true);
		map.SetMultiMode(MultiMode.Online);
		map.bIsSavedGame = true;
		map.nWarTime = 14;
		Game.AddAchievement(GameCenterAchievement.GC_CapturedFortCount, 2);
		Game.Save();
		Reload();

		MapInfo back = Game.GetMapInfo();
		Assert.Equal(GameDifficulty.GDiff_Hard, back.GetDifficulty(ARMY_SIDE.AS_South));
		Assert.Equal(GameDifficulty.GDiff_Normal, back.GetDifficulty(ARMY_SIDE.AS_North));
		Assert.Equal(ControllerMode.Ctrl_IA, Game.GetArmyController(ARMY_SIDE.AS_North));
		Assert.Equal(ControllerMode.Ctrl_P2, Game.GetArmyController(ARMY_SIDE.AS_South));
		Assert.False(back.IsEnvironmentInfoEnable(MapEventInfo.Me_Weather));
		// Attack is never set, so it keeps its enabled default, and Automatic being set means
		// mini-games are not played.
		Assert.True(back.IsEnvironmentInfoEnable(MapEventInfo.Me_Attack));
		Assert.False(back.IsMiniGamesPlay());
		Assert.Equal(MultiMode.Online, back.GetMultiMode());
		Assert.Equal(14, Game.GetWarTime());
		Assert.Equal(2, Game.saveData.m_AchievementInfo.nCapturedFortCount);
		// Profile 0's map is left alone, so each profile keeps its own slot.
		Assert.False(Game.GetMapInfo(0).bIsSavedGame);

		// A new game clears the saved flag and puts North back under player 1.
		Game.SetNewGame();
		Assert.False(Game.IsSavedGame());
		Assert.Equal(ControllerMode.Ctrl_P1, Game.GetArmyController(ARMY_SIDE.AS_North));
	}
}
