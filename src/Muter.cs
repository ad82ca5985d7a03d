/*
 * Pauses or resumes all audio at Start, based on the _muted inspector setting.
 */
using UnityEngine;

public class Muter : MonoBehaviour {
	public bool _muted;
	
	void Start() {
		AudioListener.pause = _muted;
	}
}
