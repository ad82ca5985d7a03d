/*
 * Caps the target frame rate at 60 when the scene starts.
 */
using UnityEngine;

public class LevelPages : MonoBehaviour {
	void Start () {
		Application.targetFrameRate = 60;
	}
}
