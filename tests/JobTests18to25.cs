// Jobs 18 to 25: ironman and achievements, the mountain's end, credits, sound, cheats, analytics, Google Play sign-in, MD5.
using System.Security.Cryptography;
using System.Text;
using UnityEngine;
using Xunit;

/// <summary>
/// Each Fact starts a scene with Run.scene, then moves time forward with Run.frames or Run.seconds.
/// Markers, pinecones and trees are placed at fixed negative heights, so the descending skier meets
/// them in order of depth.
/// </summary>
public class JobTests18to25
{
	/// <summary>
	/// Adds a bare object at x 160 and height y, with no parent, and puts component T on it. Tests
	/// use it for markers the skier triggers when it passes that height.
	/// </summary>
	static T add<T>(string name, float y) where T : Component
	{
		return Scenes.make(name, null, 160, y).AddComponent<T>();
	}

	/// <summary>
	/// A pickup with a 16 by 16 box. Its flag is true, as for the other pickups and markers in
	/// these tests; obstacles pass false.
	/// </summary>
	static void pinecone(float y)
	{
		GameObject p = Scenes.sprite("Pinecone", null, 160, y, "Pinecone/0").gameObject;
		Scenes.box(p, 16, 16, true);
		p.AddComponent<Pinecone>();
	}

	/// <summary>
	/// An obstacle with a 20 by 20 box and the flag false. Job 21 expects the skier to die on it,
	/// and job 23 expects "KilledBy:Tree" from it.
	/// </summary>
	static void tree(float y)
	{
		GameObject t = Scenes.sprite("Evergreen", null, 160, y, "Tree_Lg/0").gameObject;
		Scenes.box(t, 20, 20, false);
		t.AddComponent<Obstacle>();
	}

	/// <summary>
	/// Checks only whether some recorded event has this exact name. The count and order of events
	/// are not checked.
	/// </summary>
	static bool hasEvent(string name)
	{
		return GA.Events.Exists(e => e.name == name);
	}

	// 18 Ironman and achievements
	[Fact]
	public void job18_ironmanAndAchievements()
	{
		Run.scene("SkiMenuScene");
		Run.frames(1);
		Application.LoadLevel("EndlessScene");
		Run.frames(1);
		// The order of depths matters: the ironman run begins at -120, the Forest is reached at
		// -200, and the pinecone at -250 falls inside the run. The run completes at -400, the same
		// depth as the mountain's completion.
		add<BeginIronmanMarker>("BeginIronman", -120);
		add<ReachForestAchievementMarker>("ReachForest", -200);
		pinecone(-250);
		add<CompleteIronmanMarker>("CompleteIronman", -400);
		add<CompleteMountainAchievementMarker>("CompleteMountain", -400);
		Run.seconds(4);
		GooglePlayManager gp = GooglePlayManager.instance;
		// The ironman time is checked only against a range, not an exact value.
		Assert.InRange(gp.BestScores["leaderboard_ironman_time"], 1000, 3000);
		Assert.Equal(1, gp.BestScores["leaderboard_ironman_pine_cones"]);
		// Assert.Equal compares the sequence, so the unlock order is fixed. One CompleteIronman
		// marker is expected to unlock both the ironman and the hardcore ironman achievements.
		Assert.Equal(new[] { "ACHIEVEMENT_ID_REACH_FOREST", "ACHIEVEMENT_ID_COMPLETE_IRONMAN", "ACHIEVEMENT_ID_COMPLETE_HARDCORE_IRONMAN", "ACHIEVEMENT_ID_COMPLETE_MOUNTAIN" }, gp.UnlockedAchievements);
		Assert.True(hasEvent("CompleteMountain:IronmanHardcore"));
		// A second completion is placed 60 below the skier with no new BeginIronman. It should log
		// the "Regular" event, and the achievement count should stay at 4, with no duplicate.
		add<CompleteIronmanMarker>("CompleteIronman", Run.player.transform.position.y - 60);
		Run.seconds(1);
		Assert.True(hasEvent("CompleteMountain:Regular"));
		Assert.Equal(4, gp.UnlockedAchievements.Count);
	}

	// 19 End of the mountain
	[Fact]
	public void job19_endOfTheMountain()
	{
		Run.scene("EndlessScene");
		// The section is set and then the scene is loaded again, so the run starts in the Forest
		// section.
		ScenePreferences.currentSection = ScenePreferences.FOREST;
		Application.LoadLevel("EndlessScene");
		Run.frames(1);
		pinecone(-150);
		add<EndOfGameMarker>("EndOfGame", -320);
		Run.seconds(5.5f);
		MountainCompleteUI ui = Object.FindObjectOfType(typeof(MountainCompleteUI)) as MountainCompleteUI;
		float t = Run.find<TimeManager>("Manager").secondsElapsed();
		// The expected text is minutes:seconds.hundredths. For t = 65.437: 65 / 60 = 1, 65 % 60 =
		// 5, and (int)6543.7 % 100 = 43, which gives "1:05.43".
		Assert.Equal(string.Format("{0}:{1:00}.{2:00}", (int)t / 60, (int)t % 60, (int)(t * 100) % 100), ui._timeText.text);
		Assert.Equal("1", ui._pineconeText.text);
		Assert.Equal("LevelSelect_Full/1", ui._startZoneSprite.CurrentSprite.name);
		Assert.False(ui._continueText.renderer.enabled);
		// The first click does not reveal the continue prompt at once; it is expected to be
		// visible 5 seconds later. The second click leads to FinalScene within 2.1 seconds.
		Run.click(160, 240);
		Run.seconds(5);
		Assert.True(ui._continueText.renderer.enabled);
		Run.click(160, 240);
		Run.seconds(2.1f);
		Assert.Equal("FinalScene", Application.loadedLevelName);
		Run.seconds(5);
		float y = Run.player.transform.position.y;
		Assert.True(y < -300);
		SpeechCollider speech = Run.find<SpeechCollider>("Speech");
		Assert.Equal("You made it all the way\ndown the mountain!", speech._textMesh.text);
		Run.click(160, 240);
		Run.seconds(2);
		// The speech advances on a click while the skier's height stays exactly the same.
		Assert.StartsWith("What a ride.", speech._textMesh.text);
		Assert.Equal(y, Run.player.transform.position.y);
		Run.click(160, 240);
		// No frame runs between the click and this check, so the text background must hide during
		// the click itself.
		Assert.False(speech._textBackgroundSprite.renderer.enabled);
		Run.seconds(2.1f);
		Assert.Equal("CreditsScene", Application.loadedLevelName);
	}

	// 20 Credits
	[Fact]
	public void job20_credits()
	{
		Run.scene("CreditsScene");
		Run.seconds(1);
		Transform credits = GameObject.Find("Credits").transform;
		// After one second the credits are expected between -160 and -120. This checks that they
		// scroll but allows for frame timing.
		Assert.InRange(credits.position.y, -160f, -120f);
		GameObject prompt = GameObject.Find("ContinueText");
		Run.click(160, 240);
		Assert.True(prompt.renderer.enabled);
		// The first click only shows the prompt; the scene must still be CreditsScene two seconds
		// later. The second click leaves for the menu.
		Run.seconds(2);
		Assert.Equal("CreditsScene", Application.loadedLevelName);
		Run.click(160, 240);
		Run.seconds(1.1f);
		Assert.Equal("SkiMenuScene", Application.loadedLevelName);

		Run.scene("CreditsScene");
		// Escape returns to the menu within the same single frame.
		Run.frames(1, KeyCode.Escape);
		Assert.Equal("SkiMenuScene", Application.loadedLevelName);
	}

	// 21 Music and sound
	[Fact]
	public void job21_musicAndSound()
	{
		Run.scene("EndlessScene");
		Run.frames(1);
		AudioPlayer audio = Run.find<AudioPlayer>("AudioPlayer");
		Assert.True(audio._music.isPlaying);
		// The skier passes the music marker at -150, the pinecone at -300 and the tree at -600.
		// The timings below follow that order.
		add<ForestMusicMarker>("ForestMusic", -150);
		pinecone(-300);
		tree(-600);
		Run.seconds(3.9f);
		Assert.True(audio._forestMusic.isPlaying);
		Assert.False(audio._music.isPlaying);
		// The plain music is expected to be stopped and also faded to volume 0, to 2 decimal
		// places.
		Assert.Equal(0, audio._music.volume, 2);
		Assert.True(Run.player.GetComponentInChildren<PlayerAudio>()._pineconePickupAudio.isPlaying);
		// Hitting the tree ends the run and starts the victory music. The forest music fades out
		// after it, and then the victory music gives way to the game over music.
		Run.seconds(1);
		Assert.True(Run.player.isDead());
		Assert.True(audio._victoryMusic.isPlaying);
		Run.seconds(1.1f);
		Assert.False(audio._forestMusic.isPlaying);
		Run.seconds(1);
		Assert.False(audio._victoryMusic.isPlaying);
		Assert.True(audio._gameOverMusic.isPlaying);
	}

	// 22 Cheats
	[Fact]
	public void job22_cheats()
	{
		Run.scene("EndlessScene");
		Run.seconds(3);
		Player player = Run.player;
		Run.frames(1, KeyCode.C);
		Assert.True(player._invincible);
		// Each press of Alpha2 toggles the time scale between 2 and 1. Every check comes after one
		// more frame with no key held.
		Run.frames(1, KeyCode.Alpha2);
		Run.frames(1);
		Assert.Equal(2f, Time.timeScale);
		Run.frames(1, KeyCode.Alpha2);
		Run.frames(1);
		Assert.Equal(1f, Time.timeScale);
		// After S and four seconds, the skier is expected to stop descending: its height must not
		// change over the next half second.
		Run.frames(1, KeyCode.S);
		Run.seconds(4);
		float y = player.transform.position.y;
		Run.seconds(0.5f);
		Assert.Equal(y, player.transform.position.y);
		// Y switches to Yeti Valley and reloads within that frame. The old Player then compares as
		// null, and the new Player starts without the invincibility cheat.
		Run.frames(1, KeyCode.Y);
		Assert.Equal(ScenePreferences.YETI_VALLEY, ScenePreferences.currentSection);
		Assert.True(player == null);
		Assert.False(Run.player._invincible);
	}

	// 23 Analytics
	[Fact]
	public void job23_analytics()
	{
		Run.scene("EndlessScene");
		pinecone(-150);
		// The analytic is passed after the one pinecone at -150, so the count it records for the
		// Forest is expected to be 1.
		add<SectionPineconeAnalytic>("ForestPinecones", -200).sectionName = "Forest";
		add<CompleteForestSecretMarker>("ForestSecretDone", -250);
		tree(-400);
		Run.seconds(5);
		// Find returns the first event with this name; its value is the pinecone count at the
		// analytic.
		Assert.Equal(1f, GA.Events.Find(e => e.name == "SectionStartPineconeCounts:Forest").value);
		Assert.True(hasEvent("CompletedSecret:Forest"));
		Assert.True(hasEvent("PlayerDied"));
		Assert.True(hasEvent("KilledBy:Tree"));
	}

	// 24 Google Play connection
	[Fact]
	public void job24_googlePlayConnection()
	{
		Run.scene("SkiMenuScene");
		Run.frames(1);
		Assert.True(BFGooglePlayConnectionManager.isConnected);
		// A single cancel disconnects but does not yet record a cancelled connection.
		GooglePlayConnection.ResultCode = GP_ConnectionResultCode.CANCELED;
		LeaderboardManager.authenticate();
		Assert.False(BFGooglePlayConnectionManager.isConnected);
		Assert.False(BFGooglePlayConnectionManager.canceledConnection);
		// A SIGN_IN_REQUIRED result followed by a cancel stores canceledConnectionKey as 1.
		GooglePlayConnection.ResultCode = GP_ConnectionResultCode.SIGN_IN_REQUIRED;
		LeaderboardManager.authenticate();
		GooglePlayConnection.ResultCode = GP_ConnectionResultCode.CANCELED;
		LeaderboardManager.authenticate();
		Assert.Equal(1, PlayerPrefs.GetInt("canceledConnectionKey"));
		// Even with SUCCESS set, the stored cancel keeps the reloaded menu from connecting.
		GooglePlayConnection.ResultCode = GP_ConnectionResultCode.SUCCESS;
		Application.LoadLevel("SkiMenuScene");
		Run.frames(2);
		Assert.False(BFGooglePlayConnectionManager.isConnected);
	}

	// 25 MD5
	[Fact]
	public void job25_md5()
	{
		Run.scene("SkiMenuScene");
		// Fixed known digests check that the output is lowercase hex with no separators.
		Assert.Equal("d41d8cd98f00b204e9800998ecf8427e", MD5Wrapper.Md5Sum(""));
		Assert.Equal("900150983cd24fb0d6963f7d28e17f72", MD5Wrapper.Md5Sum("abc"));
		// A string with non-ASCII characters is checked against .NET's MD5 over its UTF-8 bytes.
		// So Md5Sum must hash UTF-8 and produce lowercase hex.
		string s = "Schnee über Gipfel ❄";
		Assert.Equal(System.Convert.ToHexString(MD5.HashData(Encoding.UTF8.GetBytes(s))).ToLowerInvariant(), MD5Wrapper.Md5Sum(s));
	}
}
