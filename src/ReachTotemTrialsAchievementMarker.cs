/*
 * Awards the Totem Trials achievement once the skier passes below this marker.
 */
using UnityEngine;

public class ReachTotemTrialsAchievementMarker : BaseMarker {

	protected override void performMarkerAction() {
		AchievementManager.completeReachTotemTrials();
	}

}
