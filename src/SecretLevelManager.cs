/*
 * Runs the secret-area scene. Start finds the scene objects, picks the pattern prefab for
 * SecretManager.currentSecret and places it. playerDied and restart swap the HUD between the death
 * menu and the pause button. restart rebuilds the pattern from the stored prefab, puts the player
 * back at the recorded spawn height, and re-arms RestartCheckers and the secret timer markers. It
 * then pans the camera back before the player skis again.
 */
using UnityEngine;
using System.Collections;

public class SecretLevelManager : MonoBehaviour {

	private const float PATTERN_SPAWN_Y = 0f;
	/// <summary>
	/// The pattern height of the Totem Trials secret, at its start and on restart.
	/// </summary>
	private const float TOTEM_TRIALS_SPAWN_Y = 500f;

	private static float RESPAWN_TIME = 1f;

	private AudioPlayer _audioPlayer;

	private GameObject _pauseMenuObj;
	private GameObject _menuButtonObj;
	private RestartButton _restartButton;

	private float _playerSpawnY;
	private GameObject _playerObj;
	private Player _player;
	private SlalomCam _slalomCam;

	/// <summary>
	/// Loaded once in Start and kept so that restart can instantiate a fresh copy after destroying
	/// the old one.
	/// </summary>
	private Object _secretPatternObj;
	private GameObject _secretPatternGameObj;

	void Start() {
		Application.targetFrameRate = 60;
		_menuButtonObj = GameObject.Find("MenuButton");
		_pauseMenuObj = GameObject.Find("PauseButton");
		_restartButton = GameObject.Find("RestartButton").GetComponent<RestartButton>();
		_playerObj = GameObject.Find("Player");
		_player = _playerObj.GetComponent<Player>();
		_slalomCam = GameObject.Find("tk2dCamera").GetComponent<SlalomCam>();
		_audioPlayer = GameObject.Find("AudioPlayer").GetComponent<AudioPlayer>();
		_playerSpawnY = _playerObj.transform.position.y;
		_playerObj.transform.SetPosY(_playerSpawnY);
		if (SecretManager.inTopOfTheMountainSecret()) {
			_secretPatternObj = Resources.Load("SecretPrefabs/TopOfTheMountainSecretPattern");
		} else if (SecretManager.inForestSecret()) {
			_secretPatternObj = Resources.Load("SecretPrefabs/ForestSecretPattern");
		} else if (SecretManager.inYetiValleySecret()) {
			_secretPatternObj = Resources.Load("SecretPrefabs/YetiValleySecretPattern");
		} else if (SecretManager.inTotemTrialsSecret()) {
			_secretPatternObj = Resources.Load("SecretPrefabs/TotemTrialsSecretPattern");
		}
		_secretPatternGameObj = Instantiate (_secretPatternObj) as GameObject;
		// An X of 160 matches the horizontal position that restart gives the player.
		_secretPatternGameObj.transform.SetPosX(160f);
		// Totem Trials starts with a fixed camera, lower-pitched talking audio and nature sounds.
		// The player is placed 200 units higher and the pattern at 500 instead of 0.
		if (SecretManager.inTotemTrialsSecret()) {
			_slalomCam._followingPlayer = false;
			_audioPlayer._talking.pitch = 0.75f;
			GameObject.Find("PlayerAudio").GetComponent<PlayerAudio>().playNatureAudio();
			_playerSpawnY += 200f;
			_player.transform.SetPosY(_playerSpawnY);
			_secretPatternGameObj.transform.SetPosY(TOTEM_TRIALS_SPAWN_Y);
		} else {
			_secretPatternGameObj.transform.SetPosY(PATTERN_SPAWN_Y);
		}
	}

	public void playerDied() {
		setMenuItemsVisible(true);
		_pauseMenuObj.renderer.enabled = false;
		_pauseMenuObj.collider.enabled = false;
	}

	public void restart() {
		setMenuItemsVisible(false);
		_pauseMenuObj.renderer.enabled = true;
		_pauseMenuObj.collider.enabled = true;
		// Destroying and reinstantiating the pattern returns every object in it to its prefab
		// state for the new attempt.
		Destroy(_secretPatternGameObj);
		_secretPatternGameObj = Instantiate (_secretPatternObj) as GameObject;
		_secretPatternGameObj.transform.SetPosX(160f);
		_secretPatternGameObj.transform.SetPosY(SecretManager.inTotemTrialsSecret() ? TOTEM_TRIALS_SPAWN_Y : PATTERN_SPAWN_Y);
		_playerObj.transform.SetPosY(_playerSpawnY);
		_player.transform.SetPosX(160f);
		_player.respawn();
		_player.stand();
		var restartCheckers = FindObjectsOfType(typeof(RestartChecker)) as RestartChecker[];
		foreach (var r in restartCheckers) {
			r.setIsRestart();
		}
		// The timer and its markers exist only in some secret scenes, so each lookup is checked
		// before use. The markers are re-armed so they fire again on the next pass.
		var timerObj = GameObject.Find("SecretTimer");
		if (timerObj) {
			var timer = timerObj.GetComponent<SecretTimer>();
			timer.resetTimer();
			var startTimerObj = GameObject.Find("StartSecretTimer");
			if (startTimerObj) {
				var startTimer = startTimerObj.GetComponent<StartSecretTimerMarker>();
				startTimer.resetMarker();
			}
			var stopTimerObj = GameObject.Find("StopSecretTimer");
			if (stopTimerObj) {
				var stopTimer = stopTimerObj.GetComponent<StopSecretTimerMarker>();
				stopTimer.resetMarker();
			}
		}
		StartCoroutine(restartPanUp());
	}

	/// <summary>
	/// The player stays standing while the camera moves for RESPAWN_TIME seconds. _panning is true
	/// only during that move, and then skiing resumes.
	/// </summary>
	IEnumerator restartPanUp() {
		_slalomCam._panning = true;
		_slalomCam.moveToRespawnPosition(RESPAWN_TIME);
		yield return new WaitForSeconds (RESPAWN_TIME);
		_player.ski();
		_slalomCam._panning = false;
	}

	private void setMenuItemsVisible(bool itemsVisible) {
		_menuButtonObj.renderer.enabled = itemsVisible;
		_menuButtonObj.GetComponentInChildren<tk2dTextMesh>().renderer.enabled = itemsVisible;
		_menuButtonObj.collider.enabled = itemsVisible;
		if (itemsVisible) {
			_restartButton.showButton();
		} else {
			_restartButton.hideButton();
		}
	}

}
