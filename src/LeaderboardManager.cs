/*
 * Static helpers that submit scores to Google Play leaderboards. Each call is silently dropped
 * when the connection manager reports no connection.
 */
using UnityEngine;

public class LeaderboardManager : MonoBehaviour {
	private const string DEBUG = "debugLeaderboard";
	
	private const string LONGEST_PARTIAL_RUN = "longestPartialRun";
	
	private const string IRONMAN_TIME = "ironmanTime";
	private const string IRONMAN_PINECONES = "ironmanPinecones";
	
	public static void authenticate() {
		BFGooglePlayConnectionManager.connect();
	}
	
	public static void postPartialRunDistance(int runDistance) {
		if(BFGooglePlayConnectionManager.isConnected) {
			SA_Singleton<GooglePlayManager>.instance.SubmitScore("leaderboard_longest_partial_run",runDistance);
		}
	}
	
	public static void postIronmanTime(float seconds) {
		if(BFGooglePlayConnectionManager.isConnected) {
			// Seconds are converted to whole milliseconds by truncation, so 12.3456 seconds
			// submits 12345.
			long score = (long)(seconds*1000);
			SA_Singleton<GooglePlayManager>.instance.SubmitScore("leaderboard_ironman_time",score);
		}
	}

	public static void postIronmanPinecones(int pinecones) {
		if(BFGooglePlayConnectionManager.isConnected) {
			SA_Singleton<GooglePlayManager>.instance.SubmitScore("leaderboard_ironman_pine_cones",pinecones);
		}
	}
}
