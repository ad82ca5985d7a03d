/*
 * Starts Yeti Valley music when passed, finding AudioPlayer at that moment.
 */
using UnityEngine;

public class YetiValleyMusicMarker : BaseMarker {

	protected override void performMarkerAction() {
		GameObject.Find("AudioPlayer").GetComponent<AudioPlayer>().startYetiValleyMusic();
	}

}
