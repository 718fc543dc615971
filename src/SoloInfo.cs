/// <summary>
/// The solo choices MNU_Settings keeps while another multi mode is shown.
/// </summary>
public class SoloInfo
{
	public bool bTacticMode;
	public ARMY_SIDE PlayerSide;
}
