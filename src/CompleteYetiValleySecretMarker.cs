/*
 * Logs a GameAnalytics event and saves the Yeti Valley secret as completed when passed.
 */
using UnityEngine;

public class CompleteYetiValleySecretMarker : BaseMarker {

	protected override void performMarkerAction() {
		GA.API.Design.NewEvent("CompletedSecret:YetiValley");
		SecretManager.setCompletedYetiValleySecret(true);
	}

}
