// Jobs 9 to 17: items, unlocking, death and restart, pause, split paths, secrets, time trial, speech, quests.
using UnityEngine;
using Xunit;

/// <summary>
/// Tests build slope content relative to the skier with the helpers at the end, then drive frames,
/// key presses and taps. They read results from components and PlayerPrefs.
/// </summary>
public class JobTests9to17
{
	// 9 Items
	[Fact]
	public void job09_items()
	{
		Run.scene("EndlessScene");
		Run.seconds(2.5f);
		// The sign 30 below slows the run. After two seconds, `slow` is measured as the reference
		// stride.
		below(30).AddComponent<SlowDownSign>();
		Run.seconds(2);
		Player p = Run.player;
		PlayerItems items = Run.find<PlayerItems>("PlayerItems");
		float slow = stride(p);
		// The items are added directly, not bought. One tune-up must raise the stride by more than
		// 5%.
		items.addCollisionSurvival();
		items.addTripSurvival();
		items.addTripSurvival();
		items.addTuneUp();
		Run.frames(30);
		Assert.True(stride(p) > slow * 1.05f);

		// Each hazard uses up one item: the Evergreen takes the collision survival, and the Rock
		// is survived by tripping instead of falling. A second Evergreen kills the skier, because
		// one trip survival protects only against trips.
		obstacle("Evergreen");
		Run.frames(20);
		Assert.False(p.isDead());
		Assert.False(items.hasCollisionSurvival());
		Run.seconds(3.5f);
		obstacle("Rock");
		Run.frames(20);
		Assert.False(p.isFalling());
		Assert.True(p._inTripSurvival);
		Run.seconds(4);
		obstacle("Evergreen");
		Run.frames(20);
		Assert.True(p.isDead());
		// After the restart click, the remaining trip survival and the tune-ups are gone.
		Run.click(160, 200);
		Run.seconds(1.5f);
		Assert.False(p.isDead());
		Assert.False(items.hasTripSurvival());
		Assert.Equal(0, items.numTuneUps());
		// Without the tune-ups the skier is back to the sign's speed (the slope cleared of this test's obstacles).
		foreach (Obstacle o in Object.FindObjectsOfType(typeof(Obstacle)))
			Object.Destroy(o.gameObject);
		Run.seconds(4);
		// Compared to 0 decimals, the stride must match the one measured before the items were
		// added.
		Assert.Equal(slow, stride(p), 0);
	}

	// 10 Unlocking a section
	[Fact]
	public void job10_unlockingASection()
	{
		Run.scene("EndlessScene");
		Run.seconds(4.5f);
		PineconeCounter counter = Run.find<PineconeCounter>("PineconeCounter");
		// Forty pinecones are added by counter calls, not by pickups.
		for (int i = 0; i < 40; i++)
			counter.increaseCount();
		UnlockerNPC npc = unlocker();
		Run.frames(15);
		Assert.True(Run.player._standing);
		// The first tap shows the proposal, which names the cost of 100.
		tap();
		Assert.Contains("100", npc._proposal._textMesh.text);
		// A tap on Donate 0.2 seconds after the speech does nothing. One second later the same tap
		// donates all 40.
		tap(); tap(); tap();
		Run.seconds(0.2f);
		Run.tapOn(npc._donateButton);
		Assert.Equal(0, PlayerPrefs.GetInt(CostConsts.FOREST_NUM_DONATED_KEY));
		Run.seconds(1);
		Run.tapOn(npc._donateButton);
		Assert.Equal(40, PlayerPrefs.GetInt(CostConsts.FOREST_NUM_DONATED_KEY));
		// Donating 40 of 100 empties the counter and does not unlock the Forest. Two taps then let
		// the skier move on.
		Assert.Equal(0, counter.currentCount());
		Assert.False(ScenePreferences.hasUnlockedForest());
		tap(); tap();
		Assert.False(Run.player._standing);

		// With 70 more, the donation needs only the remaining 60. That unlocks the Forest and
		// leaves 70 - 60 = 10.
		for (int i = 0; i < 70; i++)
			counter.increaseCount();
		npc = unlocker();
		Run.frames(15);
		tap(); tap(); tap();
		Assert.Contains("40", npc._proposal._textMesh.text);
		tap();
		Run.seconds(1);
		Run.tapOn(npc._donateButton);
		Assert.True(ScenePreferences.hasUnlockedForest());
		Assert.Equal(10, counter.currentCount());
	}

	// 11 Death and restart
	[Fact]
	public void job11_deathAndRestart()
	{
		Run.scene("SkiMenuScene");
		Run.frames(2);
		Application.LoadLevel("EndlessScene");
		Run.seconds(6);
		// S followed by five seconds ends the run.
		Run.frames(1, KeyCode.S);
		Run.seconds(5);
		Player p = Run.player;
		Assert.True(p.isDead());
		// The printed distance becomes the record, the new-record text and the partial-run
		// leaderboard score.
		int d = Run.find<DistanceMeter>("DistanceMeter")._printDistance;
		Assert.True(d > 0);
		Assert.Equal(d, PlayerState.recordDistance());
		tk2dTextMesh record = Run.find<tk2dTextMesh>("NewRecordMesh");
		Assert.True(record.renderer.enabled);
		Assert.Contains(d.ToString(), record.text);
		Assert.Equal(d, SA_Singleton<GooglePlayManager>.instance.BestScores["leaderboard_longest_partial_run"]);
		// Only the last banner in the list is checked.
		var banners = SA_Singleton<AndroidAdMobController>.instance.Banners;
		Assert.True(banners[banners.Count - 1].IsShowing);
		// A tap at 160,150 on the death screen shares a message containing the distance followed
		// by "ft".
		Run.click(160, 150);
		Assert.Contains(d + "ft", AndroidSocialGate.Shares[0].message);

		// The restart tap brings the skier back moving, not standing, and hides the banner.
		Run.click(160, 200);
		Run.seconds(1.5f);
		Assert.False(p.isDead() || p._standing);
		Assert.False(banners[banners.Count - 1].IsShowing);
		Run.frames(1, KeyCode.S);
		Run.seconds(5);
		Assert.True(p.isDead());
		// The second run does not beat the first, so the record stays d. The current-record and
		// encouragement texts show instead of the new-record text.
		Assert.Equal(d, PlayerState.recordDistance());
		Assert.True(Run.find<tk2dTextMesh>("CurrentRecordMesh").renderer.enabled);
		tk2dTextMesh encouragement = Run.find<tk2dTextMesh>("EncouragementMesh");
		Assert.True(encouragement.renderer.enabled);
		// The encouragement must be some part of the Encouragement text resource.
		Assert.Contains(encouragement.text, ((TextAsset)Resources.Load("Encouragement")).text);
		Run.click(160, 150);
		// The second share begins with the encouragement text.
		Assert.StartsWith(encouragement.text, AndroidSocialGate.Shares[1].message);
		Run.click(160, 250);
		Assert.Equal("SkiMenuScene", Application.loadedLevelName);
	}

	// 12 Pause
	[Fact]
	public void job12_pause()
	{
		Run.scene("EndlessScene");
		Run.seconds(2.5f);
		Transform p = Run.player.transform;
		// The tap at 290,455 pauses: the time scale drops to 0 and the pause buttons show. Thirty
		// frames then leave the skier's height unchanged.
		Run.click(290, 455);
		Assert.Equal(0, Time.timeScale);
		Assert.True(Run.find<tk2dTextMesh>("ResumeButtonText").renderer.enabled);
		Assert.True(Run.find<tk2dTextMesh>("MusicButtonText").renderer.enabled);
		float y = p.position.y;
		Run.frames(30);
		Assert.Equal(y, p.position.y);
		// The tap at 160,300 resumes play.
		Run.click(160, 300);
		Run.frames(10);
		Assert.Equal(1, Time.timeScale);
		Assert.False(Run.find<tk2dTextMesh>("ResumeButtonText").renderer.enabled);
		Assert.True(p.position.y < y);

		// Escape needs one further frame before the pause shows in the time scale.
		Run.frames(1, KeyCode.Escape);
		Run.frames(1);
		Assert.Equal(0, Time.timeScale);
		// While paused, the tap at 160,150 turns music off and sets the music volume to 0.
		Run.click(160, 150);
		Assert.Equal("Music: Off", Run.find<tk2dTextMesh>("MusicButtonText").text);
		Assert.Equal(0, Run.find<AudioPlayer>("AudioPlayer")._music.volume);
		Run.frames(1, KeyCode.Escape);
		Run.frames(1);
		Assert.Equal(1, Time.timeScale);
		// The music setting survives a reload: the music is not playing and the label still reads
		// Off.
		Application.LoadLevel("EndlessScene");
		Run.frames(2);
		Assert.False(Run.find<AudioPlayer>("AudioPlayer")._music.isPlaying);
		Assert.Equal("Music: Off", Run.find<tk2dTextMesh>("MusicButtonText").text);

		Application.LoadLevel("SkiMenuScene");
		Run.frames(2);
		// From the menu's pause screen, a tap at 160,100 opens the credits at once.
		Run.click(290, 455);
		Run.click(160, 100);
		Assert.Equal("CreditsScene", Application.loadedLevelName);
	}

	// 13 Split paths and speed signs
	[Fact]
	public void job13_splitPathsAndSpeedSigns()
	{
		Run.scene("EndlessScene");
		// Both pattern prefabs carry a path collider 400 below their origin, across 2000 units.
		Content.pathPattern<EasyPathCollider>("GateSectionPrefabs/Simple/SimpleSplitPattern");
		Content.pathPattern<RejoinCollider>("GateSectionPrefabs/Simple/SimpleSplitRejoinLeftPattern");
		SlalomCam cam = Run.find<SlalomCam>("tk2dCamera");
		float easyX = 160 + cam.splitPathOffset;
		// Frames run, up to 3600 of them, until the camera's target x moves to the split offset. A
		// second loop below waits for it to return to 0.
		for (int i = 0; i < 3600 && cam.currentX == 0; i++)
			Run.frames(1);
		Assert.Equal(cam.splitPathOffset, cam.currentX);
		// Within 1.2 seconds the camera itself reaches the offset, to within 1, and the skier is
		// past it.
		Run.seconds(1.2f);
		Assert.Equal(cam.splitPathOffset, cam.transform.localPosition.x, 1);
		Assert.True(Run.player.transform.position.x > cam.splitPathOffset);
		// Four Simple2 patterns and one rejoin pattern are spawned on the easy path's x.
		Assert.Equal(4, patternsAt(easyX, "Simple2."));
		Assert.Equal(1, patternsAt(easyX, "SimpleSplitRejoinLeftPattern"));
		for (int i = 0; i < 3600 && cam.currentX != 0; i++)
			Run.frames(1);
		Run.seconds(1.2f);
		Assert.Equal(0, cam.transform.localPosition.x, 1);
		// Back on the main path at x 160, exactly one root pattern clone of any name must be in
		// range.
		Assert.Equal(1, patternsAt(160, ""));

		Player p = Run.player;
		// A speed-up sign 50 to the side of the skier leaves the percent at 1. The slow-down sign
		// gives 0.8, and a custom sign gives its own 0.6.
		below(30).AddComponent<SpeedUpSign>().transform.SetPosX(p.transform.position.x + 50);
		Run.frames(20);
		Assert.Equal(1, p.sectionSpeedPercent());
		below(30).AddComponent<SlowDownSign>();
		Run.frames(20);
		Assert.Equal(0.8f, p.sectionSpeedPercent());
		below(30).AddComponent<CustomSpeedSign>()._speedPercent = 0.6f;
		Run.frames(20);
		Assert.Equal(0.6f, p.sectionSpeedPercent());
	}

	// 14 Secrets
	[Fact]
	public void job14_secrets()
	{
		Run.scene("EndlessScene");
		// The Forest secret's prefab is built and registered under the path SecretScene spawns
		// from. It holds a tree at -100, the completion at -300 and the return at -400.
		GameObject pattern = Scenes.make("ForestSecretPattern", null, 0, 0);
		obstacle("Evergreen", pattern.transform, 0, -100);
		Scenes.make("Complete", pattern.transform, 0, -300).AddComponent<CompleteForestSecretMarker>();
		Scenes.make("Return", pattern.transform, 0, -400).AddComponent<ReturnFromSecretMarker>();
		Host.RegisterPrefab("SecretPrefabs/ForestSecretPattern", pattern);
		Run.seconds(2.5f);
		// The portal sits 40 below the skier and is given the fall transform and audio it needs.
		GameObject portal = below(40);
		Scenes.box(portal, 40, 20, true);
		ForestSecretPortal forest = portal.AddComponent<ForestSecretPortal>();
		forest._playerFallTransform = portal.transform;
		forest._goToSecretAudio = portal.AddComponent<AudioSource>();
		Run.seconds(2);
		Assert.Equal("SecretScene", Application.loadedLevelName);
		Assert.Equal(SecretManager.FOREST_SECRET, SecretManager.currentSecret);

		// The pattern's tree, at x 0, kills the skier, and the restart and menu buttons show.
		Run.seconds(2);
		Assert.True(Run.player.isDead());
		Assert.True(Run.find<tk2dTextMesh>("RestartButtonText").renderer.enabled);
		Assert.True(Run.find<tk2dTextMesh>("MenuButtonText").renderer.enabled);
		// After the restart tap, the first clone is destroyed and compares false, and a new clone
		// exists.
		GameObject first = GameObject.Find("ForestSecretPattern(Clone)");
		Run.click(160, 200);
		Assert.False(first);
		Assert.NotNull(GameObject.Find("ForestSecretPattern(Clone)"));
		Assert.False(SecretManager.hasCompletedForestSecret());
		// Holding right for four seconds avoids the tree and reaches the completion marker. The
		// return marker then leads to the menu.
		Run.seconds(4, KeyCode.RightArrow);
		Assert.False(Run.player.isDead());
		Assert.True(SecretManager.hasCompletedForestSecret());
		Run.seconds(2.5f);
		Assert.Equal("SkiMenuScene", Application.loadedLevelName);
		Run.frames(2);
		Assert.True(GameObject.Find("ForestSecretReward").renderer.enabled);

		// Totem Trials: a restart puts the pattern and the skier back as they started.
		SecretManager.currentSecret = SecretManager.TOTEM_TRIALS_SECRET;
		Application.LoadLevel("SecretScene");
		Run.frames(2);
		// The gap between the pattern and the skier at the start is compared after the restart, to
		// within 1.
		float gap = GameObject.Find("TotemTrialsSecretPattern(Clone)").transform.position.y - Run.player.transform.position.y;
		obstacle("Evergreen");
		Run.seconds(2);
		Assert.True(Run.player.isDead());
		Run.click(160, 200);
		Assert.Equal(gap, GameObject.Find("TotemTrialsSecretPattern(Clone)").transform.position.y - Run.player.transform.position.y, 1.0);
	}

	// 15 Time trial
	[Fact]
	public void job15_timeTrial()
	{
		Run.scene("SecretScene");
		Transform hud = GameObject.Find("tk2dCamera").transform;
		GameObject start = Scenes.make("StartSpeech", null, 160, 150);
		Scenes.box(start, 320, 10, true);
		TOTMSecretStartSpeechCollider startSpeech = Scenes.speech<TOTMSecretStartSpeechCollider>("StartSpeech", start, hud, "TimeTrialStart");
		// The timer starts at 100 and stops at -2000. Ten bushes lie between them, every 60 units
		// from -100 to -640, all at x 160.
		Scenes.make("StartSecretTimer", null, 160, 100).AddComponent<StartSecretTimerMarker>();
		for (int i = 0; i < 10; i++)
			Scenes.box(Scenes.make("Bush", null, 160, -100 - i * 60), 20, 20, true).gameObject.AddComponent<Bush>();
		Scenes.make("StopSecretTimer", null, 160, -2000).AddComponent<StopSecretTimerMarker>();
		GameObject end = Scenes.make("EndSpeech", null, 160, -2050);
		Scenes.box(end, 320, 10, true);
		TOTMSecretSpeechCollider endSpeech = Scenes.speech<TOTMSecretSpeechCollider>("End", end, hud, "TimeTrialEnd");
		TOTMSecretSpeechSuccessCollider success = Scenes.speech<TOTMSecretSpeechSuccessCollider>("Success", Scenes.make("Success", null, 0, 0), hud, "TimeTrialSuccess");
		success._rewardSpeech = Scenes.speech<SpeechCollider>("Reward", Scenes.make("Reward", null, 0, 0), hud, "TimeTrialReward");
		endSpeech._successSpeech = success;
		endSpeech._failureSpeech = Scenes.speech<TOTMSecretSpeechFailureCollider>("Failure", Scenes.make("Failure", null, 0, 0), hud, "TimeTrialFailure");
		// The failure speech's text mesh is renamed to EndSpeechTextMesh.
		endSpeech._failureSpeech._textMesh.name = "EndSpeechTextMesh";
		// The completion marker starts disabled. It is expected to be enabled only after the trial
		// is beaten.
		CompleteTOTMSecretMarker complete = Scenes.make("CompleteTopOfTheMountainSecretMarker", null, 160, -2100).AddComponent<CompleteTOTMSecretMarker>();
		complete.enabled = false;
		Scenes.button<TOTMSecretRetryButton>("TimeTrialRetryButton", hud, 100, 300, "Retry", false);
		Scenes.button<TOTMSecretReturnButton>("TimeTrialReturnButton", hud, 220, 300, "Return", false);
		SecretTimer timer = Run.find<SecretTimer>("SecretTimer");

		Run.seconds(2);
		tap();
		Run.seconds(2);
		Assert.Contains("10 seconds", startSpeech._textMesh.text);
		tap();
		// Fourteen seconds straight through the bushes is expected to fail with "Too slow".
		Run.seconds(14);
		tap();
		Run.seconds(1);
		Assert.Contains("Too slow", endSpeech._failureSpeech._textMesh.text);
		tap();
		// After a failure, the retry and return buttons show, and the completion stays disabled.
		Assert.True(Run.find<tk2dTextMesh>("TimeTrialRetryButtonText").renderer.enabled);
		Assert.True(Run.find<tk2dTextMesh>("TimeTrialReturnButtonText").renderer.enabled);
		Assert.False(complete.enabled);
		// Retry at 100,300, then holding right for nine seconds steers off the bushes' line and
		// beats the time.
		Run.click(100, 300);
		Run.seconds(9, KeyCode.RightArrow);
		tap();
		Run.seconds(1);
		Assert.Contains("beat the time", success._textMesh.text);
		Assert.True(complete.enabled);
		// Two more taps end the speeches, and the Top of the Mountain secret is marked complete.
		tap();
		Run.seconds(2);
		tap();
		Run.seconds(1);
		Assert.True(SecretManager.hasCompletedTopOfTheMountainSecret());
	}

	// 16 Speech
	[Fact]
	public void job16_speech()
	{
		Run.scene("EndlessScene");
		Run.seconds(4);
		// The speech trigger sits 30 below the skier and spans 320.
		GameObject host = below(30);
		Scenes.box(host, 320, 10, true);
		tk2dTextMesh text = Scenes.speech<SpeechCollider>("Speech", host, GameObject.Find("tk2dCamera").transform, "WhereIsMyBaby")._textMesh;
		AudioSource avalanche = Run.find<Avalanche>("Avalanche")._avalancheAudio;
		// When the speech starts, the skier stands and the avalanche sound stops.
		Run.frames(12);
		Assert.True(Run.player._standing);
		Assert.False(avalanche.isPlaying);
		// The text grows by one character per frame, so three frames add 3.
		int n = text.text.Length;
		Run.frames(3);
		Assert.Equal(n + 3, text.text.Length);
		Run.seconds(1);
		Assert.Equal("Oh no, I have lost my\nbaby!", text.text);
		// A tap on finished text starts the next line from its first character. A tap on partial
		// text shows the rest at once.
		tap();
		Assert.Equal("I", text.text);
		tap();
		Assert.Equal("If you find my little one on the slope, please bring it back to me.", text.text.Replace('\n', ' '));
		// The last tap clears the text, frees the skier and restarts the avalanche sound.
		tap();
		Assert.Equal("", text.text);
		Assert.False(Run.player._standing);
		Assert.True(avalanche.isPlaying);
	}

	// 17 Quests
	[Fact]
	public void job17_quests()
	{
		Run.scene("EndlessScene");
		Run.seconds(2.5f);
		// The list is compared in order.
		Assert.Equal(new[] { "attemptShredLordMountain", "surviveFor30Seconds", "makeItToTheForest" }, quests());
		// The Yeti Valley marker is expected not to count, since that quest is not current.
		below(30).AddComponent<QuestMarker>()._questMethodName = "completeAttemptShredLordMountain";
		below(30).AddComponent<QuestMarker>()._questMethodName = "completeMakeItToYetiValley";
		// A completed ironman run stops the run's time: skiing on does not count.
		below(30).AddComponent<BeginIronmanMarker>();
		below(30).AddComponent<CompleteIronmanMarker>();
		Run.seconds(1);
		Assert.Equal(1, PlayerPrefs.GetInt("attemptShredLordMountain"));
		Assert.Equal(0, PlayerPrefs.GetInt("makeItToYetiValley"));
		// Thirty seconds after the ironman completion and then a death still leave
		// surviveFor30Seconds undone.
		Run.seconds(30);
		GameObject tree = obstacle("Evergreen");
		Run.frames(20);
		Assert.True(Run.player.isDead());
		Assert.Equal(0, PlayerPrefs.GetInt("surviveFor30Seconds"));
		// The tree is removed so that the restarted run can last 32 seconds. The death that
		// follows completes the 30-second quest but not the 90-second one.
		Object.Destroy(tree);
		Run.click(160, 200);
		Run.seconds(32);
		Assert.Equal(0, PlayerPrefs.GetInt("surviveFor30Seconds"));
		obstacle("Evergreen");
		Run.frames(20);
		Assert.True(Run.player.isDead());
		Assert.Equal(1, PlayerPrefs.GetInt("surviveFor30Seconds"));
		Assert.Equal(0, PlayerPrefs.GetInt("surviveFor90Seconds"));
		// After a reload, completed quests are replaced: makeItToTheForest moves first, followed
		// by the two new ones.
		Application.LoadLevel("EndlessScene");
		Run.frames(2);
		Assert.Equal(new[] { "makeItToTheForest", "surviveFor90Seconds", "makeItToYetiValley" }, quests());
	}

	/// <summary>
	/// The ids of the current quests, in QuestManager's order.
	/// </summary>
	static string[] quests()
	{
		var ids = new System.Collections.Generic.List<string>();
		foreach (Quest q in QuestManager.currentQuests())
			ids.Add(q._id);
		return ids.ToArray();
	}

	/// <summary>
	/// Counts root objects whose names start with `name` and end in "(Clone)", at exactly x, and
	/// lower than 800 above the skier. An empty name counts every such clone.
	/// </summary>
	static int patternsAt(float x, string name)
	{
		int n = 0;
		foreach (Transform t in Object.FindObjectsOfType(typeof(Transform)) as Transform[])
			if (t.parent == null && t.name.StartsWith(name) && t.name.EndsWith("(Clone)") && t.position.x == x && t.position.y < Run.player.transform.position.y + 800)
				n++;
		return n;
	}

	/// <summary>
	/// A bare object dy below the skier, at its x. Callers add the component they need.
	/// </summary>
	static GameObject below(float dy)
	{
		Vector3 at = Run.player.transform.position;
		return Scenes.make("Marker", null, at.x, at.y - dy);
	}

	/// <summary>
	/// An unlock NPC 40 below the skier, at its x.
	/// </summary>
	static UnlockerNPC unlocker()
	{
		Vector3 at = Run.player.transform.position;
		return Content.unlocker(at.x, at.y - 40);
	}

	// A tap away from every button: it completes or advances a speech.
	static void tap()
	{
		Run.click(160, 40);
	}

	/// <summary>
	/// Returns the skier's drop over 30 frames, which also advances the run by those frames.
	/// </summary>
	static float stride(Player p)
	{
		float y = p.transform.position.y;
		Run.frames(30);
		return y - p.transform.position.y;
	}

	/// <summary>
	/// Places an Evergreen-style obstacle 30 below the skier, at its x.
	/// </summary>
	static GameObject obstacle(string name)
	{
		Vector3 at = Run.player.transform.position;
		return obstacle(name, null, at.x, at.y - 30);
	}

	/// <summary>
	/// A sprite named after its own sprite, with a 20 by 20 box, the flag false and an Obstacle.
	/// </summary>
	static GameObject obstacle(string name, Transform parent, float x, float y)
	{
		GameObject o = Scenes.sprite(name, parent, x, y, name).gameObject;
		Scenes.box(o, 20, 20, false);
		o.AddComponent<Obstacle>();
		return o;
	}
}
