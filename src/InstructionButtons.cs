/*
 * Drives the tutorial hints made of a left and a right button sprite. The hints either play a
 * timed direction animation or show a crouch and jump press sequence by swapping sprite frames.
 * hideInstructions clears both hint sprites and the two direction buttons at once.
 */
using System.Collections;
using UnityEngine;

public class InstructionButtons : MonoBehaviour {

	public tk2dSprite _leftSprite;
	private tk2dSpriteAnimator _leftSpriteAnimator;
	
	public tk2dSprite _rightSprite;
	private tk2dSpriteAnimator _rightSpriteAnimator;
	
	public tk2dSprite _leftDirectionButtonSprite;
	public tk2dSprite _rightDirectionButtonSprite;

	private float _screenHalfX;
	
	// Use this for initialization
	void Start () {
		_leftSpriteAnimator = _leftSprite.GetComponent<tk2dSpriteAnimator>();
		_rightSpriteAnimator = _rightSprite.GetComponent<tk2dSpriteAnimator>();
	}

	void Update() {
	}

	/// <summary>
	/// Runs as a coroutine, so callers must start it with StartCoroutine. The right animation
	/// starts one frame ahead of the left, and both are stopped and hidden after three seconds.
	/// </summary>
	public IEnumerator showInstructions() {
		_leftSpriteAnimator.PlayFromFrame("LeftDirectionAnimation", 0);
		_rightSpriteAnimator.PlayFromFrame("RightDirectionAnimation", 1);

		_leftSprite.renderer.enabled = true;
		_rightSprite.renderer.enabled = true;

		yield return new WaitForSeconds(3.0f);

		_leftSpriteAnimator.Stop();
		_rightSpriteAnimator.Stop();
		
		_leftSprite.renderer.enabled = _rightSprite.renderer.enabled = false;
	}

	public void showCrouchState() {
		StartCoroutine(executeCrouch());
	}
	
	/// <summary>
	/// Shows both buttons released and, one second later, pressed. The sprites are left visible
	/// afterwards.
	/// </summary>
	private IEnumerator executeCrouch() {
		
		_leftSprite.renderer.enabled = true;
		_rightSprite.renderer.enabled = true;

		_leftSprite.SetSprite("tutorialButton_left_up");
		_rightSprite.SetSprite("tutorialButton_right_up");
		
		yield return new WaitForSeconds(1.0f);
		
		_leftSprite.SetSprite("tutorialButton_left_down");
		_rightSprite.SetSprite("tutorialButton_right_down");
	}

	/// <summary>
	/// Swaps both sprites back to the released frames without changing their visibility, so it only
	/// shows when a crouch hint is already on screen.
	/// </summary>
	public void showJump() {
		_leftSprite.SetSprite("tutorialButton_left_up");
		_rightSprite.SetSprite("tutorialButton_right_up");
	}

	public void hideInstructions() {
		_leftSprite.renderer.enabled = false;
		_rightSprite.renderer.enabled = false;
		_leftDirectionButtonSprite.renderer.enabled = false;
		_rightDirectionButtonSprite.renderer.enabled = false;
	}
}
