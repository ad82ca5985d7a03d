/*
 * Awards the complete-mountain achievement once the skier passes below this marker.
 */
using UnityEngine;

public class CompleteMountainAchievementMarker : BaseMarker {

	protected override void performMarkerAction() {
		AchievementManager.completeMountain();
	}

}
