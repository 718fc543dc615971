/// <summary>
/// The train attack mini-game's settings.
/// </summary>
public class ATT_Engine
{
	/// <summary>
	/// At most this many enemies show at the windows of one wagon.
	/// </summary>
	public static int m_nEnemyByWagonMax = 3;
}
