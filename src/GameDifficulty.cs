/// <summary>
/// Difficulty that MapInfo keeps per side, Easy at 0; new slots start at Normal.
/// </summary>
public enum GameDifficulty
{
	GDiff_Easy = 0,
	GDiff_Normal,
	GDiff_Hard,
}
