/// <summary>
/// How the war ended, for the End screen: won or lost, and the player's side.
/// </summary>
public class EndInfo
{
	public bool bIsWin;
	public ARMY_SIDE ArmySide = ARMY_SIDE.AS_North;
}
