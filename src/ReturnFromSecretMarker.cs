/*
 * Leaves a secret area when passed. The camera stops following, and one second later the screen
 * fade and a one-second music fade start. After another second SkiMenuScene loads.
 */
using UnityEngine;
using System.Collections;

public class ReturnFromSecretMarker : BaseMarker {

	private SlalomCam _cam;
	private SpriteAlphaFader _fader;
	private AudioPlayer _audioPlayer;

	protected override void Start() {
		base.Start();
		_cam = GameObject.Find("tk2dCamera").GetComponent<SlalomCam>();
		_fader = GameObject.Find("LevelFadeSprite").GetComponent<SpriteAlphaFader>();
		_audioPlayer = GameObject.Find("AudioPlayer").GetComponent<AudioPlayer>();
	}

	protected override void performMarkerAction() {
		StartCoroutine(returnToEndless());
	}

	IEnumerator returnToEndless() {
		_cam._followingPlayer = false;
		yield return new WaitForSeconds(1.0f);
		_fader.fadeAlpha(1.0f, 1.0f);
		_audioPlayer.fadeOutMusic(1f);
		yield return new WaitForSeconds(1.0f);
		Application.LoadLevel("SkiMenuScene");
	}

}
