/*
 * Starts forest music when passed, finding AudioPlayer at that moment.
 */
using UnityEngine;

public class ForestMusicMarker : BaseMarker {

	protected override void performMarkerAction() {
		GameObject.Find("AudioPlayer").GetComponent<AudioPlayer>().startForestMusic();
	}

}
