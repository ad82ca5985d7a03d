/*
 * Logs a GameAnalytics event and saves the Totem Trials secret as completed when passed.
 */
using UnityEngine;

public class CompleteTotemTrialsSecretMarker : BaseMarker {

	protected override void performMarkerAction() {
		GA.API.Design.NewEvent("CompletedSecret:TotemTrials");
		SecretManager.setCompletedTotemTrialsSecret(true);
	}

}
