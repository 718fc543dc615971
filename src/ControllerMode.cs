/// <summary>
/// Who controls a side; MapInfo.ToogleControl swaps IA with P1 for North, P2 for South.
/// </summary>
public enum ControllerMode
{
	Ctrl_P1,
	Ctrl_P2,
	Ctrl_IA,
}
