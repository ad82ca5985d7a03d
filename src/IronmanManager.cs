/*
 * Tracks an ironman run in a static flag that survives scene loads.
 */
using UnityEngine;

public class IronmanManager : MonoBehaviour {
	private static bool _onIronmanRun = false;

	public static void beginIronmanRun() {
		_onIronmanRun = true;
	}

	public static void stopIronmanRun() {
		_onIronmanRun = false;
	}

	/// <summary>
	/// Builds an event tag from "CompleteMountain:" and one of three suffixes. Only an active
	/// ironman run posts time and pinecones and grants achievements. The hardcore variant requires
	/// that no items were used. The flag is cleared first, so a repeated call counts as Regular.
	/// The tag is passed to NewEvent in every branch.
	/// </summary>
	public static void completeIronmanRun() {
		string tag = "CompleteMountain:";
		if(_onIronmanRun) {
			_onIronmanRun = false;
			TimeManager manager = GameObject.Find("Manager").GetComponent<TimeManager>();
			manager.stopTime();

			float secondsElapsed = manager.secondsElapsed();
			LeaderboardManager.postIronmanTime(secondsElapsed);

			PineconeCounter counter = GameObject.Find("PineconeCounter").GetComponent<PineconeCounter>();
			LeaderboardManager.postIronmanPinecones(counter.currentCount());

			AchievementManager.completeIronman();

			// Check if no items are used
			if(GameObject.Find("PlayerItems").GetComponent<PlayerItems>()._numItemsUsed == 0) {
				AchievementManager.completeHardcoreIronman();
				tag += "IronmanHardcore";
			}
			else {
				tag += "Ironman";
			}
		}
		else {
			tag += "Regular";
		}
		
		GA.API.Design.NewEvent(tag);
	}
}
