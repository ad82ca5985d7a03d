/*
 * Starts TOTM music when passed, finding AudioPlayer at that moment.
 */
using UnityEngine;

public class TOTMMusicMarker : BaseMarker {

	protected override void performMarkerAction() {
		GameObject.Find("AudioPlayer").GetComponent<AudioPlayer>().startTOTMMusic();
	}

}
