/// <summary>
/// Fixed game values: the units of a standard battle army and the achievement thresholds.
/// </summary>
public class GameConfig
{
	/// <summary>
	/// An achievement is won when its counter reaches Value; Label is the id reported.
	/// </summary>
	public class AchievementGoal
	{
		public int Value;
		public string Label;

		public AchievementGoal(int nValue, string sLabel)
		{
			Value = nValue;
			Label = sLabel;
		}
	}

	public int BattleInfUnitsCount = 3;
	public int BattleCavUnitsCount = 2;
	public int BattleArtUnitsCount = 1;

	public AchievementGoal Ach_Win_00 = new AchievementGoal(1, "ach_win_00");
	public AchievementGoal Ach_Win_01 = new AchievementGoal(5, "ach_win_01");
	public AchievementGoal Ach_Win_02 = new AchievementGoal(10, "ach_win_02");
	public AchievementGoal Ach_HardWin = new AchievementGoal(1, "ach_hard_win");
	public AchievementGoal Ach_SouthWin = new AchievementGoal(1, "ach_south_win");
	public AchievementGoal Ach_NorthWin = new AchievementGoal(1, "ach_north_win");
	// One bit a side and difficulty: North 0 to 2, South 3 to 5.
	public AchievementGoal Ach_AllCharacter = new AchievementGoal(0x3f, "ach_all_character");
	public AchievementGoal Ach_HardWinRow = new AchievementGoal(3, "ach_hard_win_row");
	public AchievementGoal Ach_Battle_00 = new AchievementGoal(10, "ach_battle_00");
	public AchievementGoal Ach_Battle_01 = new AchievementGoal(50, "ach_battle_01");
	public AchievementGoal Ach_Battle_02 = new AchievementGoal(100, "ach_battle_02");
	public AchievementGoal Ach_Conquerer_00 = new AchievementGoal(10, "ach_conquerer_00");
	public AchievementGoal Ach_Conquerer_01 = new AchievementGoal(50, "ach_conquerer_01");
	public AchievementGoal Ach_Conquerer_02 = new AchievementGoal(100, "ach_conquerer_02");
	public AchievementGoal Ach_Fort_00 = new AchievementGoal(5, "ach_fort_00");
	public AchievementGoal Ach_Fort_01 = new AchievementGoal(20, "ach_fort_01");
	public AchievementGoal Ach_Fort_02 = new AchievementGoal(50, "ach_fort_02");
	public AchievementGoal Ach_Train_00 = new AchievementGoal(5, "ach_train_00");
	public AchievementGoal Ach_Train_01 = new AchievementGoal(20, "ach_train_01");
	public AchievementGoal Ach_Train_02 = new AchievementGoal(50, "ach_train_02");
}
