/*
 * Sends touches to the buttons: a press on a button's collider calls its onDown, the release its
 * onUp, and then pushedButton when the pointer is still on it. Section buttons are only pushed on
 * release. Runs while the game is paused, so the pause menu works.
 */
using UnityEngine;

public class ButtonManager : MonoBehaviour {

	private MonoBehaviour _pressedButton;

	void Update() {
		if (Input.GetKeyDown(KeyCode.Mouse0)) {
			_pressedButton = buttonUnderPointer();
			var baseButton = _pressedButton as BaseButton;
			if (baseButton) {
				baseButton.onDown();
			}
		}

		if (Input.GetKeyUp(KeyCode.Mouse0)) {
			var button = _pressedButton;
			_pressedButton = null;
			if (button) {
				release(button);
			}
		}
	}

	private void release(MonoBehaviour button) {
		var baseButton = button as BaseButton;
		if (baseButton) {
			baseButton.onUp();
		}
		if (!pointerIsOn(button)) {
			return;
		}
		if (baseButton) {
			baseButton.pushedButton();
		} else {
			(button as SectionButton).pushedButton();
		}
	}

	/// <summary>
	/// The nearest button (lowest z) whose enabled collider holds the pointer, or null.
	/// </summary>
	private MonoBehaviour buttonUnderPointer() {
		MonoBehaviour found = null;
		var baseButtons = FindObjectsOfType(typeof(BaseButton)) as BaseButton[];
		foreach (BaseButton button in baseButtons) {
			found = nearer(found, button);
		}
		var sectionButtons = FindObjectsOfType(typeof(SectionButton)) as SectionButton[];
		foreach (SectionButton button in sectionButtons) {
			// Level choices on the menu slope are pushed by skiing into them, not by touch.
			if (!(button is LevelSelectionCollider)) {
				found = nearer(found, button);
			}
		}
		return found;
	}

	private MonoBehaviour nearer(MonoBehaviour found, MonoBehaviour button) {
		if (!pointerIsOn(button)) {
			return found;
		}
		if (found == null || button.transform.position.z < found.transform.position.z) {
			return button;
		}
		return found;
	}

	private bool pointerIsOn(MonoBehaviour button) {
		Collider buttonCollider = button.collider;
		if (buttonCollider == null || !buttonCollider.enabled) {
			return false;
		}
		Vector3 pointer = Camera.main.ScreenPointToRay(Input.mousePosition).origin;
		pointer.z = button.transform.position.z;
		return buttonCollider.bounds.Contains(pointer);
	}

}
