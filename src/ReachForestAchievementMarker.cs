/*
 * Awards the reach-forest achievement once the skier passes below this marker.
 */
using UnityEngine;

public class ReachForestAchievementMarker : BaseMarker {

	protected override void performMarkerAction() {
		AchievementManager.completeReachForest();
	}

}
