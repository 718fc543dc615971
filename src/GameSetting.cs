public class GameSetting
{
	/// <summary>
	/// Adds the mini-game launches to the map's pause menu.
	/// </summary>
	public bool bIsDebugMenu = false;
}
