/// <summary>
/// Counters that GameSingleton.AddAchievement raises by an amount in the save's achievement info.
/// </summary>
public enum GameCenterAchievement
{
	GC_GameWon,
	GC_HardGameWon,
	GC_SoutGameWon,
	GC_NorthGameWon,
	GC_DifficultyWon,
	GC_HardGameWonRow,
	GC_BattleWon,
	GC_CapturedStateCount,
	GC_CapturedFortCount,
	GC_TrainAttackCount,
}
