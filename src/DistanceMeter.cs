/*
 * Accumulates how far the skier has moved down and shows it on the text mesh of the same object,
 * as whole multiples of 15 world units followed by "ft". The total starts at _spawnY, which is the
 * summed height, read from PatternManager, of the sections above the one the run started in. On a
 * hard pattern, each step is scaled by the current section's easy-to-hard pattern-count ratio.
 * reset returns the total to _spawnY, and the MinusStartPosition methods measure from there.
 */
using UnityEngine;

public class DistanceMeter : MonoBehaviour {
	
	private GameObject _playerObject;
	private float _playerY;
	private float _previousPlayerY;
	private float _spawnY;
	private float _totalDistance;
	public int _printDistance;

	private tk2dTextMesh _distanceMesh;

	private PatternManager _patternManager;


	// Use this for initialization
	void Start () {
		
		_distanceMesh = GetComponent<tk2dTextMesh>();
		
		_playerObject = GameObject.Find("Player");
		_previousPlayerY = _playerObject.transform.position.y;
		
		_patternManager = GameObject.Find("Manager").GetComponent<PatternManager>();

		_spawnY = 0.0f;
		if(ScenePreferences.startedInForest()) {
			_spawnY = _patternManager.topOfTheMountainHeight();
		}
		else if(ScenePreferences.startedInYetiValley()) {
			_spawnY = _patternManager.topOfTheMountainHeight() + _patternManager.forestHeight();
		}
		else if(ScenePreferences.startedInTotemTrials()) {
			_spawnY = _patternManager.topOfTheMountainHeight() + _patternManager.forestHeight() + _patternManager.yetiValleyHeight();
		}
		
		_totalDistance = _spawnY;

		updateMesh();
	}
	
	// Update is called once per frame
	void Update () {
		updateMesh();
	}
	
	private void updateMesh() {
		
		_playerY = _playerObject.transform.position.y;
		
		// Positive while the skier moves down: going from y 100 to y 70 adds 30.
		float amountMoved = _previousPlayerY - _playerY;

		_previousPlayerY = _playerY;

		if(_patternManager.isOnHardPattern()) {
			// Simple-pattern counts are the default ratio; forest and Yeti Valley use their own
			// counts.
			float ratio = (float)PatternManager.NUM_SIMPLE_PATTERNS_EASY / PatternManager.NUM_SIMPLE_PATTERNS_HARD;
			string sectionName = _patternManager.currentSectionName();
			if(sectionName.Equals(ScenePreferences.FOREST)) {
				ratio = (float)PatternManager.NUM_FOREST_PATTERNS_EASY / PatternManager.NUM_FOREST_PATTERNS_HARD;
			}
			else if(sectionName.Equals(ScenePreferences.YETI_VALLEY)) {
				ratio = (float)PatternManager.NUM_YETI_VALLEY_PATTERNS_EASY / PatternManager.NUM_YETI_VALLEY_PATTERNS_HARD;
			}
			amountMoved *= ratio;
		}

		_totalDistance += amountMoved;

		// The cast truncates, so a total of 449 gives 449 / 15 = 29.93, shown as "29ft".
		_printDistance = (int)(_totalDistance/15.0f);
		_distanceMesh.text = _printDistance + "ft";
	}
	
	public float totalDistance() {
		return _totalDistance;
	}

	public float distanceMinusStartPosition() {
		float existingDistance = _totalDistance - _spawnY;
		return existingDistance;
	}

	public float displayDistanceMinusStartPosition() {
		float existingDistance = _totalDistance - _spawnY;
		return (int)(existingDistance/15.0f);
	}
	
	public void reset() {
		// The respawn y is re-read, so the jump back to the respawn point is not counted as
		// movement.
		_previousPlayerY = _playerObject.transform.position.y;
		_totalDistance = _spawnY;
	}
	
	public void disable() {
		_distanceMesh.renderer.enabled = false;
	}
	
	public void enable() {
		_distanceMesh.renderer.enabled = true;
	}

}
