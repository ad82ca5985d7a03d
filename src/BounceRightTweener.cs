/*
 * Starts one iTween MoveBy on this GameObject that shifts it by _amount along x over _time
 * seconds, easing in and out, and loops back and forth when _pingPong is set.
 */
using System.Collections;
using UnityEngine;

public class BounceRightTweener : MonoBehaviour {

	public bool _pingPong;
	public float _amount;
	public float _time;

	// Use this for initialization
	void Start () {
		string looptype = _pingPong ? "pingpong" : "none";

		Hashtable args = iTween.Hash("x", _amount, "time", _time, "easeType", "easeInOutSine",
								  "looptype", looptype);
		iTween.MoveBy(gameObject, args);
	}
}
