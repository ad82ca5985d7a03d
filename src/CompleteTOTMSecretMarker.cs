/*
 * Logs a GameAnalytics event and saves the top-of-the-mountain secret as completed when passed.
 */
using UnityEngine;

public class CompleteTOTMSecretMarker : BaseMarker {

	protected override void performMarkerAction() {
		GA.API.Design.NewEvent("CompletedSecret:TopOfTheMountain");
		SecretManager.setCompletedTopOfTheMountainSecret(true);
	}

}
