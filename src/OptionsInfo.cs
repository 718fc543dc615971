using System;

[Serializable]
public class OptionsInfo
{
	public float fMusicVolume = 1.0f;
	public float fSfxVolume = 1.0f;
	public bool bFullScreen = true;
	/// <summary>
	/// The save slot in use, 0 to 2.
	/// </summary>
	public int nSelectedProfile = 0;
}
