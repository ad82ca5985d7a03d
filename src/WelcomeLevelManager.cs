/*
 * Makes the camera follow the player in the welcome scene; dying there does nothing.
 */
using UnityEngine;

public class WelcomeLevelManager : MonoBehaviour {

	private SlalomCam _slalomCam;
	private AudioSource _menuMusic;

	void Start () {
		Application.targetFrameRate = 60;
		_slalomCam = GameObject.Find("tk2dCamera").GetComponent<SlalomCam>();
		_slalomCam._followingPlayer = true;
	}

	public void playerDied() {}

}
