/*
 * When tapped, starts a Google Play connection if none is active, then opens the achievements
 * screen.
 */
using UnityEngine;

public class GooglePlayAchievementsButton : BaseButton {

	public override void pushedButton() {
		if(!BFGooglePlayConnectionManager.isConnected) {
			SA_Singleton<GooglePlayConnection>.instance.connect();
		}
		SA_Singleton<GooglePlayManager>.instance.ShowAchievementsUI();
		
	}
}
