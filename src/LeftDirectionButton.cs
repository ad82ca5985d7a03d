/*
 * Shows the left tutorial button as pressed while the player holds the left side of the screen or
 * the left arrow key. Otherwise it shows the button as released, and this is checked every frame.
 */
using UnityEngine;

public class LeftDirectionButton : MonoBehaviour {

	private tk2dSprite _sprite;
	private float _screenHalfX;

	// Use this for initialization
	void Start () {
		tk2dCamera camera = GameObject.Find("tk2dCamera").GetComponent<tk2dCamera>();
		// Half the camera's resolution-override width is the split line, and touches at or left of
		// it count as left.
		_screenHalfX = camera.CurrentResolutionOverride.width;
		_screenHalfX /= 2.0f;
		
		_sprite = GetComponent<tk2dSprite>();
	}
	
	// Update is called once per frame
	void Update () {
		bool touchedScreenOnLeft = false;
		foreach(Touch t in Input.touches) {
			
			// Ended and cancelled touches are ignored, so a finger lifting this frame no longer
			// holds the button.
			if(t.phase != TouchPhase.Ended && t.phase != TouchPhase.Canceled) {
				if(t.position.x <= _screenHalfX) {
					touchedScreenOnLeft = true;
				}
			}
			
		}
		// The keyboard left arrow gives the same result as a touch.
		bool pressed = touchedScreenOnLeft || Input.GetKey(KeyCode.LeftArrow);
		if(pressed) {
			_sprite.SetSprite("tutorialButton_left_down");
		}
		else {
			_sprite.SetSprite("tutorialButton_left_up");
		}
	}
}
