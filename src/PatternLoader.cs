/*
 * Loads every gate-section prefab from Unity's Resources folders into static fields, grouped by
 * area (top of mountain, forest, yeti valley, totem trials) and by kind: intros, unlock shops,
 * shops, numbered pattern pools, hard pools, split pieces and secret pieces. setUp must run before
 * any field is read, because each field stays null until it does. Every load goes through
 * loadAndVerify, which logs a missing asset but still returns null. A wrong path therefore shows
 * up later as a null field or a null array slot, not as an exception during setup.
 */
using UnityEngine;

/// <summary>
/// Although it derives from MonoBehaviour, every member is static, so the loaded prefabs are shared
/// by all callers. No Unity message here calls setUp, so some other code must call it directly.
/// </summary>
public class PatternLoader : MonoBehaviour {
	/// <summary>
	/// Like every field below, this one is assigned only by setUp and is null before that call.
	/// </summary>
	public static Object _topOfMountainIntroPattern;
	
	/// <summary>
	/// setUp gives each pool a fixed length: five entries, except _simplePatterns2, which gets six.
	/// A failed load leaves a null slot and does not shorten the array, so code that picks an index
	/// from 0 to Length - 1 may still get null.
	/// </summary>
	public static Object[] _simplePatterns1;
	public static Object[] _simplePatterns2;
	public static Object[] _simplePatterns3;
	public static Object[] _simpleHardPatterns;
	
	/// <summary>
	/// The split piece and the two rejoin pieces are single prefabs, not pools, so each area's
	/// split always uses the same three assets.
	/// </summary>
	public static Object _simpleSplitPattern;
	public static Object _simpleSplitRejoinRightPattern;
	public static Object _simpleSplitRejoinLeftPattern;
	
	public static Object _simpleShopPattern;
	
	public static Object _forestIntroPattern;
	public static Object _forestUnlockShopPattern;
	public static Object _forestShopPattern;
	
	public static Object[] _forestPatterns1;
	public static Object[] _forestPatterns2;
	public static Object[] _forestPatterns3;
	public static Object[] _forestHardPatterns;
	
	public static Object _forestSecretPattern;
	
	public static Object _yetiValleyIntroPattern;
	public static Object _yetiValleyUnlockShopPattern;
	public static Object _yetiValleySecretPatternStart;
	public static Object _yetiValleySecretPatternEnd;
	
	public static Object[] _yetiValleyPatterns1;
	public static Object[] _yetiValleyPatterns2;
	public static Object[] _yetiValleyPatterns3;
	public static Object[] _yetiValleyHardPatterns;
	
	public static Object _totemTrialsIntroPattern;
	public static Object _totemTrialsUnlockShopPattern;
	
	public static Object[] _totemTrialsPatterns1;
	public static Object[] _totemTrialsPatterns2;
	public static Object[] _totemTrialsPatterns3;
	
	public static Object _totemTrialsEndPattern;
	public static Object _totemTrialsSecretPattern;
	
	/// <summary>
	/// This prefab is loaded from the TotemTrials folder like the totem pieces, but its field is
	/// shared and not tied to any area.
	/// </summary>
	public static Object _emptyPattern;
	
	/// <summary>
	/// Loads run one after another and synchronously on the calling thread, so a call blocks until
	/// all of them finish. Calling it again replaces every field and builds new arrays, so
	/// references to the old arrays stay unchanged.
	/// </summary>
	public static void setUp() {
		_topOfMountainIntroPattern = loadAndVerify("GateSectionPrefabs/Intros/TopOfMountainIntroPattern");
		_forestIntroPattern = loadAndVerify("GateSectionPrefabs/Intros/ForestIntroPattern");
		_yetiValleyIntroPattern = loadAndVerify("GateSectionPrefabs/Intros/YetiValleyIntroPattern");
		_totemTrialsIntroPattern = loadAndVerify("GateSectionPrefabs/Intros/TotemTrialsIntroPattern");
		
		_forestUnlockShopPattern = loadAndVerify("GateSectionPrefabs/UnlockShops/ForestUnlockShop");
		_yetiValleyUnlockShopPattern = loadAndVerify("GateSectionPrefabs/UnlockShops/YetiValleyUnlockShop");
		_totemTrialsUnlockShopPattern = loadAndVerify("GateSectionPrefabs/UnlockShops/TotemTrialsUnlockShop");
		
		_simpleShopPattern = loadAndVerify("GateSectionPrefabs/Shops/TopOfTheMountainShop");
		_forestShopPattern = loadAndVerify("GateSectionPrefabs/Shops/ForestShop");
		
		_totemTrialsEndPattern = loadAndVerify("GateSectionPrefabs/TotemTrials/EndOfTotemTrials");

		_emptyPattern = loadAndVerify("GateSectionPrefabs/TotemTrials/EmptyPattern");

		// The element order follows the numbered paths. For example, _simplePatterns1[0] is
		// Simple1.1 and _simplePatterns1[4] is Simple1.5.
		_simplePatterns1 = new Object[] { loadAndVerify("GateSectionPrefabs/Simple/Simple1.1"), loadAndVerify("GateSectionPrefabs/Simple/Simple1.2"), loadAndVerify("GateSectionPrefabs/Simple/Simple1.3"), 
											loadAndVerify("GateSectionPrefabs/Simple/Simple1.4"), loadAndVerify("GateSectionPrefabs/Simple/Simple1.5") };
		_simplePatterns2 = new Object[] { loadAndVerify("GateSectionPrefabs/Simple/Simple2.1"), loadAndVerify("GateSectionPrefabs/Simple/Simple2.2"), loadAndVerify("GateSectionPrefabs/Simple/Simple2.3"), 
											loadAndVerify("GateSectionPrefabs/Simple/Simple2.4"), loadAndVerify("GateSectionPrefabs/Simple/Simple2.5"), loadAndVerify("GateSectionPrefabs/Simple/Simple2.6") };
		_simplePatterns3 = new Object[] { loadAndVerify("GateSectionPrefabs/Simple/Simple3.1"), loadAndVerify("GateSectionPrefabs/Simple/Simple3.2"), loadAndVerify("GateSectionPrefabs/Simple/Simple3.3"), 
											loadAndVerify("GateSectionPrefabs/Simple/Simple3.4"), loadAndVerify("GateSectionPrefabs/Simple/Simple3.5") };
		_simpleHardPatterns = new Object[] { loadAndVerify("GateSectionPrefabs/Simple/SimpleHard3.1"), loadAndVerify("GateSectionPrefabs/Simple/SimpleHard3.2"), loadAndVerify("GateSectionPrefabs/Simple/SimpleHard3.3"), 
											loadAndVerify("GateSectionPrefabs/Simple/SimpleHard3.4"), loadAndVerify("GateSectionPrefabs/Simple/SimpleHard3.5") };
		
		_simpleSplitPattern = loadAndVerify("GateSectionPrefabs/Simple/SimpleSplitPattern");
		_simpleSplitRejoinRightPattern = loadAndVerify("GateSectionPrefabs/Simple/SimpleSplitRejoinRightPattern");
		_simpleSplitRejoinLeftPattern = loadAndVerify("GateSectionPrefabs/Simple/SimpleSplitRejoinLeftPattern");

		
		_forestSecretPattern = loadAndVerify("GateSectionPrefabs/Forest/ForestSecretPattern");
		_forestPatterns1 = new Object[] { loadAndVerify("GateSectionPrefabs/Forest/Forest1.1"), loadAndVerify("GateSectionPrefabs/Forest/Forest1.2"), loadAndVerify("GateSectionPrefabs/Forest/Forest1.3"), 
											loadAndVerify("GateSectionPrefabs/Forest/Forest1.4"), loadAndVerify("GateSectionPrefabs/Forest/Forest1.5") };
		_forestPatterns2 = new Object[] { loadAndVerify("GateSectionPrefabs/Forest/Forest2.1"), loadAndVerify("GateSectionPrefabs/Forest/Forest2.2"), loadAndVerify("GateSectionPrefabs/Forest/Forest2.3"), 
											loadAndVerify("GateSectionPrefabs/Forest/Forest2.4"), loadAndVerify("GateSectionPrefabs/Forest/Forest2.5") };
		_forestPatterns3 = new Object[] { loadAndVerify("GateSectionPrefabs/Forest/Forest3.1"), loadAndVerify("GateSectionPrefabs/Forest/Forest3.2"), loadAndVerify("GateSectionPrefabs/Forest/Forest3.3"), 
											loadAndVerify("GateSectionPrefabs/Forest/Forest3.4"), loadAndVerify("GateSectionPrefabs/Forest/Forest3.5") };
		_forestHardPatterns = new Object[] { loadAndVerify("GateSectionPrefabs/Forest/ForestHard3.1"), loadAndVerify("GateSectionPrefabs/Forest/ForestHard3.2"), loadAndVerify("GateSectionPrefabs/Forest/ForestHard3.3"),
											loadAndVerify("GateSectionPrefabs/Forest/ForestHard3.4"), loadAndVerify("GateSectionPrefabs/Forest/ForestHard3.5") };
		
		
		// The secret start and end pieces are loaded as two separate prefabs, unlike the single
		// secret piece in the forest and totem trials.
		_yetiValleySecretPatternStart = loadAndVerify("GateSectionPrefabs/YetiValley/YetiValleySecretStart");
		_yetiValleySecretPatternEnd = loadAndVerify("GateSectionPrefabs/YetiValley/YetiValleySecretEnd");

		_yetiValleyPatterns1 = new Object[] { loadAndVerify("GateSectionPrefabs/YetiValley/YetiValley1.1"), loadAndVerify("GateSectionPrefabs/YetiValley/YetiValley1.2"), loadAndVerify("GateSectionPrefabs/YetiValley/YetiValley1.3"), 
											loadAndVerify("GateSectionPrefabs/YetiValley/YetiValley1.4"), loadAndVerify("GateSectionPrefabs/YetiValley/YetiValley1.5") };
		_yetiValleyPatterns2 = new Object[] { loadAndVerify("GateSectionPrefabs/YetiValley/YetiValley2.1"), loadAndVerify("GateSectionPrefabs/YetiValley/YetiValley2.2"), loadAndVerify("GateSectionPrefabs/YetiValley/YetiValley2.3"), 
											loadAndVerify("GateSectionPrefabs/YetiValley/YetiValley2.4"), loadAndVerify("GateSectionPrefabs/YetiValley/YetiValley2.5") };
		_yetiValleyPatterns3 = new Object[] { loadAndVerify("GateSectionPrefabs/YetiValley/YetiValley3.1"), loadAndVerify("GateSectionPrefabs/YetiValley/YetiValley3.2"), loadAndVerify("GateSectionPrefabs/YetiValley/YetiValley3.3"), 
											loadAndVerify("GateSectionPrefabs/YetiValley/YetiValley3.4"), loadAndVerify("GateSectionPrefabs/YetiValley/YetiValley3.5") };
		_yetiValleyHardPatterns = new Object[] { loadAndVerify("GateSectionPrefabs/YetiValley/YetiValleyHard3.1"), loadAndVerify("GateSectionPrefabs/YetiValley/YetiValleyHard3.2"), loadAndVerify("GateSectionPrefabs/YetiValley/YetiValleyHard3.3"),
											loadAndVerify("GateSectionPrefabs/YetiValley/YetiValleyHard3.4"), loadAndVerify("GateSectionPrefabs/YetiValley/YetiValleyHard3.5") };
	
		_totemTrialsSecretPattern = loadAndVerify("GateSectionPrefabs/TotemTrials/TotemTrialsSecretPattern");

		_totemTrialsPatterns1 = new Object[] { loadAndVerify("GateSectionPrefabs/TotemTrials/TotemTrials1.1"), loadAndVerify("GateSectionPrefabs/TotemTrials/TotemTrials1.2"), loadAndVerify("GateSectionPrefabs/TotemTrials/TotemTrials1.3"), 
											loadAndVerify("GateSectionPrefabs/TotemTrials/TotemTrials1.4"), loadAndVerify("GateSectionPrefabs/TotemTrials/TotemTrials1.5") };
		_totemTrialsPatterns2 = new Object[] { loadAndVerify("GateSectionPrefabs/TotemTrials/TotemTrials2.1"), loadAndVerify("GateSectionPrefabs/TotemTrials/TotemTrials2.2"), loadAndVerify("GateSectionPrefabs/TotemTrials/TotemTrials2.3"), 
											loadAndVerify("GateSectionPrefabs/TotemTrials/TotemTrials2.4"), loadAndVerify("GateSectionPrefabs/TotemTrials/TotemTrials2.5") };
		_totemTrialsPatterns3 = new Object[] { loadAndVerify("GateSectionPrefabs/TotemTrials/TotemTrials3.1"), loadAndVerify("GateSectionPrefabs/TotemTrials/TotemTrials3.2"), loadAndVerify("GateSectionPrefabs/TotemTrials/TotemTrials3.3"), 
											loadAndVerify("GateSectionPrefabs/TotemTrials/TotemTrials3.4"), loadAndVerify("GateSectionPrefabs/TotemTrials/TotemTrials3.5") };
		
}
	
	/// <summary>
	/// Every field in setUp goes through this helper, so it is the one place where a failed load is
	/// reported.
	/// </summary>
	private static Object loadAndVerify(string path) {
		// The path is relative to a Resources folder and has no file extension. Resources.Load
		// returns null when no asset matches it.
		Object ret = Resources.Load(path);
		// Because Object here resolves to UnityEngine.Object, this check uses Unity's overloaded
		// equality operator and not a plain reference comparison.
		if (ret == null)
		Debug.Log("*ERROR loading object at " + path);
		
		// The result is returned even when it is null, so the caller learns of a failure only
		// through the log line.
		return ret;
	}
	

	
}
