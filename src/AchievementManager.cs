/*
 * Unlocks Google Play achievements by id through static calls. Each call is guarded by the
 * connection flag kept in BFGooglePlayConnectionManager, so nothing is sent while signed out. The
 * six methods differ only in the id string they pass.
 */
using UnityEngine;
using UnityEngine.SocialPlatforms;

public class AchievementManager : MonoBehaviour
{
	private IAchievement[] _achievements;

	private void Start()
	{
	
	}
	
	public static void completeReachForest()
	{
		// When disconnected the unlock is skipped rather than queued, so an achievement earned
		// while offline is not sent again by this method.
		if (BFGooglePlayConnectionManager.isConnected)
		{
			GooglePlayManager.instance.UnlockAchievementById("ACHIEVEMENT_ID_REACH_FOREST");
		}
	}
	
	public static void completeReachYetiValley()
	{
		if (BFGooglePlayConnectionManager.isConnected)
		{
			GooglePlayManager.instance.UnlockAchievementById("ACHIEVEMENT_ID_REACH_YETI_VALLEY");
		}
	}
	
	public static void completeReachTotemTrials()
	{
		if (BFGooglePlayConnectionManager.isConnected)
		{
			GooglePlayManager.instance.UnlockAchievementById("ACHIEVEMENT_ID_REACH_TOTEM_TRIALS");
		}
	}
	
	public static void completeMountain()
	{
		if (BFGooglePlayConnectionManager.isConnected)
		{
			GooglePlayManager.instance.UnlockAchievementById("ACHIEVEMENT_ID_COMPLETE_MOUNTAIN");
		}
	}
	
	public static void completeIronman()
	{
		if (BFGooglePlayConnectionManager.isConnected)
		{
			GooglePlayManager.instance.UnlockAchievementById("ACHIEVEMENT_ID_COMPLETE_IRONMAN");
		}
	}
	
	public static void completeHardcoreIronman()
	{
		if (BFGooglePlayConnectionManager.isConnected)
		{
			GooglePlayManager.instance.UnlockAchievementById("ACHIEVEMENT_ID_COMPLETE_HARDCORE_IRONMAN");
		}
	}
}
