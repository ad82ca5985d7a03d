/*
 * Tracks which secret area is being played and which ones the player has finished. currentSecret
 * is a static id that is set before the secret scene loads and read by SecretLevelManager.
 * Completion is stored in PlayerPrefs under the same ids, as 1 for done and 0 otherwise, and
 * SkiMenuManager reads it back to show rewards. A key never written reads as 0, so every secret
 * starts unfinished.
 */
using UnityEngine;

public class SecretManager : MonoBehaviour {

	public static string TOP_OF_THE_MOUNTAIN_SECRET = "topOfTheMountainSecret";
	public static string FOREST_SECRET = "forestSecret";
	public static string YETI_VALLEY_SECRET = "yetiValleySecret";
	public static string TOTEM_TRIALS_SECRET = "totemTrialsSecret";

	/// <summary>
	/// Static, so the value stays set across scene loads. It defaults to the top-of-the-mountain
	/// secret and must not be null, because the in checks call Equals on it.
	/// </summary>
	public static string currentSecret = TOP_OF_THE_MOUNTAIN_SECRET;

	public static bool inTopOfTheMountainSecret() {
		return currentSecret.Equals(TOP_OF_THE_MOUNTAIN_SECRET);
	}

	public static bool hasCompletedTopOfTheMountainSecret() {
		return PlayerPrefs.GetInt(TOP_OF_THE_MOUNTAIN_SECRET) == 1;
	}

	/// <summary>
	/// Passing false writes 0 and clears the flag; the other three setters work the same way.
	/// </summary>
	public static void setCompletedTopOfTheMountainSecret(bool completed) {
		var val = 0;
		if (completed) {
			val = 1;
		}
		PlayerPrefs.SetInt(TOP_OF_THE_MOUNTAIN_SECRET, val);
	}

	public static bool inForestSecret() {
		return currentSecret.Equals(FOREST_SECRET);
	}

	public static bool hasCompletedForestSecret() {
		return PlayerPrefs.GetInt(FOREST_SECRET) == 1;
	}

	public static void setCompletedForestSecret(bool completed) {
		var val = 0;
		if (completed) {
			val = 1;
		}
		PlayerPrefs.SetInt(FOREST_SECRET, val);
	}

	public static bool inYetiValleySecret() {
		return currentSecret.Equals(YETI_VALLEY_SECRET);
	}

	public static bool hasCompletedYetiValleySecret() {
		return PlayerPrefs.GetInt(YETI_VALLEY_SECRET) == 1;
	}

	public static void setCompletedYetiValleySecret(bool completed) {
		var val = 0;
		if (completed) {
			val = 1;
		}
		PlayerPrefs.SetInt(YETI_VALLEY_SECRET, val);
	}

	public static bool inTotemTrialsSecret() {
		return currentSecret.Equals(TOTEM_TRIALS_SECRET);
	}

	public static bool hasCompletedTotemTrialsSecret() {
		return PlayerPrefs.GetInt(TOTEM_TRIALS_SECRET) == 1;
	}

	public static void setCompletedTotemTrialsSecret(bool completed) {
		var val = 0;
		if (completed) {
			val = 1;
		}
		PlayerPrefs.SetInt(TOTEM_TRIALS_SECRET, val);
	}

}
