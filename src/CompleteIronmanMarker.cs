/*
 * Completes the ironman run once the skier passes below this marker.
 */
using UnityEngine;

public class CompleteIronmanMarker : BaseMarker {

	protected override void performMarkerAction() {
		IronmanManager.completeIronmanRun();
	}

}
