/*
 * Static unlock costs for the three worlds, and the key strings named for each world's donated
 * count.
 */
using UnityEngine;

public class CostConsts : MonoBehaviour {
    public static int FOREST_UNLOCK_COST = 100;
    public static int YETI_VALLEY_UNLOCK_COST = 200;
    public static int TOTEM_TRIALS_UNLOCK_COST = 300;

    public static string FOREST_NUM_DONATED_KEY
            = "ForestDonatedKey";
    public static string YETI_VALLEY_NUM_DONATED_KEY
            = "YetiValleyDonatedKey";
    public static string TOTEM_TRIALS_NUM_DONATED_KEY
            = "TotemTrialsDonatedKey";
}
