/*
 * Counts the seconds of a run and turns them into survival quests when asked.
 */
using UnityEngine;

public class TimeManager : MonoBehaviour {

	private bool _running;
	private float _secondsElapsed;

	void Update() {
		if (_running) {
			_secondsElapsed += Time.deltaTime;
		}
	}
	
	public void startTime() {
		_running = true;
	}

	public void stopTime() {
		_running = false;
	}

	public void restart() {
		_secondsElapsed = 0f;
	}

	public void checkForCompletedQuests() {
		// Both checks run, so 95 seconds completes the 30 and 90 second quests.
		if (_secondsElapsed >= 30.0f) {
			QuestManager.completeSurviveFor30Seconds();
		}
		if (_secondsElapsed >= 90.0f) {
			QuestManager.completeSurviveFor90Seconds();
		}
	}

	public float secondsElapsed() {
		return _secondsElapsed;
	}

}
