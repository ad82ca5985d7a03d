/*
 * Sets the player's section speed to the Inspector value _speedPercent the first time the player
 * drops below the sign. It never re-arms after that.
 */
using UnityEngine;

public class CustomSpeedSign : MonoBehaviour {

	public float _speedPercent;

	private Player _player;
	private bool _playerModified;

	void Start() {
		_player = GameObject.Find("Player").GetComponent<Player>();
	}

	void Update() {
		var playerPassed = _player.transform.position.y < transform.position.y;
		if (!_playerModified && playerPassed) {
			_playerModified = true;
			_player.setSectionSpeedPercent(_speedPercent);
		}
	}

}
