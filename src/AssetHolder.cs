using UnityEngine;

/// <summary>
/// Assets shared by the scenes: the ambiance clips (menus use index 4, a lost war index 2).
/// </summary>
public class AssetHolder
{
	public AudioClip[] GameAmbArray = new AudioClip[5];

	public AssetHolder()
	{
		for (int i = 0; i < GameAmbArray.Length; i++)
			GameAmbArray[i] = Resources.Load("Sounds/Amb_" + i) as AudioClip;
	}
}
