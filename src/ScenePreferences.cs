/*
 * Holds the section a run starts in as a static string and stores per-section unlock flags in
 * PlayerPrefs, keyed by the section name strings. A flag counts as unlocked only when it equals 1.
 * A key never written reads as 0, so Forest, Yeti Valley and Totem Trials start locked until their
 * unlock method runs.
 */
using UnityEngine;

public class ScenePreferences : MonoBehaviour {

	public static string WELCOME = "Welcome";

	public static string BEGINNING = "Beginning";
	public static string FOREST = "Forest";
	public static string YETI_VALLEY = "Yeti Valley";
	public static string TOTEM_TRIALS = "Totem Trials";

	/// <summary>
	/// Static, so the chosen section stays set across scene loads until it is reassigned; it
	/// defaults to the top of the mountain.
	/// </summary>
	public static string currentSection = BEGINNING;

	/// <summary>
	/// A null section counts as the top of the mountain, while the other started checks call Equals
	/// directly and expect a non-null value.
	/// </summary>
	public static bool startedInTopOfMountain() {
		var isNullSection = currentSection == null;
		var isBeginningSection = !isNullSection && currentSection.Equals(BEGINNING);
		return isNullSection || isBeginningSection;
	}

	public static bool startedInForest() {
		return currentSection.Equals(FOREST);
	}

	public static bool startedInYetiValley() {
		return currentSection.Equals(YETI_VALLEY);
	}

	public static bool startedInTotemTrials() {
		return currentSection.Equals(TOTEM_TRIALS);
	}

	public static bool hasUnlockedForest() {
		return PlayerPrefs.GetInt(FOREST) == 1;
	}

	public static bool hasUnlockedYetiValley() {
		return PlayerPrefs.GetInt(YETI_VALLEY) == 1;
	}

	public static bool hasUnlockedTotemTrials() {
		return PlayerPrefs.GetInt(TOTEM_TRIALS) == 1;
	}
	
	public static void unlockForest() {
		PlayerPrefs.SetInt(FOREST, 1);
	}

	public static void unlockYetiValley() {
		PlayerPrefs.SetInt(YETI_VALLEY, 1);
	}

	public static void unlockTotemTrials() {
		PlayerPrefs.SetInt(TOTEM_TRIALS, 1);
	}

	public static void lockForest() {
		PlayerPrefs.SetInt(FOREST, 0);
	}

	public static void lockYetiValley() {
		PlayerPrefs.SetInt(YETI_VALLEY, 0);
	}

	public static void lockTotemTrials() {
		PlayerPrefs.SetInt(TOTEM_TRIALS, 0);
	}

}
