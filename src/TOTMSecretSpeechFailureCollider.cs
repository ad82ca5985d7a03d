/*
 * A failure speech that, when it ends, shows the retry and return buttons found by name in Start.
 */
using UnityEngine;

public class TOTMSecretSpeechFailureCollider : SpeechCollider {
	
	private TOTMSecretRetryButton _retryButton;
	private TOTMSecretReturnButton _returnButton;
	
	// Use this for initialization
	protected override void Start () {
		base.Start();
		
		_retryButton = GameObject.Find("TimeTrialRetryButton").GetComponent<TOTMSecretRetryButton>();
		_returnButton = GameObject.Find("TimeTrialReturnButton").GetComponent<TOTMSecretReturnButton>();
	}
	
	/// <summary>
	/// Replaces the base behaviour entirely without calling base.finishSpeech, so this speech ends
	/// only by showing the two buttons.
	/// </summary>
	protected override void finishSpeech() {
		_retryButton.showButton();
		_returnButton.showButton();
	}
}
