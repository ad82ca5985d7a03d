/*
 * Logs a GameAnalytics event and saves the forest secret as completed when passed.
 */
using UnityEngine;

public class CompleteForestSecretMarker : BaseMarker {

	protected override void performMarkerAction() {
		GA.API.Design.NewEvent("CompletedSecret:Forest");
		SecretManager.setCompletedForestSecret(true);
	}

}
