/*
 * Awards the Yeti Valley achievement once the skier passes below this marker.
 */
using UnityEngine;

public class ReachYetiValleyAchievementMarker : BaseMarker {

	protected override void performMarkerAction() {
		AchievementManager.completeReachYetiValley();
	}

}
