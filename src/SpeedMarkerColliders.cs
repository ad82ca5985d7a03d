/*
 * Two marker components that change the player's speed once, when the player moves below the
 * marker's y. SlowDownSign applies on any pass, sets a per-section speed percent and removes the
 * hard-section effect. SpeedUpSign applies only if the player is also left of the marker, raises
 * the percent and adds the effect. Each marker uses a bool so it acts just the first time.
 */
using UnityEngine;

public class SlowDownSign : MonoBehaviour {

	private Player _player;
	private PatternManager _patternManager;
	private bool _playerSlowedDown;

	// Use this for initialization
	void Start () {
		_player = GameObject.Find("Player").GetComponent<Player>();
		_patternManager = GameObject.Find("Manager").GetComponent<PatternManager>();
	}

	void Update() {
		
		// Lower y means the player has gone past the marker.
		bool playerPastMarker = _player.transform.position.y < transform.position.y;

		if(!_playerSlowedDown && playerPastMarker) {
			// Set first so later frames, still past the marker, do nothing.
			_playerSlowedDown = true;

			if(_patternManager.currentSectionName().Equals(ScenePreferences.BEGINNING)) {
				_player.setSectionSpeedPercent(0.8f);
			}
			else if(_patternManager.currentSectionName().Equals(ScenePreferences.FOREST)) {
				_player.setSectionSpeedPercent(0.9f);
			}
			else {
				// Any section other than the beginning and the forest resets to full speed.
				_player.setSectionSpeedPercent(1.0f);
			}

			_player.removeHardSectionSpeedEffect();
		}
	}
}




public class SpeedUpSign : MonoBehaviour {

	private Player _player;
	private bool _playerSpedUp;
	private PatternManager _patternManager;

	// Use this for initialization
	void Start () {
		_player = GameObject.Find("Player").GetComponent<Player>();
		_patternManager = GameObject.Find("Manager").GetComponent<PatternManager>();
	}

	void Update() {
		
		bool playerPastMarker = _player.transform.position.y < transform.position.y;
		// The speed-up only counts when the player passed on the marker's left side.
		bool playerWentLeft = _player.transform.position.x < transform.position.x;
	
		if(!_playerSpedUp && playerPastMarker && playerWentLeft) {
			_playerSpedUp = true;

			string sectionName = _patternManager.currentSectionName();

			if(sectionName.Equals(ScenePreferences.BEGINNING)) {
				_player.setSectionSpeedPercent(1.0f);
			}
			else if(sectionName.Equals(ScenePreferences.FOREST)) {
				_player.setSectionSpeedPercent(1.1f);
			}
			else if(sectionName.Equals(ScenePreferences.YETI_VALLEY)) {
				// In a section not listed here, the speed percent stays as it was, but the
				// hard-section effect below is still added.
				_player.setSectionSpeedPercent(1.2f);
			}

			_player.addHardSectionSpeedEffect();

		}
	}
}
