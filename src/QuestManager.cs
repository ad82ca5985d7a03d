/*
 * Keeps an ordered list of unfinished quests in which the first three are the active ones. setUp
 * builds the list in a fixed order and skips quests that are already complete. The public complete
 * methods are called directly by TimeManager or by name through QuestMarker, and they mark a quest
 * done only while it is active. replaceCompletedQuests then moves waiting quests into the freed
 * slots. Quest ids are also the PlayerPrefs keys that clearAllCompletedQuestState sets to 0, and
 * _questCompletedThisRun is a per-run flag cleared by setUp and restart.
 */
using UnityEngine;
using System.Collections;
using System;

public class QuestManager : MonoBehaviour {
	
	private static int NUM_CURR_QUESTS = 3;

	private static string ATTEMPT_SHRED_LORD_MOUNTAIN = "attemptShredLordMountain";
	private static string ATTEMPT_SHRED_LORD_MOUNTAIN_TEXT = "Attempt Shred Lord Mountain";

	private static string SURVIVE_FOR_30_SECONDS = "surviveFor30Seconds";
	private static string SURVIVE_FOR_30_SECONDS_TEXT = "Survive for 30 seconds";

	private static string MAKE_IT_TO_THE_FOREST = "makeItToTheForest";
	private static string MAKE_IT_TO_THE_FOREST_TEXT = "Make it to The Forest";

	private static string SURVIVE_FOR_90_SECONDS = "surviveFor90Seconds";
	private static string SURVIVE_FOR_90_SECONDS_TEXT = "Survive for 90 seconds";

	private static string MAKE_IT_TO_YETI_VALLEY = "makeItToYetiValley";
	private static string MAKE_IT_TO_YETI_VALLEY_TEXT = "Make it to Yeti Valley";

	private static string MAKE_IT_TO_THE_TOTEM_TRIALS = "makeItToTheTotemTrials";
	private static string MAKE_IT_TO_THE_TOTEM_TRIALS_TEXT = "Make it to the Totem Trials";

	private static ArrayList _quests;

	private static bool _questCompletedThisRun;

	/// <summary>
	/// The call order here fixes the quest order, so the first three incomplete quests become
	/// active. This must run before any other method, since they all read _quests.
	/// </summary>
	public static void setUp() {
		_questCompletedThisRun = false;
		_quests = new ArrayList();
		setUpAttemptShredLordMountain();
		setUpSurviveFor30Seconds();
		setUpMakeItToTheForest();
		setUpSurviveFor90Seconds();
		setUpMakeItToYetiValley();
		setUpMakeItToTheTotemTrials();
	}

	public static void clearAllCompletedQuestState() {
		PlayerPrefs.SetInt(ATTEMPT_SHRED_LORD_MOUNTAIN, 0);
		PlayerPrefs.SetInt(SURVIVE_FOR_30_SECONDS, 0);
		PlayerPrefs.SetInt(MAKE_IT_TO_THE_FOREST, 0);
		PlayerPrefs.SetInt(SURVIVE_FOR_90_SECONDS, 0);
		PlayerPrefs.SetInt(MAKE_IT_TO_YETI_VALLEY, 0);
		PlayerPrefs.SetInt(MAKE_IT_TO_THE_TOTEM_TRIALS, 0);
	}

	public static void restart() {
		_questCompletedThisRun = false;
	}

	public static bool questCompletedThisRun() {
		return _questCompletedThisRun;
	}

	/// <summary>
	/// Trace: with [A,B,C,D,E] and A complete, the count is 1 and 3+1 &lt;= 5. Slot 0 is then
	/// filled: A is removed, D is inserted at 0 to give [D,B,C,D,E], and the old D at index 3 is
	/// dropped, leaving [D,B,C,E].
	/// </summary>
	public static void replaceCompletedQuests() {
		var numCompletedInCurrentQuests = 0;
		for (var i = 0; i < _quests.Count; i++) {
			var q = _quests[i] as Quest;
			if (q.isComplete()) {
				numCompletedInCurrentQuests += 1;
			}
		}
		// True when enough waiting quests exist to fill every completed active slot; otherwise
		// completed quests are simply removed and the list shrinks.
		var hasQuestsToReplaceWith = NUM_CURR_QUESTS + numCompletedInCurrentQuests <= _quests.Count;
		if (hasQuestsToReplaceWith) {
			var finalIndex = Mathf.Min(NUM_CURR_QUESTS, _quests.Count);
			for (int i = 0; i < finalIndex; i++) {
				var q = _quests[i] as Quest;
				if (q.isComplete()) {
					// The next waiting quest is always at index NUM_CURR_QUESTS, because each
					// earlier replacement removed the copy that sat there.
					var replaceWithQuest = _quests[NUM_CURR_QUESTS] as Quest;
					_quests.RemoveAt(i);
					_quests.Insert(i, replaceWithQuest);
					_quests.RemoveAt(NUM_CURR_QUESTS);
				}
			}
		} else {
			// The list is copied so entries can be removed while the original is iterated;
			// [A,B,C,D] with A and B complete gives 3+2 > 4 and ends as [C,D].
			ArrayList newQuestsArray = new ArrayList(_quests);
			foreach (Quest q in _quests) {
				if (q.isComplete()) {
					newQuestsArray.Remove(q);
				}
			}
			_quests = newQuestsArray;
		}
	}

	public static ArrayList currentQuests() {
		var res = new ArrayList();
		var numItems = Mathf.Min(NUM_CURR_QUESTS, _quests.Count);
		for (int i = 0; i < numItems; i++) {
			res.Add(_quests[i]);
		}
		return res;
	}

	private static bool idIsCurrentQuest(string id) {
		var didFind = false;
		var finalIndex = Mathf.Min(NUM_CURR_QUESTS, _quests.Count);
		for (int i = 0; i < finalIndex; i++) {
			var q = _quests[i] as Quest;
			if (q._id.Equals(id)) {
				didFind = true;
			}
		}
		return didFind;
	}

	/// <summary>
	/// Quests already complete at setup are never added, so they neither take an active slot nor
	/// wait for one.
	/// </summary>
	private static void initQuest(string id, string text) {
		var quest = new Quest();
		quest._id = id;
		quest._text = text;
		if (!quest.isComplete()) {
			_quests.Add(quest);
		}
	}

	/// <summary>
	/// Ids that are not in an active slot are ignored, so passing a marker for a waiting quest
	/// completes nothing and leaves the run flag unchanged.
	/// </summary>
	private static void completeQuestWithId(string id) {
		var isCurrent = idIsCurrentQuest(id);
		if (isCurrent) {
			_questCompletedThisRun = true;
			var q = questForId(id);
			q.complete();
		}
	}

	private static Quest questForId(string id) {
		Quest resQuest = null;
		foreach (Quest q in _quests) {
			if (q._id.Equals(id)) {
				resQuest = q;
			}
		}
		return resQuest;
	}

	private static void setUpAttemptShredLordMountain() {
		initQuest(ATTEMPT_SHRED_LORD_MOUNTAIN, ATTEMPT_SHRED_LORD_MOUNTAIN_TEXT);
	}

	/// <summary>
	/// Public so that QuestMarker can find it by name through reflection; the same holds for the
	/// other complete methods.
	/// </summary>
	public static void completeAttemptShredLordMountain() {
		completeQuestWithId(ATTEMPT_SHRED_LORD_MOUNTAIN);
	}

	private static void setUpSurviveFor30Seconds() {
		initQuest(SURVIVE_FOR_30_SECONDS, SURVIVE_FOR_30_SECONDS_TEXT);
	}

	public static void completeSurviveFor30Seconds() {
		completeQuestWithId(SURVIVE_FOR_30_SECONDS);
	}

	private static void setUpMakeItToTheForest() {
		initQuest(MAKE_IT_TO_THE_FOREST, MAKE_IT_TO_THE_FOREST_TEXT);
	}

	public static void completeMakeItToTheForest() {
		completeQuestWithId(MAKE_IT_TO_THE_FOREST);
	}

	private static void setUpSurviveFor90Seconds() {
		initQuest(SURVIVE_FOR_90_SECONDS, SURVIVE_FOR_90_SECONDS_TEXT);
	}

	public static void completeSurviveFor90Seconds() {
		completeQuestWithId(SURVIVE_FOR_90_SECONDS);
	}

	private static void setUpMakeItToYetiValley() {
		initQuest(MAKE_IT_TO_YETI_VALLEY, MAKE_IT_TO_YETI_VALLEY_TEXT);
	}

	public static void completeMakeItToYetiValley() {
		completeQuestWithId(MAKE_IT_TO_YETI_VALLEY);
	}

	private static void setUpMakeItToTheTotemTrials() {
		initQuest(MAKE_IT_TO_THE_TOTEM_TRIALS, MAKE_IT_TO_THE_TOTEM_TRIALS_TEXT);
	}

	public static void completeMakeItToTheTotemTrials() {
		completeQuestWithId(MAKE_IT_TO_THE_TOTEM_TRIALS);
	}
}
