/*
 * Starts Totem Trials music when passed, finding AudioPlayer at that moment.
 */
using UnityEngine;

public class TotemTrialsMusicMarker : BaseMarker {

	protected override void performMarkerAction() {
		GameObject.Find("AudioPlayer").GetComponent<AudioPlayer>().startTotemTrialsMusic();
	}

}
