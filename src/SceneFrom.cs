/// <summary>
/// Names three origins, from From_Menu as 0 to From_Options as 2.
/// </summary>
public enum SceneFrom
{
	From_Menu,
	From_Map,
	From_Options,
}
