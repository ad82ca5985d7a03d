/*
 * Debug keyboard shortcuts: C toggles player invincibility, S forces a skid stop, B, F, Y and T
 * reload EndlessScene at a chosen section, and the digit keys set the time scale. Start needs
 * scene objects named "Player" and "Manager". Each key is checked on its own, so several can fire
 * in the same frame.
 */
using UnityEngine;

public class CheatManager : MonoBehaviour {
	private Player _player;
	private TimeScaleManager _timeScaleManager;
	
	void Start() {
		_player = GameObject.Find("Player").GetComponent<Player>();
		_timeScaleManager = GameObject.Find("Manager").GetComponent<TimeScaleManager>();
	}

	private void Update() {
		if(Input.GetKeyDown(KeyCode.C)) {
			_player._invincible = !_player._invincible;
		}
		if(Input.GetKeyDown(KeyCode.S)) {
			_player.skidStop();
		}
		if(Input.GetKeyDown(KeyCode.B)) {
			ScenePreferences.currentSection = ScenePreferences.BEGINNING;
			Application.LoadLevel("EndlessScene");
		}
		if(Input.GetKeyDown(KeyCode.F)) {
			ScenePreferences.currentSection = ScenePreferences.FOREST;
			Application.LoadLevel("EndlessScene");
		}
		if(Input.GetKeyDown(KeyCode.Y)) { 
			ScenePreferences.currentSection = ScenePreferences.YETI_VALLEY;
			Application.LoadLevel("EndlessScene");
		}
		if(Input.GetKeyDown(KeyCode.T)) {
			ScenePreferences.currentSection = ScenePreferences.TOTEM_TRIALS;
			Application.LoadLevel("EndlessScene");
		}
		if(Input.GetKeyDown(KeyCode.Alpha0)) {
			toggleSpeed(0f);
		}
		if(Input.GetKeyDown(KeyCode.Alpha1)) {
			toggleSpeed(1f);
		}
		if(Input.GetKeyDown(KeyCode.Alpha2)) {
			toggleSpeed(2f);
		}
		if(Input.GetKeyDown(KeyCode.Alpha3)) {
			toggleSpeed(3f);
		}
		if(Input.GetKeyDown(KeyCode.Alpha4)) {
			toggleSpeed(4f);
		}
		if(Input.GetKeyDown(KeyCode.Alpha5)) {
			// Key 5 maps to half speed rather than 5.
			toggleSpeed(0.5f);
		}
	}
	
	/// <summary>
	/// Pressing the key for the active scale resets it to 1. For example, 2 sets a scale of 2 and
	/// pressing 2 again restores 1.
	/// </summary>
	private void toggleSpeed(float toggleSpeed) {
		if(_timeScaleManager._timeScale == toggleSpeed) {
			_timeScaleManager._timeScale = 1f;
		}
		else {
			_timeScaleManager._timeScale = toggleSpeed;
		}
	}
}
