/*
 * Unless the scene started in Totem Trials, sets the ambient light manager to fade. Darkening runs
 * from this object's y to 75% of the way toward the camera's y.
 */
using UnityEngine;

public class TotemTrialsLightTrigger : MonoBehaviour {
	
	AmbientLightManager _lightManager;	
	private Transform _camTrans;
	private float _inbetween = .75f;
	
	void Start ()
	{
		if (ScenePreferences.startedInTotemTrials())
			return;
		_camTrans = GameObject.Find("tk2dCamera").transform;
		_lightManager = GameObject.Find("Manager").GetComponent<AmbientLightManager>();
		_lightManager.startFade = true;
		_lightManager.bottomDarken = this.transform.position.y;
		// Example: trigger at 1000 and camera at 2000 give a topDarken of 1750.
		_lightManager.topDarken = (_camTrans.position.y - this.transform.position.y) * _inbetween + this.transform.position.y;
	}
}
