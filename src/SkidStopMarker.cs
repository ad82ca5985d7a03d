/*
 * Makes the player skid to a stop the first time they pass below it. It does not derive from
 * BaseMarker, so it cannot be reset.
 */
using UnityEngine;

public class SkidStopMarker : MonoBehaviour {

	private Player _player;
	private bool _playerStopped;

	void Start() {
		_player = GameObject.Find("Player").GetComponent<Player>();
	}

	void Update() {
		var playerPassed = _player.transform.position.y < transform.position.y;
		if (!_playerStopped && playerPassed) {
			_playerStopped = true;
			_player.skidStop();
		}
	}

}
