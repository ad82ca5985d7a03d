/*
 * Restores normal time scale, then loads the credits scene.
 */
using UnityEngine;

public class CreditsButton : BaseButton
{
	public override void pushedButton()
	{
		Time.timeScale = 1;
		Application.LoadLevel("CreditsScene");
	}
}
