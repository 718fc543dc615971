/// <summary>
/// MNU_Settings cycles through the modes by int, so Solo is 0 and the values follow on.
/// </summary>
public enum MultiMode
{
	Solo = 0,
	Local,
	Online,
}
