/// <summary>
/// Aud_Count is the number of map sounds and means "no sound".
/// </summary>
public enum MapAudio
{
	Aud_Btn,
	Aud_Count,
}
