/*
 * Moves the camera with the skier. While following and not panning it keeps the skier at a fixed
 * height on screen on the current path (default, easy or hard), and it slides sideways when a
 * split path is chosen. It also gives the x range the skier is kept in.
 */
using UnityEngine;

public class SlalomCam : MonoBehaviour {

	[HideInInspector]
	public bool _followingPlayer = true;
	[HideInInspector]
	public bool _panning;

	/// <summary>
	/// How far the easy path lies to the right of the default path and the hard path to its left.
	/// </summary>
	public float splitPathOffset = 320f;

	private float _pathMoveTime = 1f;
	private float _playerScreenPercent = 2f / 3f; // skier's height on screen, from the bottom
	private float _borderMargin = 16f;

	private Transform _player;
	private tk2dCamera _tk2dCamera;
	private float _defaultX;

	// _pathX is the offset of the path the camera is on; _offsetX slides towards it.
	private float _pathX;
	private float _offsetX;
	private float _moveFromX;
	private float _moveTimer;
	private bool _movingPath;

	public float currentX {
		get { return _pathX; }
	}

	void Start() {
		setUp();
	}

	void LateUpdate() {
		bool sliding = _movingPath;
		if (_movingPath) {
			_moveTimer += Time.deltaTime;
			float t = Mathf.Clamp01(_moveTimer / _pathMoveTime);
			_offsetX = Mathf.Lerp(_moveFromX, _pathX, t);
			_movingPath = t < 1f;
		}

		if (_followingPlayer && !_panning) {
			transform.localPosition = onPlayerYPosition();
		} else if (sliding && !_panning) {
			transform.SetLocalPosX(_defaultX + _offsetX);
		}
	}

	/// <summary>
	/// The camera's local position (equal to its world position while the ShakeContainer rests)
	/// that shows the skier at its fixed height on the current path.
	/// </summary>
	public Vector3 onPlayerYPosition() {
		setUp();
		Vector3 pos = transform.localPosition;
		pos.x = _defaultX + _offsetX;
		pos.y = _player.position.y - screenHeight() * _playerScreenPercent;
		return pos;
	}

	/// <summary>
	/// The skier has just been put back on the default path: pan there over time.
	/// </summary>
	public void moveToRespawnPosition(float time) {
		setUp();
		_pathX = 0f;
		_offsetX = 0f;
		_movingPath = false;
		_moveTimer = 0f;
		iTween.MoveTo(gameObject, iTween.Hash("position", onPlayerYPosition(), "time", time));
	}

	public void moveToEasyPath() {
		moveToPath(splitPathOffset);
	}

	public void moveToHardPath() {
		moveToPath(-splitPathOffset);
	}

	public void moveToDefaultPath() {
		moveToPath(0f);
	}

	public float leftBorderX() {
		return transform.position.x + _borderMargin;
	}

	public float rightBorderX() {
		setUp();
		return transform.position.x + screenWidth() - _borderMargin;
	}

	private void moveToPath(float pathX) {
		_moveFromX = _offsetX;
		_pathX = pathX;
		_moveTimer = 0f;
		_movingPath = true;
	}

	private void setUp() {
		if (_tk2dCamera != null) {
			return;
		}
		_tk2dCamera = GetComponent<tk2dCamera>();
		_player = GameObject.Find("Player").transform;
		// The default path is centred on the skier's start x.
		_defaultX = _player.position.x - screenWidth() / 2f;
	}

	private float screenWidth() {
		return _tk2dCamera.nativeResolutionWidth;
	}

	private float screenHeight() {
		return _tk2dCamera.nativeResolutionHeight;
	}

}
