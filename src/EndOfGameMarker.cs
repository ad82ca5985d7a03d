/*
 * Ends a mountain run once the player passes below this marker. The camera stops following at
 * once. After 1.5 seconds the player is paused and made invincible, the HUD is hidden, and the
 * mountain-complete UI appears with victory music.
 */
using UnityEngine;
using System.Collections;

public class EndOfGameMarker : MonoBehaviour {

	private Player _player;
	private SlalomCam _cam;
	private AudioPlayer _audioPlayer;

	private bool _playerHasPassed;

	void Start() {
		_player = GameObject.Find("Player").GetComponent<Player>();
		_cam = GameObject.Find("tk2dCamera").GetComponent<SlalomCam>();
		_audioPlayer = GameObject.Find("AudioPlayer").GetComponent<AudioPlayer>();
	}

	void Update() {
		var playerPassed = _player.transform.position.y < transform.position.y;
		if (!_playerHasPassed && playerPassed) {
			_playerHasPassed = true;
			_cam._followingPlayer = false;
			// Guarded by _playerHasPassed, so the coroutine starts only once.
			StartCoroutine(showMountainCompleteUI());
		}
	}

	IEnumerator showMountainCompleteUI() {
		yield return new WaitForSeconds(1.5f);
		_player.pause();
		_player._invincible = true;
		GameObject.Find("DistanceMeter").renderer.enabled = false;
		GameObject.Find("PineconeCounter").GetComponent<PineconeCounter>().hideCounter();
		GameObject.Find("PauseButton").GetComponent<PauseButton>().hideButton();
		Object obj = Resources.Load("UIPrefabs/MountainCompleteUI");
		var completeUIObj = Instantiate(obj) as GameObject;
		var middleAnchor = GameObject.Find("Anchor (MiddleCenter)");
		// Parenting to the middle anchor with a zero local position centres the UI on screen.
		completeUIObj.transform.parent = middleAnchor.transform;
		completeUIObj.transform.localPosition = Vector3.zero;
		_audioPlayer.playVictoryMusic();
		var completeUI = completeUIObj.GetComponent<MountainCompleteUI>();
		StartCoroutine(completeUI.tweenInObjects());
	}

}
