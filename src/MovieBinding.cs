using System.Runtime.InteropServices;
using UnityEngine;

/// <summary>
/// Native movie calls exist only in the iOS player; in the macOS editor they are skipped.
/// </summary>
public class MovieBinding : MonoBehaviour
{
	[DllImport ("__Internal")]
	private static extern bool	iosPlayMovie(string name, float fVolume, int nBottomMargin);

	[DllImport ("__Internal")]
	private static extern bool	iosIsMoviePlaying();

	[DllImport ("__Internal")]
	private static extern void	iosDestroyMovie();

	public static void PlayMovie(string name, int nBottomMargin)
	{
		// The __Internal entry points are not linked in the editor, so calling them there would
		// fail.
		if (Application.platform != RuntimePlatform.OSXEditor)
		{
			// Volume is always full.
			iosPlayMovie(name, 1, nBottomMargin);
		}
	}

	public static bool IsMoviePlaying()
	{
		if (Application.platform != RuntimePlatform.OSXEditor)
		{
			return iosIsMoviePlaying();
		}
		else
		{
			// In the editor a movie never counts as playing, so callers waiting on it return at
			// once.
			return false;
		}
	}

	public static bool DestroyMovie()
	{
		if (Application.platform != RuntimePlatform.OSXEditor)
		{
			iosDestroyMovie();
		}
		// Returns false on every platform.
		return false;
	}
}
