using System.Runtime.InteropServices;
using UnityEngine;

/// <summary>
/// Native movie calls exist only in the iOS player; on every other platform they are skipped.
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
		// The __Internal entry points are linked only in the iOS player, so calling them elsewhere
		// would fail.
		if (Application.platform == RuntimePlatform.IPhonePlayer)
		{
			// Volume is always full.
			iosPlayMovie(name, 1, nBottomMargin);
		}
	}

	public static bool IsMoviePlaying()
	{
		if (Application.platform == RuntimePlatform.IPhonePlayer)
		{
			return iosIsMoviePlaying();
		}
		else
		{
			// Elsewhere a movie never counts as playing, so callers waiting on it return at
			// once.
			return false;
		}
	}

	public static bool DestroyMovie()
	{
		if (Application.platform == RuntimePlatform.IPhonePlayer)
		{
			iosDestroyMovie();
		}
		// Returns false on every platform.
		return false;
	}
}
