/*
 * Shows how far down the mountain the run is: the marker moves along the meter from _topY (the
 * mountain's top) to _bottomY (its foot) as the distance meter's total distance grows towards the
 * patterns' total height.
 */
using UnityEngine;

public class LevelMeter : MonoBehaviour {

	/// <summary>
	/// Moved along the meter in local y; the first child when left empty.
	/// </summary>
	public Transform _marker;
	public float _topY = 100f;
	public float _bottomY = -100f;

	private DistanceMeter _distanceMeter;
	private PatternManager _patternManager;

	private bool _setUp;
	private float _startDistance;

	private bool _restarting;
	private float _restartFromY;
	private float _restartTime;
	private float _restartTimer;

	void Start() {
		_distanceMeter = GameObject.Find("DistanceMeter").GetComponent<DistanceMeter>();
		_patternManager = GameObject.Find("Manager").GetComponent<PatternManager>();
		if (_marker == null && transform.childCount > 0) {
			_marker = transform.GetChild(0);
		}
	}

	// LateUpdate, so that a reset of the distance meter in this frame's coroutines is seen.
	void LateUpdate() {
		if (!_setUp) {
			// Read on the first frame, once the distance meter has started at the run's start.
			_setUp = true;
			_startDistance = _distanceMeter.totalDistance();
		}

		if (_restarting) {
			_restartTimer += Time.deltaTime;
			float t = _restartTime > 0f ? Mathf.Clamp01(_restartTimer / _restartTime) : 1f;
			setMarkerY(Mathf.Lerp(_restartFromY, yForDistance(_startDistance), t));
			// The distance meter is hidden during the respawn and shown again once it is reset.
			if (t >= 1f && _distanceMeter.renderer.enabled) {
				_restarting = false;
			}
			return;
		}

		setMarkerY(yForDistance(_distanceMeter.totalDistance()));
	}

	/// <summary>
	/// Brings the marker back to the run's start over time while the camera pans back.
	/// </summary>
	public void restart(float time) {
		_restarting = true;
		_restartFromY = _marker.localPosition.y;
		_restartTime = time;
		_restartTimer = 0f;
	}

	private float yForDistance(float distance) {
		float progress = Mathf.Clamp01(distance / _patternManager.totalHeight());
		return Mathf.Lerp(_topY, _bottomY, progress);
	}

	private void setMarkerY(float y) {
		_marker.SetLocalPosY(y);
	}

}
