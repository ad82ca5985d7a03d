/*
 * Builds an endless downhill course from fixed-height pattern prefabs stacked downward, keeping a
 * short queue ahead of the player and destroying each pattern the player has passed. A counter of
 * retired main-column, non-split patterns acts as the global index that picks the section
 * (beginning, forest, yeti valley, totem trials) and its tier. Random indices rolled for each run
 * place one-off split, shop, secret, intro and unlock patterns. Choosing a side path at a split
 * swaps the upcoming queue for a fixed-length easy or hard run in another column that ends in a
 * rejoin pattern, and returnToDefaultPath refills the main column. setUp must run before
 * loadInitialPatterns, and Update does work only while _active is set.
 */
using UnityEngine;
using System.Collections;

public class PatternManager : MonoBehaviour
{
    /// <summary>
    /// How many patterns are queued ahead on the main column; respawnPatterns also uses it to
    /// offset the new spawn point.
    /// </summary>
    public static int NUM_SPAWNED_PATTERNS = 2;

    [HideInInspector]
    public bool _active;

    /// <summary>
    /// Column X where new patterns are instantiated; the path methods switch it between the
    /// default, easy and hard columns.
    /// </summary>
    private float _patternX = 160f;
    /// <summary>
    /// Extra distance the player must travel below a pattern's bottom edge before that pattern is
    /// destroyed.
    /// </summary>
    private static float PATTERN_DESTROY_BUFFER = 200f;
    /// <summary>
    /// Vertical size of every pattern; a pattern's transform Y is its top edge and its bottom edge
    /// is 800 below it.
    /// </summary>
    public static float PATTERN_HEIGHT = 800f;

    private Player _player;
    /// <summary>
    /// Top Y used for the first pattern when the queue is empty.
    /// </summary>
    public float _spawnY;
    private SlalomCam _slalomCam;
    private Helicopter _helicopter;
    private static int DEFAULT_NUM_PATTERNS = 10;

    /// <summary>
    /// With DEFAULT_NUM_PATTERNS at 10 these bounds are 5, 10 and 15, so global indices 0-4 use
    /// tier 1, 5-9 tier 2 and 10-14 tier 3 of the beginning section.
    /// </summary>
    public static int SIMPLE_PATTERNS_1_INDEX = DEFAULT_NUM_PATTERNS/2;
    public static int SIMPLE_PATTERNS_2_INDEX = SIMPLE_PATTERNS_1_INDEX + DEFAULT_NUM_PATTERNS/2;
    public static int SIMPLE_PATTERNS_3_INDEX = SIMPLE_PATTERNS_2_INDEX + DEFAULT_NUM_PATTERNS/2;

    public static int NUM_SIMPLE_PATTERNS_TOTAL = SIMPLE_PATTERNS_3_INDEX;
    /// <summary>
    /// Side-path lengths counted in patterns, including the closing rejoin pattern: the hard run
    /// has 3 and the easy run 5 in the beginning section.
    /// </summary>
    public static int NUM_SIMPLE_PATTERNS_HARD = 3;
    public static int NUM_SIMPLE_PATTERNS_EASY = NUM_SIMPLE_PATTERNS_HARD + 2;

    /// <summary>
    /// Each later section starts where the previous one ended and then adds a ten-index first tier,
    /// so the forest bounds are 25, 35 and 45, yeti valley 55, 65 and 75, and totem trials 85, 95
    /// and 105; the forest's first tier covers indices 15-24.
    /// </summary>
    public static int FOREST_PATTERNS_1_INDEX = NUM_SIMPLE_PATTERNS_TOTAL + DEFAULT_NUM_PATTERNS;
    public static int FOREST_PATTERNS_2_INDEX = FOREST_PATTERNS_1_INDEX + DEFAULT_NUM_PATTERNS;
    public static int FOREST_PATTERNS_3_INDEX = FOREST_PATTERNS_2_INDEX + DEFAULT_NUM_PATTERNS;

    public static int NUM_FOREST_PATTERNS_TOTAL = FOREST_PATTERNS_3_INDEX;
    /// <summary>
    /// Forest side paths are 5 patterns on the hard run and 8 on the easy run.
    /// </summary>
    public static int NUM_FOREST_PATTERNS_HARD = 5;
    public static int NUM_FOREST_PATTERNS_EASY = NUM_FOREST_PATTERNS_HARD + 3;

    public static int YETI_VALLEY_PATTERNS_1_INDEX = NUM_FOREST_PATTERNS_TOTAL + DEFAULT_NUM_PATTERNS;
    public static int YETI_VALLEY_PATTERNS_2_INDEX = YETI_VALLEY_PATTERNS_1_INDEX + DEFAULT_NUM_PATTERNS;
    public static int YETI_VALLEY_PATTERNS_3_INDEX = YETI_VALLEY_PATTERNS_2_INDEX + DEFAULT_NUM_PATTERNS;

    public static int NUM_YETI_VALLEY_PATTERNS_TOTAL = YETI_VALLEY_PATTERNS_3_INDEX;
    /// <summary>
    /// Yeti valley side paths are 5 patterns on the hard run and 8 on the easy run.
    /// </summary>
    public static int NUM_YETI_VALLEY_PATTERNS_HARD = 5;
    public static int NUM_YETI_VALLEY_PATTERNS_EASY = NUM_YETI_VALLEY_PATTERNS_HARD + 3;

    public static int TOTEM_TRIALS_PATTERNS_1_INDEX = NUM_YETI_VALLEY_PATTERNS_TOTAL + DEFAULT_NUM_PATTERNS;
    public static int TOTEM_TRIALS_PATTERNS_2_INDEX = TOTEM_TRIALS_PATTERNS_1_INDEX + DEFAULT_NUM_PATTERNS;
    public static int TOTEM_TRIALS_PATTERNS_3_INDEX = TOTEM_TRIALS_PATTERNS_2_INDEX + DEFAULT_NUM_PATTERNS;

    public static int NUM_TOTEM_TRIALS_PATTERNS_TOTAL = TOTEM_TRIALS_PATTERNS_3_INDEX;

    /// <summary>
    /// Queued pattern instances, with the head nearest the top; each one sits PATTERN_HEIGHT below
    /// the one before it.
    /// </summary>
    private ArrayList _levelPatterns;

    /// <summary>
    /// Global course position: the starting section's first index plus the count of retired
    /// main-column, non-split patterns.
    /// </summary>
    private int _numNonSplitPatternsPassed;

    /// <summary>
    /// Column X values; easy and hard stay 0 until the first side path of that kind is chosen.
    /// </summary>
    private float _defaultPatternX;
    private float _easyPatternX;
    private float _hardPatternX;

    /// <summary>
    /// Special slots are rolled each time loadInitialPatterns runs and are compared against global
    /// indices when spawning.
    /// </summary>
    private int _simpleSplitPatternIndex;
    private bool _shownSimpleSplitPattern;
    private int _simpleShopIndex;
    private int _helicopterPatternIndex;

    private bool _showedForestIntro;
    /// <summary>
    /// Set by a section's intro so that the very next request in that section can place the unlock
    /// shop.
    /// </summary>
    private bool _previousPatternWasForestIntro;
    private bool _unlockedForest;
    private int _forestSecretPatternIndex;
    private int _forestShopIndex;
    private int _forestSplitPatternIndex;
    private bool _shownForestSplitPattern;

    private bool _showedYetiValleyIntro;
    private bool _previousPatternWasYetiValleyIntro;
    private bool _unlockedYetiValley;
    private int _yetiValleySecretPatternIndexOne;
    private int _yetiValleySecretPatternIndexTwo;
    private int _yetiValleyShopIndex;
    private int _yetiValleySplitPatternIndex;
    private bool _shownYetiValleySplitPattern;

    private bool _showedTotemTrialsIntro;
    private bool _previousPatternWasTotemTrialsIntro;
    private bool _unlockedTotemTrials;
    private int _totemTrialsSecretPatternIndex;
    private int _totemTrialsShopIndex;

    private tk2dTextMesh _debugTextMesh;

    /// <summary>
    /// Finds scene objects by name, loads the prefab arrays and records the starting 160 column as
    /// the main column; it must run before loadInitialPatterns.
    /// </summary>
    public void setUp()
    {
        _player = GameObject.Find("Player").GetComponent<Player>();
        _helicopter = GameObject.Find("Helicopter").GetComponent<Helicopter>();

        _spawnY = 0f;

        _slalomCam = GameObject.Find("tk2dCamera").GetComponent<SlalomCam>();

        _debugTextMesh = GameObject.Find("DebugTextMesh").GetComponent<tk2dTextMesh>();
        _debugTextMesh.text = string.Empty;

        PatternLoader.setUp();

        _defaultPatternX = _patternX;
    }

    public void loadInitialPatterns()
    {
        _showedForestIntro = false;
        _showedYetiValleyIntro = false;
        _showedTotemTrialsIntro = false;

        _shownSimpleSplitPattern = false;
        _shownForestSplitPattern = false;
        _shownYetiValleySplitPattern = false;

        // Unity's integer Random.Range excludes its maximum, so the beginning split lands on an
        // index in 5-9 and the shop on 10-13; the loop rerolls the shop whenever it equals the
        // split.
        _simpleSplitPatternIndex = Random.Range(SIMPLE_PATTERNS_1_INDEX, SIMPLE_PATTERNS_2_INDEX);
        _simpleShopIndex = Random.Range(SIMPLE_PATTERNS_2_INDEX, SIMPLE_PATTERNS_3_INDEX - 1);
        while (_simpleShopIndex == _simpleSplitPatternIndex)
        {
            _simpleShopIndex = Random.Range(SIMPLE_PATTERNS_2_INDEX, SIMPLE_PATTERNS_3_INDEX - 1);
        }

        // -1 means no helicopter trigger, because the passed counter starts at 0 or above and only
        // grows; otherwise the trigger fires at a passed count of 1-4.
        _helicopterPatternIndex = -1;
        if (!SecretManager.hasCompletedTopOfTheMountainSecret())
        {
            _helicopterPatternIndex = Random.Range(1, SIMPLE_PATTERNS_1_INDEX);
        }

        // FOREST
        _forestSecretPatternIndex = -1;
        // The forest secret can land on any index from 25 to 43; the shop (35-43) and the split
        // (25-34) reroll until they differ from it and from each other, so no slot holds two
        // specials.
        if (!SecretManager.hasCompletedForestSecret())
        {
            _forestSecretPatternIndex = Random.Range(FOREST_PATTERNS_1_INDEX, FOREST_PATTERNS_3_INDEX - 1);
        }

        _forestShopIndex = Random.Range(FOREST_PATTERNS_2_INDEX, FOREST_PATTERNS_3_INDEX - 1);
        while (_forestShopIndex == _forestSecretPatternIndex)
        {
            _forestShopIndex = Random.Range(FOREST_PATTERNS_2_INDEX, FOREST_PATTERNS_3_INDEX - 1);
        }

        _forestSplitPatternIndex = Random.Range(FOREST_PATTERNS_1_INDEX, FOREST_PATTERNS_2_INDEX);
        while (_forestSplitPatternIndex == _forestShopIndex || _forestSplitPatternIndex == _forestSecretPatternIndex)
        {
            _forestSplitPatternIndex = Random.Range(FOREST_PATTERNS_1_INDEX, FOREST_PATTERNS_2_INDEX);
        }

        // YETI VALLEY
        _yetiValleySecretPatternIndexOne = -1;
        _yetiValleySecretPatternIndexTwo = -1;
        // The yeti valley secret is split into a start pattern at 48-54 and an end pattern at
        // 65-73; the shop and the split reroll to avoid the end slot and each other.
        if (!SecretManager.hasCompletedYetiValleySecret())
        {
            _yetiValleySecretPatternIndexOne = Random.Range(NUM_FOREST_PATTERNS_TOTAL + 3, YETI_VALLEY_PATTERNS_1_INDEX);
            _yetiValleySecretPatternIndexTwo = Random.Range(YETI_VALLEY_PATTERNS_2_INDEX, YETI_VALLEY_PATTERNS_3_INDEX - 1);
        }

        _yetiValleyShopIndex = Random.Range(YETI_VALLEY_PATTERNS_2_INDEX, YETI_VALLEY_PATTERNS_3_INDEX - 1);
        while (_yetiValleyShopIndex == _yetiValleySecretPatternIndexTwo)
        {
            _yetiValleyShopIndex = Random.Range(YETI_VALLEY_PATTERNS_2_INDEX, YETI_VALLEY_PATTERNS_3_INDEX - 1);
        }

        _yetiValleySplitPatternIndex = Random.Range(YETI_VALLEY_PATTERNS_1_INDEX, YETI_VALLEY_PATTERNS_2_INDEX);
        while (_yetiValleySplitPatternIndex == _yetiValleyShopIndex || _yetiValleySplitPatternIndex == _yetiValleySecretPatternIndexTwo)
        {
            _yetiValleySplitPatternIndex = Random.Range(YETI_VALLEY_PATTERNS_1_INDEX, YETI_VALLEY_PATTERNS_2_INDEX);
        }

        // TOTEM TRIALS
        _totemTrialsSecretPatternIndex = -1;
        // Totem trials have no split; the shop (85-94) rerolls until it differs from the secret
        // (85-103).
        if (!SecretManager.hasCompletedTotemTrialsSecret())
        {
            _totemTrialsSecretPatternIndex = Random.Range(TOTEM_TRIALS_PATTERNS_1_INDEX, TOTEM_TRIALS_PATTERNS_3_INDEX - 1);
        }

        _totemTrialsShopIndex = Random.Range(TOTEM_TRIALS_PATTERNS_1_INDEX, TOTEM_TRIALS_PATTERNS_2_INDEX);
        while (_totemTrialsShopIndex == _totemTrialsSecretPatternIndex)
        {
            _totemTrialsShopIndex = Random.Range(TOTEM_TRIALS_PATTERNS_1_INDEX, TOTEM_TRIALS_PATTERNS_2_INDEX);
        }

        // Cached unlock state decides whether an unlock-shop pattern follows each section intro.
        _unlockedForest = ScenePreferences.hasUnlockedForest();
        _unlockedYetiValley = ScenePreferences.hasUnlockedYetiValley();
        _unlockedTotemTrials = ScenePreferences.hasUnlockedTotemTrials();

        // The starting section sets the passed counter to that section's first global index, for
        // example 15 for the forest or 45 for yeti valley, so spawning and section lookup begin
        // there.
        if (ScenePreferences.startedInTopOfMountain())
        {
            _numNonSplitPatternsPassed = 0;
        }
        else if (ScenePreferences.startedInForest())
        {
            _numNonSplitPatternsPassed = NUM_SIMPLE_PATTERNS_TOTAL;
        }
        else if (ScenePreferences.startedInYetiValley())
        {
            _numNonSplitPatternsPassed = NUM_FOREST_PATTERNS_TOTAL;
        }
        else if (ScenePreferences.startedInTotemTrials())
        {
            _numNonSplitPatternsPassed = NUM_YETI_VALLEY_PATTERNS_TOTAL;
        }

        // Fresh list; it spawns NUM_SPAWNED_PATTERNS consecutive indices, such as 15 and 16 for a
        // forest start, with the first at _spawnY and the next one PATTERN_HEIGHT below it.
        _levelPatterns = new ArrayList();
        for (int i = _numNonSplitPatternsPassed; i < _numNonSplitPatternsPassed + NUM_SPAWNED_PATTERNS; i++)
        {
            addPatternAtIndex(i);
        }
    }

    public void respawnPatterns()
    {
        // The side-path column is dropped so the rebuilt queue goes back to the main column.
        _patternX = _defaultPatternX;

        // Read before the patterns are destroyed, because currentPattern needs the live list.
        float currentPatternTop = currentPattern().transform.position.y;

        foreach (GameObject pattern in _levelPatterns)
        {
            Destroy(pattern);
        }

        // The new first pattern's top goes two pattern heights (1600 units) above the old current
        // top; for example, a current top of -8000 gives a spawn Y of -6400.
        _spawnY = currentPatternTop + PATTERN_HEIGHT * NUM_SPAWNED_PATTERNS;
        _helicopter.reset();

        // Rerolls every special index and resets the passed counter to the start of the starting
        // section, so progress in the run starts over.
        loadInitialPatterns();
    }

    public bool isOnHardPattern()
    {
        // Patterns are placed at exactly _patternX, so the current pattern's X matches the stored
        // hard column only on the hard path.
        return currentPattern().transform.position.x == _hardPatternX;
    }

    public bool isOnEasyPattern()
    {
        return currentPattern().transform.position.x == _easyPatternX;
    }

    void Update ()
    {
        if (_active)
        {
            levelInProgressUpdate();
        }
    }

    private void levelInProgressUpdate()
    {
        // position.y is a pattern's top and the course runs toward lower Y, so firstPatternTop
        // here holds the first pattern's bottom edge; the pattern is retired once the player is
        // 200 units below it.
        GameObject firstPattern = _levelPatterns[0] as GameObject;
        
        float firstPatternTop = firstPattern.transform.position.y - PATTERN_HEIGHT;
        float removeHeight = firstPatternTop - PATTERN_DESTROY_BUFFER;
        if (removeHeight > _player.transform.position.y)
        {
            string firstPatternName = firstPattern.transform.name;

            // Only main-column, non-split patterns advance the global index, so side-path patterns
            // and the split itself don't change which section and tier come next.
            bool firstIsSplit = firstPatternName.Contains("Split");
            bool firstIsDefault = (firstPattern.transform.position.x == _defaultPatternX);
            bool shouldIncrement = firstIsDefault && !firstIsSplit;

            if (shouldIncrement)
            {
                _numNonSplitPatternsPassed++;
            }

            // Starts the helicopter when the passed count equals its rolled index; a value of -1
            // never matches.
            if (_numNonSplitPatternsPassed == _helicopterPatternIndex)
            {
                _helicopter.beginMovement();
            }

            // The totem trials end pattern is never retired, so once it reaches the head of the
            // list nothing more is removed or spawned.
            bool isEndOfTotemTrials = firstPatternName.Contains("EndOfTotemTrials");
            if (!isEndOfTotemTrials)
            {
                _levelPatterns.RemoveAt(0);
                Destroy(firstPattern);

                // New patterns are appended only while the player is on the main column, because
                // side paths were spawned in full when chosen; numSpawnedPatterns gives the next
                // global index, so a passed count of 16 with one pattern left yields 17.
                if (!isOnEasyPattern() && !isOnHardPattern())
                {
                    addPatternAtIndex(numSpawnedPatterns());
                }
            }
            
        }
    }

    private void addPatternAtIndex(int index)
    {
        // Routes a global index to its section using the totals 15, 45, 75 and 105; past 105 only
        // empty filler patterns are added.
        if (index < NUM_SIMPLE_PATTERNS_TOTAL)
        {
            addPatternSimpleAtIndex(index);
        }
        else if (index < NUM_FOREST_PATTERNS_TOTAL)
        {
            addPatternForestAtIndex(index);
        }
        else if (index < NUM_YETI_VALLEY_PATTERNS_TOTAL)
        {
            addPatternYetiValleyAtIndex(index);
        }
        else if (index <= NUM_TOTEM_TRIALS_PATTERNS_TOTAL)
        {
            addPatternTotemTrialsAtIndex(index);
        }
        else
        {
            addEmptyPattern();
        }
    }

    private void addRandomPatternFromArray(Object[] patterns)
    {
        // Picks a random prefab from the array and appends an instance of it at the current
        // column, placed directly below the last queued pattern.
        int patternIndex = Random.Range(0, patterns.Length);
        Object newPattern = patterns[patternIndex];

        if (newPattern == null)
        {
            Debug.Log("PATTERN IS NULL! SOMETHING'S BROKEN!");
        }

        GameObject lastAddedPattern = null;
        if (_levelPatterns.Count - 1 >= 0)
        {
            lastAddedPattern = _levelPatterns[_levelPatterns.Count - 1] as GameObject;

            bool isFirstPatternOfNewSection = false;
            bool isEmptyPattern = lastAddedPattern.transform.name.Contains("Empty");
            if (!isEmptyPattern && !isFirstPatternOfNewSection)
            {
                // Instantiated clones carry the prefab name, so this rerolls any pick that matches
                // the last queued pattern; the check is skipped after an empty pattern.
                while (lastAddedPattern.transform.name.Contains(newPattern.name))
                {
                    patternIndex = Random.Range(0, patterns.Length);
                    newPattern = patterns[patternIndex];
                }
            }
        }

        GameObject newPatternToAdd = Instantiate(newPattern) as GameObject;
        newPatternToAdd.transform.SetPosX(_patternX);

        // With an empty queue the top goes at _spawnY; otherwise it goes one PATTERN_HEIGHT below
        // the last pattern's top, so a last top of 0 gives -800.
        float patternYPos = _spawnY;
        if (lastAddedPattern)
        {
            patternYPos = lastAddedPattern.transform.position.y - PATTERN_HEIGHT;
        }
        newPatternToAdd.transform.SetPosY(patternYPos);

        _levelPatterns.Add(newPatternToAdd);
    }

    public void returnToDefaultPath()
    {
        // Side-path patterns never advanced the passed counter, so refilling from that counter
        // resumes the main sequence where the split left it.
        _patternX = _defaultPatternX;

        removeUpcomingPatterns();

        int iterationIndex = 0;
        // Runs NUM_SPAWNED_PATTERNS - 1 times, which is once with the value of 2, queuing the
        // pattern at the passed index after whatever stays in the list.
        for (int i = 1; i < NUM_SPAWNED_PATTERNS; i++)
        {
            int newIndex = _numNonSplitPatternsPassed + iterationIndex;
            addPatternAtIndex(newIndex);
            iterationIndex++;
        }
    }

    public void choseHardPath()
    {
        //probably shouldn't do this here, but for now we don't have 
        //a good way of knowing the offset at the start of the scene since the camera might not be set up yet
        if (_hardPatternX == 0)
        {
            // The hard column sits at the default X minus the camera's split path offset.
            _hardPatternX = _defaultPatternX - _slalomCam.splitPathOffset;
        }

        _patternX = _hardPatternX;

        removeUpcomingPatterns();

        // Loops numPatterns - 1 times and then adds the right rejoin pattern, so the hard run
        // totals NUM_*_HARD patterns, for example 2 + 1 = 3 in the beginning section; at index 75
        // or above no branch matches and only the rejoin pattern is queued.
        int numPatterns = 0;
        Object[] patterns = null;
        if (_numNonSplitPatternsPassed < NUM_SIMPLE_PATTERNS_TOTAL)
        {
            numPatterns = NUM_SIMPLE_PATTERNS_HARD;
            patterns = PatternLoader._simpleHardPatterns;
        }
        else if (_numNonSplitPatternsPassed < NUM_FOREST_PATTERNS_TOTAL)
        {
            numPatterns = NUM_FOREST_PATTERNS_HARD;
            patterns = PatternLoader._forestHardPatterns;
        }
        else if (_numNonSplitPatternsPassed < NUM_YETI_VALLEY_PATTERNS_TOTAL)
        {
            numPatterns = NUM_YETI_VALLEY_PATTERNS_HARD;
            patterns = PatternLoader._yetiValleyHardPatterns;
        }

        for (int i = 1; i < numPatterns; i++)
        {
            addRandomPatternFromArray(patterns);
        }

        Object[] rejoinPatterns = { PatternLoader._simpleSplitRejoinRightPattern };
        addRandomPatternFromArray(rejoinPatterns);
    }

    public void choseEasyPath()
    {
        //probably shouldn't do this here, but for now we don't have 
        //a good way of knowing the offset at the start of the scene since the camera might not be set up yet
        if (_easyPatternX == 0)
        {
            // The easy column sits at the default X plus the camera's split path offset.
            _easyPatternX = _defaultPatternX + _slalomCam.splitPathOffset;
        }

        _patternX = _easyPatternX;

        removeUpcomingPatterns();

        // Same shape as the hard path, using each section's second-tier arrays and the left rejoin
        // pattern; in the beginning section that gives 4 + 1 = 5 patterns.
        int numPatterns = 0;
        Object[] patterns = null;
        if (_numNonSplitPatternsPassed < NUM_SIMPLE_PATTERNS_TOTAL)
        {
            numPatterns = NUM_SIMPLE_PATTERNS_EASY;
            patterns = PatternLoader._simplePatterns2;
        }
        else if (_numNonSplitPatternsPassed < NUM_FOREST_PATTERNS_TOTAL)
        {
            numPatterns = NUM_FOREST_PATTERNS_EASY;
            patterns = PatternLoader._forestPatterns2;
        }
        else if (_numNonSplitPatternsPassed < NUM_YETI_VALLEY_PATTERNS_TOTAL)
        {
            numPatterns = NUM_YETI_VALLEY_PATTERNS_EASY;
            patterns = PatternLoader._yetiValleyPatterns2;
        }

        for (int i = 1; i < numPatterns; i++)
        {
            addRandomPatternFromArray(patterns);
        }

        Object[] rejoinPatterns = { PatternLoader._simpleSplitRejoinLeftPattern };
        addRandomPatternFromArray(rejoinPatterns);
    }

    private void removeUpcomingPatterns()
    {
        int numPatterns = _levelPatterns.Count;
        // i stays fixed while RemoveAt shifts later items down, so j only counts removals; with
        // four queued and the player in list position 1, two items are removed at position 2.
        for (int i = currentPatternIndex() + 1, j = 0; j < numPatterns - i; j++)
        {
            GameObject nextPattern = _levelPatterns[i] as GameObject;
            Destroy(nextPattern);
            _levelPatterns.RemoveAt(i);
        }
    }

    private void addPatternSimpleAtIndex(int index)
    {
        Object[] patterns = null;
        // Specials take priority over the tier arrays in this order: the intro at index 0, then
        // the split, then the shop; the shown flag stops a repeated index from producing a second
        // split.
        if (index == 0)
        {
            patterns = new Object[]{ PatternLoader._topOfMountainIntroPattern };
        }
        else if (index == _simpleSplitPatternIndex && !_shownSimpleSplitPattern)
        {
            _shownSimpleSplitPattern = true;
            patterns = new Object[]{ PatternLoader._simpleSplitPattern };
        }
        else if (index == _simpleShopIndex)
        {
            patterns = new Object[]{ PatternLoader._simpleShopPattern };
        }
        else if (index < SIMPLE_PATTERNS_1_INDEX)
        {
            patterns = PatternLoader._simplePatterns1;
        }
        else if (index < SIMPLE_PATTERNS_2_INDEX)
        {
            patterns = PatternLoader._simplePatterns2;
        }
        else if (index <= SIMPLE_PATTERNS_3_INDEX)
        {
            patterns = PatternLoader._simplePatterns3;
        }
        addRandomPatternFromArray(patterns);
    }

    private void addPatternForestAtIndex(int index)
    {
        Object[] patterns = null;
        // The intro comes on the first forest request whatever the index, and the next request
        // brings the unlock shop if the forest is locked.
        if (!_showedForestIntro)
        {
            _showedForestIntro = true;
            _previousPatternWasForestIntro = true;
            patterns = new Object[]{ PatternLoader._forestIntroPattern };
        }
        else
        {
            if (_previousPatternWasForestIntro && !_unlockedForest)
            {
                patterns = new Object[]{ PatternLoader._forestUnlockShopPattern };
            }
            else if (index == _forestSplitPatternIndex && !_shownForestSplitPattern)
            {
                _shownForestSplitPattern = true;
                patterns = new Object[]{ PatternLoader._simpleSplitPattern };
            }
            else if (index == _forestShopIndex)
            {
                patterns = new Object[]{ PatternLoader._forestShopPattern };
            }
            else if (index == _forestSecretPatternIndex)
            {
                patterns = new Object[]{ PatternLoader._forestSecretPattern };
            }
            else if (numSpawnedPatterns() < FOREST_PATTERNS_1_INDEX)
            {
                patterns = PatternLoader._forestPatterns1;
            }
            else if (numSpawnedPatterns() < FOREST_PATTERNS_2_INDEX)
            {
                patterns = PatternLoader._forestPatterns2;
            }
            else if (numSpawnedPatterns() <= FOREST_PATTERNS_3_INDEX)
            {
                patterns = PatternLoader._forestPatterns3;
            }

            // Cleared on the first request after the intro, so the unlock shop can appear only in
            // the slot right after the intro.
            if (_previousPatternWasForestIntro)
            {
                _previousPatternWasForestIntro = false;
            }
        }
        addRandomPatternFromArray(patterns);
    }

    private void addPatternYetiValleyAtIndex(int index)
    {
        Object[] patterns = null;
        // Follows the same flow as the forest, but the secret comes as separate start and end
        // patterns at two indices, and the shop slot uses the forest shop prefab.
        if (!_showedYetiValleyIntro)
        {
            _showedYetiValleyIntro = true;
            _previousPatternWasYetiValleyIntro = true;
            patterns = new Object[]{ PatternLoader._yetiValleyIntroPattern };
        }
        else
        {
            if (_previousPatternWasYetiValleyIntro && !_unlockedYetiValley)
            {
                patterns = new Object[]{ PatternLoader._yetiValleyUnlockShopPattern };
            }
            else if (index == _yetiValleySplitPatternIndex && !_shownYetiValleySplitPattern)
            {
                _shownYetiValleySplitPattern = true;
                patterns = new Object[]{ PatternLoader._simpleSplitPattern };
            }
            else if (index == _yetiValleyShopIndex)
            {
                patterns = new Object[]{ PatternLoader._forestShopPattern };
            }
            else if (index == _yetiValleySecretPatternIndexOne)
            {
                patterns = new Object[]{ PatternLoader._yetiValleySecretPatternStart };
            }
            else if (index == _yetiValleySecretPatternIndexTwo)
            {
                patterns = new Object[]{ PatternLoader._yetiValleySecretPatternEnd };
            }
            else if (numSpawnedPatterns() < YETI_VALLEY_PATTERNS_1_INDEX)
            {
                patterns = PatternLoader._yetiValleyPatterns1;
            }
            else if (numSpawnedPatterns() < YETI_VALLEY_PATTERNS_2_INDEX)
            {
                patterns = PatternLoader._yetiValleyPatterns2;
            }
            else if (numSpawnedPatterns() <= YETI_VALLEY_PATTERNS_3_INDEX)
            {
                patterns = PatternLoader._yetiValleyPatterns3;
            }

            if (_previousPatternWasYetiValleyIntro)
            {
                _previousPatternWasYetiValleyIntro = false;
            }
        }
        addRandomPatternFromArray(patterns);
    }

    private void addPatternTotemTrialsAtIndex(int index)
    {
        Object[] patterns = null;
        // No split here; the end pattern is queued when numSpawnedPatterns equals 105, the last
        // index addPatternAtIndex sends to totem trials.
        if (!_showedTotemTrialsIntro)
        {
            _showedTotemTrialsIntro = true;
            _previousPatternWasTotemTrialsIntro = true;
            patterns = new Object[]{ PatternLoader._totemTrialsIntroPattern };
        }
        else
        {
            if (_previousPatternWasTotemTrialsIntro && !_unlockedTotemTrials)
            {
                patterns = new Object[]{ PatternLoader._totemTrialsUnlockShopPattern };
            }
            else if (index == _totemTrialsShopIndex)
            {
                patterns = new Object[]{ PatternLoader._forestShopPattern };
            }
            else if (index == _totemTrialsSecretPatternIndex)
            {
                patterns = new Object[]{ PatternLoader._totemTrialsSecretPattern };
            }
            else if (numSpawnedPatterns() < TOTEM_TRIALS_PATTERNS_1_INDEX)
            {
                patterns = PatternLoader._totemTrialsPatterns1;
            }
            else if (numSpawnedPatterns() < TOTEM_TRIALS_PATTERNS_2_INDEX)
            {
                patterns = PatternLoader._totemTrialsPatterns2;
            }
            else if (numSpawnedPatterns() < TOTEM_TRIALS_PATTERNS_3_INDEX)
            {
                patterns = PatternLoader._totemTrialsPatterns3;
            }
            else if (numSpawnedPatterns() == TOTEM_TRIALS_PATTERNS_3_INDEX)
            {
                patterns = new Object[]{ PatternLoader._totemTrialsEndPattern };
            }

            if (_previousPatternWasTotemTrialsIntro)
            {
                _previousPatternWasTotemTrialsIntro = false;
            }
        }
        addRandomPatternFromArray(patterns);
    }

    private void addEmptyPattern()
    {
        // Filler for indices past the totem trials range; a pattern that follows an empty one
        // skips the repeat check.
        Object[] patterns = { PatternLoader._emptyPattern };
        addRandomPatternFromArray(patterns);
    }

    public float topOfTheMountainHeight()
    {
        // Section length in world units: its main-column patterns plus the easy-path count, which
        // is the longer side run, plus two secret patterns, minus one pattern; for the beginning
        // this is 15*800 + 5*800 + 1600 - 800 = 16800.
        float baseHeight = NUM_SIMPLE_PATTERNS_TOTAL * PATTERN_HEIGHT;
        float hardAndRejoinpatterns = NUM_SIMPLE_PATTERNS_EASY * PATTERN_HEIGHT;
        float secretPatterns = PATTERN_HEIGHT * 2;
        return baseHeight + hardAndRejoinpatterns + secretPatterns - PATTERN_HEIGHT;
    }

    public float forestHeight()
    {
        // (45 - 15) * 800 + 8 * 800 + 1600 - 800 = 31200.
        int baseNumPatterns = NUM_FOREST_PATTERNS_TOTAL - NUM_SIMPLE_PATTERNS_TOTAL;
        float baseHeight = baseNumPatterns * PATTERN_HEIGHT;
        float hardAndRejoinpatterns = NUM_FOREST_PATTERNS_EASY * PATTERN_HEIGHT;
        float secretPatterns = PATTERN_HEIGHT * 2;
        return baseHeight + hardAndRejoinpatterns + secretPatterns - PATTERN_HEIGHT;
    }

    public float yetiValleyHeight()
    {
        // Same formula as the forest with the same counts, so it also gives 31200.
        int baseNumPatterns = NUM_YETI_VALLEY_PATTERNS_TOTAL - NUM_FOREST_PATTERNS_TOTAL;
        float baseHeight = baseNumPatterns * PATTERN_HEIGHT;
        float hardAndRejoinpatterns = NUM_YETI_VALLEY_PATTERNS_EASY * PATTERN_HEIGHT;
        float secretPatterns = PATTERN_HEIGHT * 2;
        return baseHeight + hardAndRejoinpatterns + secretPatterns - PATTERN_HEIGHT;
    }

    public float totemTrialsHeight()
    {
        // Only the 30 main-column patterns count here, giving 30 * 800 = 24000.
        int baseNumPatterns = NUM_TOTEM_TRIALS_PATTERNS_TOTAL - NUM_YETI_VALLEY_PATTERNS_TOTAL;
        float baseHeight = baseNumPatterns * PATTERN_HEIGHT;
        return baseHeight;
    }

    public float totalHeight()
    {
        // Sum of the four sections, which is 103200 units with the current constants.
        return topOfTheMountainHeight() + forestHeight() + yetiValleyHeight() + totemTrialsHeight();
    }

    private int numSpawnedPatterns()
    {
        // Next global index to append: the queued count plus the passed counter.
        return _levelPatterns.Count + _numNonSplitPatternsPassed;
    }

    public GameObject currentPattern()
    {
        GameObject matchingPattern = null;
        // Returns the first queued pattern whose vertical band strictly contains the player's Y,
        // and falls back to the head of the list when none does, for example when the player is
        // exactly on a boundary.
        foreach (GameObject pattern in _levelPatterns)
        {
            float patternTopY = pattern.transform.position.y;
            float patternBottomY = patternTopY - PATTERN_HEIGHT;
            float playerY = _player.transform.position.y;
            if (playerY < patternTopY && playerY > patternBottomY)
            {
                matchingPattern = pattern;
                break;
            }
        }

        if (!matchingPattern)
        {
            matchingPattern = _levelPatterns[0] as GameObject;
        }

        return matchingPattern;
    }

    public string currentSectionName()
    {
        string sectionName = string.Empty;

        // Derived from the passed counter alone: 75 and above is totem trials, 45 and above yeti
        // valley, 15 and above forest, and anything lower is the beginning.
        if (_numNonSplitPatternsPassed >= NUM_YETI_VALLEY_PATTERNS_TOTAL)
        {
            sectionName = ScenePreferences.TOTEM_TRIALS;
        }
        else if (_numNonSplitPatternsPassed >= NUM_FOREST_PATTERNS_TOTAL)
        {
            sectionName = ScenePreferences.YETI_VALLEY;
        }
        else if (_numNonSplitPatternsPassed >= NUM_SIMPLE_PATTERNS_TOTAL)
        {
            sectionName = ScenePreferences.FOREST;
        }
        else
        {
            sectionName = ScenePreferences.BEGINNING;
        }

        return sectionName;
    }

    private int currentPatternIndex()
    {
        int currentIndex = 0;

        int index = 0;
        // Uses the same band test as currentPattern but returns the list position, or 0 when no
        // band matches.
        foreach (GameObject pattern in _levelPatterns)
        {
            float patternTopY = pattern.transform.position.y;
            float patternBottomY = patternTopY - PATTERN_HEIGHT;
            float playerY = _player.transform.position.y;
            if (playerY < patternTopY && playerY > patternBottomY)
            {
                currentIndex = index;
                break;
            }
            index++;
        }

        return currentIndex;    
    }

    public float currentPatternTopY()
    {
        return currentPattern().transform.position.y;
    }
}
