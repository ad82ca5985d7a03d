/*
 * Shows the button as pressed while an active touch is on the right half of the screen or the
 * right arrow key is held.
 */
using UnityEngine;

public class RightDirectionButton : MonoBehaviour
{
	private tk2dSprite _sprite;
	private float _screenHalfX;

	void Start()
	{
		//Get the screen size
		tk2dCamera tk2dCam = GameObject.Find("tk2dCamera").GetComponent<tk2dCamera>();
		// Half the camera's override width is the split between left and right touches.
		_screenHalfX = tk2dCam.CurrentResolutionOverride.width;
		_screenHalfX /= 2;

		_sprite = GetComponent<tk2dSprite>();
	}

	void Update()
	{
		bool touchedScreenOnRight = false;
		foreach(var touch in Input.touches)
		{
			if(touch.phase != TouchPhase.Ended && touch.phase != TouchPhase.Canceled)
			{	
				//Check if the touch is on the right
				if(touch.position.x > _screenHalfX)
					touchedScreenOnRight = true;
			}
		}
		
		//Update the dir.
		bool right = touchedScreenOnRight || Input.GetKey (KeyCode.RightArrow) ;

		if(right)
			_sprite.SetSprite("tutorialButton_right_down");
		else
			_sprite.SetSprite("tutorialButton_right_up");
	}
}
