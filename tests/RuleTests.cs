// Tests of the rules the jobs rest on: quest order, pattern order and split paths, shop, donations, sign-in, XML paths, flags, distance, result time.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;
using UnityEngine;
using Xunit;

public class RuleTests
{
	// QuestManager: a completed active quest gives its slot to the next waiting one; with too few waiting, completed ones are dropped.
	[Theory]
	[InlineData("", "AC", "DBE", true)]
	[InlineData("", "ABC", "DEF", true)]
	[InlineData("", "D", "ABC", false)]
	[InlineData("EF", "AB", "CD", true)]
	public void questReplacementOrder(string doneBefore, string completed, string expected, bool completedThisRun)
	{
		Run.scene("SkiMenuScene");
		string[] ids = { "attemptShredLordMountain", "surviveFor30Seconds", "makeItToTheForest", "surviveFor90Seconds", "makeItToYetiValley", "makeItToTheTotemTrials" };
		Action[] complete = { QuestManager.completeAttemptShredLordMountain, QuestManager.completeSurviveFor30Seconds, QuestManager.completeMakeItToTheForest,
			QuestManager.completeSurviveFor90Seconds, QuestManager.completeMakeItToYetiValley, QuestManager.completeMakeItToTheTotemTrials };
		foreach (char q in doneBefore)
			PlayerPrefs.SetInt(ids[q - 'A'], 1);
		QuestManager.setUp();
		foreach (char q in completed)
			complete[q - 'A']();
		QuestManager.replaceCompletedQuests();
		string current = "";
		foreach (Quest q in QuestManager.currentQuests())
			current += (char)('A' + Array.IndexOf(ids, q._id));
		Assert.Equal(expected, current);
		Assert.Equal(completedThisRun, QuestManager.questCompletedThisRun());
	}

	// PatternManager: from each starting section, the intro, then the unlock shop while the section is locked, and the
	// split, shop and secret patterns once each at an index in their range (the split shares its index with the pattern after the rejoin).
	[Theory]
	[InlineData("Beginning", false, false, 0, "TopOfMountainIntroPattern Simple1.", "SimpleSplitPattern:5-9 TopOfTheMountainShop:10-13 ForestIntroPattern:15-15")]
	[InlineData("Forest", true, false, 15, "ForestIntroPattern ForestUnlockShop", "SimpleSplitPattern:25-34 ForestShop:35-43 ForestSecretPattern:25-43 YetiValleyIntroPattern:45-45")]
	[InlineData("Forest", false, true, 15, "ForestIntroPattern Forest1.", "SimpleSplitPattern:25-34 ForestShop:35-43 ForestSecretPattern:none YetiValleyIntroPattern:45-45")]
	[InlineData("Yeti Valley", true, false, 45, "YetiValleyIntroPattern YetiValleyUnlockShop", "YetiValleySecretStart:48-54 SimpleSplitPattern:55-64 ForestShop:65-73 YetiValleySecretEnd:65-73 TotemTrialsIntroPattern:75-75")]
	[InlineData("Totem Trials", false, false, 75, "TotemTrialsIntroPattern TotemTrials1.", "ForestShop:85-94 TotemTrialsSecretPattern:85-103 EndOfTotemTrials:105-105")]
	public void patternOrderBySection(string section, bool locked, bool secretsDone, int start, string opening, string specials)
	{
		Run.scene("EndlessScene");
		ScenePreferences.currentSection = section;
		if (!locked)
		{
			ScenePreferences.unlockForest();
			ScenePreferences.unlockYetiValley();
			ScenePreferences.unlockTotemTrials();
		}
		SecretManager.setCompletedForestSecret(secretsDone);
		SecretManager.setCompletedYetiValleySecret(secretsDone);
		SecretManager.setCompletedTotemTrialsSecret(secretsDone);
		splitPrefabs<HardPathCollider>();
		string[] special = specials.Split(' ');
		List<Spawn> run = skiTo(special[special.Length - 1].Split(':')[0], 150);

		string[] open = opening.Split(' ');
		Assert.Equal(open[0], run[0].name);
		Assert.StartsWith(open[1], run[1].name);
		var at = new Dictionary<string, List<int>>();
		int index = start;
		foreach (Spawn s in run)
		{
			if (s.x != 160)
				continue;
			if (!at.ContainsKey(s.name))
				at[s.name] = new List<int>();
			at[s.name].Add(index);
			if (s.name != "SimpleSplitPattern")
				index++;
		}
		foreach (string sp in special)
		{
			string[] p = sp.Split(':', '-');
			if (p[1] == "none")
				Assert.False(at.ContainsKey(p[0]), p[0]);
			else
				Assert.InRange(Assert.Single(at[p[0]]), int.Parse(p[1]), int.Parse(p[2]));
		}
	}

	// PatternManager.choseEasyPath/choseHardPath: the path's patterns at +/-splitPathOffset, ending with its rejoin pattern;
	// returnToDefaultPath goes on at the default x with the split's index.
	[Theory]
	[InlineData(false)]
	[InlineData(true)]
	public void splitPathSpawning(bool hard)
	{
		Run.scene("EndlessScene");
		if (hard)
			splitPrefabs<HardPathCollider>();
		else
			splitPrefabs<EasyPathCollider>();
		List<Spawn> run = skiTo("TopOfTheMountainShop", 90);
		int split = run.FindIndex(s => s.name == "SimpleSplitPattern");
		float x = 160 + (hard ? -1 : 1) * Run.find<SlalomCam>("tk2dCamera").splitPathOffset;
		int n = hard ? PatternManager.NUM_SIMPLE_PATTERNS_HARD : PatternManager.NUM_SIMPLE_PATTERNS_EASY;
		for (int i = 1; i <= n + 1; i++)
		{
			Spawn p = run[split + i];
			Assert.Equal(run[split].y - PatternManager.PATTERN_HEIGHT * i, p.y);
			Assert.Equal(i <= n ? x : 160, p.x);
			string name = i > n ? "Simple2." : i < n ? (hard ? "SimpleHard3." : "Simple2.") : hard ? "SimpleSplitRejoinRightPattern" : "SimpleSplitRejoinLeftPattern";
			Assert.StartsWith(name, p.name);
		}
	}

	// ShopButton.updateAffordability: a button takes touches only while the counter holds its cost and its item is below 3.
	[Fact]
	public void shopAffordabilityAndMaximum()
	{
		Run.scene("EndlessScene");
		GameObject shop = Scenes.make("Shop", null, 160, -400);
		Scenes.box(shop, 320, 20, true);
		ShopButton helmet = Content.shopButton(shop.transform, -100, "Helmet", 2);
		ShopButton propeller = Content.shopButton(shop.transform, 0, "Propeller", 3);
		ShopButton tuneUp = Content.shopButton(shop.transform, 100, "Tune Up", 10);
		Scenes.button<ExitShopButton>("Exit", shop.transform, 0, 120, "Exit", false);
		shop.AddComponent<ShopKeeper>();
		PineconeCounter counter = Run.find<PineconeCounter>("PineconeCounter");
		Run.frames(1);
		for (int i = 0; i < 9; i++)
			counter.increaseCount();
		Run.seconds(4);
		Assert.Equal(new[] { true, true, false }, new[] { helmet.collider.enabled, propeller.collider.enabled, tuneUp.collider.enabled });
		for (int i = 0; i < 4; i++)
			Run.tapOn(helmet);
		Assert.Equal(3, Run.find<PlayerItems>("PlayerItems")._collisionGearSlot.count());
		Assert.Equal(3, counter.currentCount());
		Assert.Equal(new[] { false, true, false }, new[] { helmet.collider.enabled, propeller.collider.enabled, tuneUp.collider.enabled });
	}

	// UnlockerNPC.donated: short of the rest, all carried pinecones are paid and the sum remembered; enough pays only the rest and unlocks.
	[Theory]
	[InlineData(40, 59, 0, 99, 1, false)]
	[InlineData(40, 60, 0, 0, 0, true)]
	[InlineData(40, 75, 15, 0, 0, true)]
	public void unlockDonations(int donatedBefore, int carried, int left, int remembered, int remaining, bool unlocks)
	{
		Run.scene("EndlessScene");
		PlayerPrefs.SetInt(CostConsts.FOREST_NUM_DONATED_KEY, donatedBefore);
		UnlockerNPC npc = Content.unlocker(160, -400);
		PineconeCounter counter = Run.find<PineconeCounter>("PineconeCounter");
		Run.frames(1);
		for (int i = 0; i < carried; i++)
			counter.increaseCount();
		Run.seconds(4);
		for (int i = 0; i < 20 && !npc._donateButton.collider.enabled; i++)
		{
			Run.frames(1, KeyCode.RightArrow);
			Run.frames(5);
		}
		Run.seconds(1);
		Run.tapOn(npc._donateButton);
		Assert.Equal(left, counter.currentCount());
		Assert.Equal(unlocks, ScenePreferences.hasUnlockedForest());
		Assert.Contains(GA.Events, e => e.name == (unlocks ? "Unlock:Forest" : "DonatedTo:Forest"));
		if (!unlocks)
		{
			Assert.Equal(remembered, PlayerPrefs.GetInt(CostConsts.FOREST_NUM_DONATED_KEY));
			Assert.Equal(remembered, npc._numDonated);
			Assert.Equal(remaining, npc._numRemaining);
		}
	}

	// BFGooglePlayConnectionManager: only a cancel answering a sign-in prompt is remembered, and then sign-in is not asked again.
	[Theory]
	[InlineData("CANCELED", false)]
	[InlineData("SIGN_IN_REQUIRED CANCELED", true)]
	[InlineData("SIGN_IN_REQUIRED NETWORK_ERROR CANCELED", false)]
	[InlineData("SIGN_IN_REQUIRED SUCCESS CANCELED", false)]
	public void googlePlayCancelRule(string answers, bool remembered)
	{
		Run.scene("SkiMenuScene");
		Run.frames(1);
		foreach (string answer in answers.Split(' '))
			menuAnswered((GP_ConnectionResultCode)Enum.Parse(typeof(GP_ConnectionResultCode), answer));
		Assert.False(BFGooglePlayConnectionManager.isConnected);
		Assert.Equal(remembered, BFGooglePlayConnectionManager.canceledConnection);
		menuAnswered(GP_ConnectionResultCode.SUCCESS);
		Assert.Equal(!remembered, BFGooglePlayConnectionManager.isConnected);
	}

	// XMLParser and XMLNode: index paths through nested lists, element text, a missing key, a path ending on a list.
	[Fact]
	public void xmlPaths()
	{
		Run.scene("SkiMenuScene");
		XMLNode root = XMLParser.Parse("\uFEFF\n<?xml version=\"1.0\"?>\n<speech><line>one</line><line>two<word>a</word><word>b</word></line></speech>");
		Assert.Equal("one", root.GetValue("speech>0>line>0>_text"));
		Assert.Equal("two", root.GetNode("speech>0>line>1").GetValue("_text"));
		Assert.Equal("b", root.GetValue("speech>0>line>1>word>1>_text"));
		Assert.Equal(2, root.GetNodeList("speech>0>line>1>word").Count);
		Assert.Null(root.GetValue("speech>0>line"));
		Assert.Null(root.GetValue("speech>0>missing"));
		Assert.Null(root.GetNodeList("speech>0>missing>0>line"));
		TextAsset proposal = (TextAsset)Resources.Load("Speeches/UnlockerProposal", typeof(TextAsset));
		XMLNodeList lines = XMLParser.Parse(proposal.text).GetNodeList("speech>0>line");
		Assert.Equal(2, lines.Count);
		Assert.Contains("LOOKING_FOR", ((XMLNode)lines[0]).GetValue("_text"));
	}

	// ScenePreferences and SecretManager: only a stored 1 counts; lock, unlock and set write 0 or 1; a null section is the top.
	[Theory]
	[InlineData(1, true)]
	[InlineData(0, false)]
	[InlineData(2, false)]
	public void sectionAndSecretFlags(int stored, bool counts)
	{
		Run.scene("SkiMenuScene");
		string[] keys = { ScenePreferences.FOREST, ScenePreferences.YETI_VALLEY, ScenePreferences.TOTEM_TRIALS, SecretManager.TOP_OF_THE_MOUNTAIN_SECRET,
			SecretManager.FOREST_SECRET, SecretManager.YETI_VALLEY_SECRET, SecretManager.TOTEM_TRIALS_SECRET };
		Func<bool[]> flags = () => new[] { ScenePreferences.hasUnlockedForest(), ScenePreferences.hasUnlockedYetiValley(), ScenePreferences.hasUnlockedTotemTrials(),
			SecretManager.hasCompletedTopOfTheMountainSecret(), SecretManager.hasCompletedForestSecret(), SecretManager.hasCompletedYetiValleySecret(), SecretManager.hasCompletedTotemTrialsSecret() };
		Action<bool> set = on =>
		{
			if (on) { ScenePreferences.unlockForest(); ScenePreferences.unlockYetiValley(); ScenePreferences.unlockTotemTrials(); }
			else { ScenePreferences.lockForest(); ScenePreferences.lockYetiValley(); ScenePreferences.lockTotemTrials(); }
			SecretManager.setCompletedTopOfTheMountainSecret(on);
			SecretManager.setCompletedForestSecret(on);
			SecretManager.setCompletedYetiValleySecret(on);
			SecretManager.setCompletedTotemTrialsSecret(on);
		};
		foreach (string key in keys)
			PlayerPrefs.SetInt(key, stored);
		Assert.All(flags(), f => Assert.Equal(counts, f));
		set(!counts);
		Assert.All(flags(), f => Assert.Equal(!counts, f));
		Assert.All(keys, k => Assert.Equal(counts ? 0 : 1, PlayerPrefs.GetInt(k)));
		ScenePreferences.currentSection = null;
		Assert.True(ScenePreferences.startedInTopOfMountain());
	}

	// DistanceMeter: while the current pattern sits at the hard path's x, the drop counts as the section's easy path over its hard path
	// (NUM_..._EASY / NUM_..._HARD), so both paths reach the next section at the height its start counts from.
	[Theory]
	[InlineData("Beginning")]
	[InlineData("Forest")]
	public void distanceOnHardPath(string section)
	{
		Run.scene("EndlessScene");
		ScenePreferences.currentSection = section;
		ScenePreferences.unlockForest();
		splitPrefabs<HardPathCollider>();
		PatternManager patterns = Run.find<PatternManager>("Manager");
		DistanceMeter meter = Run.find<DistanceMeter>("DistanceMeter");
		Run.seconds(5);
		Assert.Equal(1f, distancePerDrop(meter), 3);
		ski(() => patterns.isOnHardPattern(), 90);
		float ratio = section == "Forest" ? (float)PatternManager.NUM_FOREST_PATTERNS_EASY / PatternManager.NUM_FOREST_PATTERNS_HARD
			: (float)PatternManager.NUM_SIMPLE_PATTERNS_EASY / PatternManager.NUM_SIMPLE_PATTERNS_HARD;
		Assert.Equal(ratio, distancePerDrop(meter), 3);
	}

	// MountainCompleteUI: the run's time shows as minutes, two-digit seconds and hundredths.
	[Theory]
	[InlineData(83.456f, "1:23.45")]
	[InlineData(5.05f, "0:05.05")]
	public void completeTimeText(float seconds, string expected)
	{
		Run.scene("EndlessScene");
		Run.seconds(3);
		TimeScaleManager scale = Run.find<TimeScaleManager>("Manager");
		Run.find<TimeManager>("Manager").restart();
		Time.timeScale = scale._timeScale = seconds * 60;
		Run.frames(1);
		Time.timeScale = scale._timeScale = 0;
		GameObject ui = (GameObject)UnityEngine.Object.Instantiate(Resources.Load("UIPrefabs/MountainCompleteUI"));
		ui.transform.parent = GameObject.Find("Anchor (MiddleCenter)").transform;
		Run.frames(1);
		Assert.Equal(expected, ui.GetComponent<MountainCompleteUI>()._timeText.text);
	}

	class Spawn { public string name; public float x, y; public bool kept; }

	List<Spawn> spawned = new List<Spawn>();
	Dictionary<GameObject, Spawn> byPattern = new Dictionary<GameObject, Spawn>(ReferenceEqualityComparer.Instance);

	static ArrayList levelPatterns()
	{
		PatternManager manager = Run.find<PatternManager>("Manager");
		return (ArrayList)typeof(PatternManager).GetField("_levelPatterns", BindingFlags.Instance | BindingFlags.NonPublic).GetValue(manager);
	}

	// Runs frames until done, noting in spawn order each pattern PatternManager adds; one the skier reaches is kept.
	void ski(Func<bool> done, float maxSeconds)
	{
		for (int f = 0; f < maxSeconds * 60 && !done(); f++)
		{
			Run.frames(1);
			ArrayList list = levelPatterns();
			foreach (GameObject p in list)
				if (!byPattern.ContainsKey(p))
				{
					Vector3 at = p.transform.position;
					spawned.Add(byPattern[p] = new Spawn { name = p.name.Replace("(Clone)", ""), x = at.x, y = at.y });
				}
			byPattern[(GameObject)list[0]].kept = true;
		}
	}

	// Skis until the skier reaches the named pattern; gives the course: the patterns reached or still ahead, not those a path choice replaced.
	List<Spawn> skiTo(string name, float maxSeconds)
	{
		ski(() => spawned.Exists(s => s.name == name && s.kept), maxSeconds);
		foreach (GameObject p in levelPatterns())
			byPattern[p].kept = true;
		return spawned.FindAll(s => s.kept);
	}

	// The split and rejoin prefabs with the colliders their patterns hold, across the whole slope.
	static void splitPrefabs<T>() where T : Component
	{
		Content.pathPattern<T>("GateSectionPrefabs/Simple/SimpleSplitPattern");
		Content.pathPattern<RejoinCollider>("GateSectionPrefabs/Simple/SimpleSplitRejoinRightPattern");
		Content.pathPattern<RejoinCollider>("GateSectionPrefabs/Simple/SimpleSplitRejoinLeftPattern");
	}

	static float distancePerDrop(DistanceMeter meter)
	{
		float distance = meter.totalDistance(), y = Run.player.transform.position.y;
		Run.frames(30);
		return (meter.totalDistance() - distance) / (y - Run.player.transform.position.y);
	}

	static void menuAnswered(GP_ConnectionResultCode code)
	{
		GooglePlayConnection.ResultCode = code;
		Application.LoadLevel("SkiMenuScene");
		Run.frames(2);
	}
}
