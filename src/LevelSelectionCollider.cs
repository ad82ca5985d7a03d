/*
 * A section choice on the menu slope: skiing into it pushes it, which starts that section when it
 * is unlocked.
 */
using UnityEngine;

public class LevelSelectionCollider : SectionButton {

	void OnTriggerEnter(Collider other) {
		if (other.transform.name.Equals("CollisionCollider")) {
			pushedButton();
		}
	}

}
