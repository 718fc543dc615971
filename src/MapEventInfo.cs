/// <summary>
/// Each value is a bit number in MapInfo.nEventMask.
/// </summary>
public enum MapEventInfo
{
	Me_Attack,
	Me_Weather,
	Me_Renfort,
	Me_Automatic,
}
