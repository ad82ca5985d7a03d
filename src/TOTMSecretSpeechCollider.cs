/*
 * When its speech ends, checks the SecretTimer and starts either the success speech or the failure
 * speech. On success it also enables the completion marker component on
 * "CompleteTopOfTheMountainSecretMarker".
 */
using UnityEngine;

public class TOTMSecretSpeechCollider : SpeechCollider {

	private SecretTimer _secretTimer;

	public SpeechCollider _successSpeech;
	public SpeechCollider _failureSpeech;
	
	// Use this for initialization
	protected override void Start () {
		base.Start();
		_secretTimer = GameObject.Find("SecretTimer").GetComponent<SecretTimer>();
	}

	/// <summary>
	/// The base behaviour runs first, and then the follow-up speech is chosen from the timer's
	/// result.
	/// </summary>
	protected override void finishSpeech() {
		base.finishSpeech();
		
		if(_secretTimer.beatSuccessfulTime()) {
			_successSpeech.forceSay();

			CompleteTOTMSecretMarker marker = GameObject.Find("CompleteTopOfTheMountainSecretMarker")
				.GetComponent<CompleteTOTMSecretMarker>();
			marker.enabled = true;
		}
		else {
			_failureSpeech.forceSay();
		}
	}
}
