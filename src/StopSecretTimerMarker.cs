/*
 * Stops the scene's SecretTimer when passed; SecretLevelManager.restart re-arms this marker for
 * the next attempt.
 */
using UnityEngine;

public class StopSecretTimerMarker : BaseMarker {

	private SecretTimer _timer;

	protected override void Start() {
		base.Start();
		_timer = GameObject.Find("SecretTimer").GetComponent<SecretTimer>();
	}

	protected override void performMarkerAction() {
		_timer.stopTimer();
	}

}
