/// <summary>
/// Three results an animation can report: ended, still playing, or at a callback.
/// </summary>
public enum AnimReturn
{
	Anim_End,
	Anim_Play,
	Anim_Callback,
}
