/*
 * Applies _timeScale to the game's time scale every frame while the game is not paused
 * (pausing sets the time scale to 0 itself).
 */
using UnityEngine;

public class TimeScaleManager : MonoBehaviour {

	public float _timeScale = 1f;

	void Update() {
		if (!PauseButton._paused) {
			Time.timeScale = _timeScale;
		}
	}

}
