/*
 * Scrolls the credits object linearly to _endTransform over ROLL_TIME seconds, then fades out the
 * music and loads SkiMenuScene. A click before that first reveals the continue mesh, and a second
 * click starts the same fade to the menu.
 */
using System.Collections;
using UnityEngine;

public class CreditsManager : MonoBehaviour {
	private const float ROLL_TIME = 15f;

	public GameObject _creditsObj;
	public Transform _endTransform;
	public GameObject _continueMeshObj;
	public AudioPlayer _audioPlayer;

	void Start () {
		StartCoroutine(rollCredits());
	}

	private void Update() {
		if(Input.GetKeyDown(KeyCode.Mouse0)) {
			if(!_continueMeshObj.renderer.enabled)
				_continueMeshObj.renderer.enabled = true;
			else
				StartCoroutine(fadeToMenu());
		}
	}

	private IEnumerator rollCredits() {
		Hashtable hash = iTween.Hash("position", _endTransform, "easetype", "linear", "time", ROLL_TIME);
		iTween.MoveTo(_creditsObj, hash);

		yield return new WaitForSeconds(ROLL_TIME);

		StartCoroutine(fadeToMenu());
	}

	/// <summary>
	/// Waits the full fade time before loading so the music fade-out is heard.
	/// </summary>
	private IEnumerator fadeToMenu() {
		float fadeOutTime = 1f;
		_audioPlayer.fadeOutMusic(fadeOutTime);
		yield return new WaitForSeconds(fadeOutTime);
		Application.LoadLevel("SkiMenuScene");
	}
}
