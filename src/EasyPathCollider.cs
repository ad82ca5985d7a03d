/*
 * Three trigger components that switch the run between paths. Each one looks up the SlalomCam on
 * "tk2dCamera" and the PatternManager on "Manager" in Start. When the object named
 * "CollisionCollider" enters its trigger, it tells the camera which path to frame and tells the
 * manager which path was taken. The easy and hard triggers select those paths, and the rejoin
 * trigger returns both to the default path.
 */
using UnityEngine;

public class EasyPathCollider : MonoBehaviour {

	private SlalomCam _cam;
	private PatternManager _patternManager;

	// Use this for initialization
	void Start () {
		_cam = GameObject.Find("tk2dCamera").GetComponent<SlalomCam>();
		_patternManager = GameObject.Find("Manager").GetComponent<PatternManager>();
	}

	void OnTriggerEnter(Collider other) {
		// Only a collider whose name is exactly "CollisionCollider" counts, so other bodies
		// passing through the trigger do nothing.
		if(other.transform.name.Equals("CollisionCollider")) {
			_cam.moveToEasyPath();
			_patternManager.choseEasyPath();
		}
	}
}


public class HardPathCollider : MonoBehaviour {
	
	private SlalomCam _cam;
	private PatternManager _patternManager;
	
	// Use this for initialization
	void Start () {
		_cam = GameObject.Find("tk2dCamera").GetComponent<SlalomCam>();
		_patternManager = GameObject.Find("Manager").GetComponent<PatternManager>();
	}
	
	void OnTriggerEnter(Collider other) {
		if(other.transform.name.Equals("CollisionCollider")) {
			_cam.moveToHardPath();
			_patternManager.choseHardPath();
		}
	}
}


/// <summary>
/// Placed where the branches merge, so the camera and the pattern manager go back to the default
/// path together.
/// </summary>
public class RejoinCollider : MonoBehaviour {
	
	private SlalomCam _cam;
	private PatternManager _patternManager;
	
	// Use this for initialization
	void Start () {
		_cam = GameObject.Find("tk2dCamera").GetComponent<SlalomCam>();
		_patternManager = GameObject.Find("Manager").GetComponent<PatternManager>();
	}
	
	void OnTriggerEnter(Collider other) {
		if(other.transform.name.Equals("CollisionCollider")) {
			_cam.moveToDefaultPath();
			_patternManager.returnToDefaultPath();
		}
	}
}
