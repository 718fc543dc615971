/*
 * Sends the player back to the Title scene when its back handler runs.
 */
using System;
using Type = System.Type;
using UnityEngine;

public class MNU_Success : MonoBehaviour
{
	void OnBackButton()
	{
		UnityEngine.Application.LoadLevel("Title");
	}
}
