using UnityEngine;

public class SuperCamera
{
	/// <summary>
	/// The screen's size in pixels.
	/// </summary>
	public static Rect ScreenSize
	{
		get { return new Rect(0, 0, Screen.width, Screen.height); }
	}

	public static void CheckResolution(bool bFullScreen)
	{
		Screen.fullScreen = bFullScreen;
	}
}
