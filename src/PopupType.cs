/// <summary>
/// Names two popup kinds: Pop_Ok is 0 and Pop_YesNo is 1.
/// </summary>
public enum PopupType
{
	Pop_Ok,
	Pop_YesNo,
}
