/*
 * When its speech ends, plays the reward speech, but only if the top-of-the-mountain secret has
 * not been completed yet.
 */
using UnityEngine;

public class TOTMSecretSpeechSuccessCollider : SpeechCollider {

	public SpeechCollider _rewardSpeech;

    protected override void finishSpeech() {
        base.finishSpeech();

		if(!SecretManager.hasCompletedTopOfTheMountainSecret()) {
			_rewardSpeech.forceSay();
		}

    }
}
