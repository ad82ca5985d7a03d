/*
 * Begins an ironman run once the skier passes below this marker.
 */
using UnityEngine;

public class BeginIronmanMarker : BaseMarker {

	protected override void performMarkerAction() {
		IronmanManager.beginIronmanRun();
	}

}
