/*
 * Static helpers that store the record distance and a tutorial-finished flag in PlayerPrefs under
 * fixed keys.
 */
using UnityEngine;

public class PlayerState : MonoBehaviour
{
    private const string FINISHED_TUTORIAL_KEY = "finishedTutorialKey";
    private const string RECORD_DISTANCE_KEY = "recordDistanceKey";

    /// <summary>
    /// Resets only the record distance; the tutorial flag keeps its value.
    /// </summary>
    public static void clearAllState()
    {
        resetRecordDistance();
    }

    public static int recordDistance()
    {
        return PlayerPrefs.GetInt(RECORD_DISTANCE_KEY);
    }

    public static void resetRecordDistance()
    {
        PlayerPrefs.SetInt(RECORD_DISTANCE_KEY, 0);
    }

    public static void setRecordDistance(int record)
    {
        PlayerPrefs.SetInt(RECORD_DISTANCE_KEY, record);
    }

    public static void resetFinishTutorial()
    {
        PlayerPrefs.SetInt(FINISHED_TUTORIAL_KEY, 0);
    }

    public static void finishTutorial()
    {
        PlayerPrefs.SetInt(FINISHED_TUTORIAL_KEY, 1);
    }

    public static bool hasFinishedTutorial()
    {
        // A missing key reads as 0, so the tutorial counts as unfinished until finishTutorial
        // stores 1.
        return (PlayerPrefs.GetInt(FINISHED_TUTORIAL_KEY) == 1);
    }
}
