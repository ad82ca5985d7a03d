/*
 * Drives the final scene. Once the player stops moving vertically, the speech is forced to play.
 * When the speech background sprite is hidden again, the player is disabled, the screen fades,
 * nature audio fades out, and CreditsScene loads. The _fading flag stops Update from acting again
 * during the fade.
 */
using System.Collections;
using UnityEngine;

public class FinalSceneManager : MonoBehaviour {
	private const float FADE_TIME = 2f;

	private Player _player;
	private bool _speaking = false;
	private bool _fading = false;
	private SpeechCollider _speech;
	private SpriteAlphaFader _fader;

	void Start () {
		_player = GameObject.Find("Player").GetComponent<Player>();
		_speech = GameObject.Find("Speech").GetComponent<SpeechCollider>();
		_fader = GameObject.Find("LevelFadeSprite").GetComponent<SpriteAlphaFader>();
		
		_player.GetComponentInChildren<PlayerAudio>().playNatureAudio();
		// The player cannot be steered here; the scene only waits for vertical movement to stop.
		_player._controllable = false;
		PlayerCrown.SetCrownState(1);
	}
	
	private void Update() {
		if(_fading) {
			return;
		}

		if(!_speaking && !_player.movingVertically()) {
			_speaking = true;
			_speech.forceSay();
		}
		// The text background sprite being disabled is taken as the end of the speech.
		if(_speaking && !_speech._textBackgroundSprite.renderer.enabled) {
			_speaking = false;
			_player.enabled = false;
			StartCoroutine(fadeToMenu());
		}
	}

	private IEnumerator fadeToMenu() {
		_fading = true;
		_fader.fadeAlpha(1, FADE_TIME);
		_player.GetComponentInChildren<PlayerAudio>().fadeOutNatureAudio(1f);
		yield return new WaitForSeconds(FADE_TIME);
		Application.LoadLevel("CreditsScene");
	}
}
