/*
 * Restarts the timed secret run. It hides the retry and return buttons, clears the end speech,
 * resets the timer, unpauses the player, restarts the secret level and resets the start and stop
 * timer markers. Every object is found by name and must exist, or the call throws.
 */
using UnityEngine;

public class TOTMSecretRetryButton : BaseButton
{
	public override void pushedButton()
	{
		hideButton();
		
		TOTMSecretReturnButton button = GameObject.Find("TimeTrialReturnButton").GetComponent<TOTMSecretReturnButton>();
		button.hideButton();
		
		// Disabling the start speech collider stops it from receiving taps during the retry.
		GameObject.Find("StartSpeech").collider.enabled = false;
		GameObject.Find("EndSpeechTextMesh").renderer.enabled = false;
		GameObject.Find("EndSpeechTextMesh").GetComponent<tk2dTextMesh>().text = string.Empty;
		GameObject.Find("EndSpeechTextMesh").GetComponentInChildren<tk2dSlicedSprite>().renderer.enabled = false;
		GameObject.Find("SecretTimer").GetComponent<SecretTimer>().resetTimer();
		GameObject.Find("Player").GetComponent<Player>().unpause();
		GameObject.Find("Manager").GetComponent<SecretLevelManager>().restart();

		GameObject.Find("StartSecretTimer").GetComponent<StartSecretTimerMarker>().resetMarker();
		GameObject.Find("StopSecretTimer").GetComponent<StopSecretTimerMarker>().resetMarker();
	}
}
