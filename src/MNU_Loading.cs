using UnityEngine;

/// <summary>
/// The Loading scene goes on to the scene GameSingleton.sNextScene names.
/// </summary>
public class MNU_Loading : MonoBehaviour
{
	void Start()
	{
		Application.LoadLevel(GameSingleton.Instance.sNextScene);
	}
}
