/*
 * Loads the menu scene when Escape, the Android back key, is pressed.
 */
using UnityEngine;

public class CreditsAndroidBackButtonManager : MonoBehaviour
{
	private void Update()
	{
		if (Input.GetKeyDown(KeyCode.Escape))
		{
			Application.LoadLevel("SkiMenuScene");
		}
	}
}
