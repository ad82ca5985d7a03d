// Tests of jobs 1 to 8: the menu, the tutorial, steering, choosing a section, the run, hazards, pinecones, the shop.
using UnityEngine;
using Xunit;

/// <summary>
/// Each test starts its scene with Run.scene and then drives it with timed frames, key presses and
/// clicks at screen points. The helpers at the end place objects relative to the skier's current
/// position.
/// </summary>
public class JobTests1to8
{
	// 1 Start and menu
	[Fact]
	public void job01_startAndMenu()
	{
		Run.scene("SkiMenuScene", false);
		// Under a network error, two frames after starting the menu with the second argument
		// false, the game is expected in WelcomeScene and not connected.
		GooglePlayConnection.ResultCode = GP_ConnectionResultCode.NETWORK_ERROR;
		Run.frames(2);
		Assert.Equal("WelcomeScene", Application.loadedLevelName);
		Assert.False(BFGooglePlayConnectionManager.isConnected);

		Run.scene("SkiMenuScene");
		// The record and the Forest secret are set before the menu's first 1.2 seconds run, so the
		// menu shows them. The record text ends in "ft." with a period.
		PlayerState.setRecordDistance(1234);
		SecretManager.setCompletedForestSecret(true);
		GameObject totem = GameObject.Find("TotemTrialsSecretReward");
		Run.seconds(1.2f);
		Assert.Equal("SkiMenuScene", Application.loadedLevelName);
		Assert.Equal("1234ft.", Run.find<tk2dTextMesh>("RecordMesh").text);
		Assert.Equal(0f, Run.find<tk2dSprite>("LevelFadeSprite").color.a);
		Assert.True(BFGooglePlayConnectionManager.isConnected);
		// The Forest reward is shown and collidable. The Top of the Mountain and Yeti Valley
		// rewards are not.
		Assert.True(GameObject.Find("ForestSecretReward").renderer.enabled);
		Assert.True(GameObject.Find("ForestSecretReward").collider.enabled);
		Assert.False(GameObject.Find("TOTMSecretReward").renderer.enabled);
		Assert.False(GameObject.Find("TOTMRewardCollider").collider.enabled);
		Assert.False(GameObject.Find("YetiValleySecretReward").collider.enabled);
		Assert.False(totem.activeSelf);
	}

	// 2 Tutorial
	[Fact]
	public void job02_tutorial()
	{
		Run.scene("WelcomeScene", false);
		Run.frames(30);
		Transform player = Run.player.transform;
		tk2dSprite left = Run.find<tk2dSprite>("LeftDirectionButton"), right = Run.find<tk2dSprite>("RightDirectionButton");
		// The skier holds at y -100 until the first click. After 2.1 seconds it must be below
		// -110.
		Assert.Equal(-100f, player.position.y);
		Run.click(160, 240);
		Run.seconds(2.1f);
		Assert.True(player.position.y < -110);
		Assert.Equal(1f, left.color.a);
		Assert.Equal(1f, right.color.a);
		// Holding the left arrow shows the left button down and the right one up.
		Run.frames(1, KeyCode.LeftArrow);
		Assert.Equal("tutorialButton_left_down", left.CurrentSprite.name);
		Assert.Equal("tutorialButton_right_up", right.CurrentSprite.name);
		// A mouse hold at x 250 acts as steering right and swaps the two button sprites.
		Host.SetInput(new Vector3(250, 200, 0), KeyCode.Mouse0);
		Host.Frame();
		Assert.Equal("tutorialButton_left_up", left.CurrentSprite.name);
		Assert.Equal("tutorialButton_right_down", right.CurrentSprite.name);
		Run.frames(1);

		InstructionButtons instructions = Run.find<InstructionButtons>("InstructionButtons");
		// The coroutine is started directly. The instruction sprites must show before any frame
		// runs and be hidden again after 3.1 seconds.
		instructions.StartCoroutine(instructions.showInstructions());
		Assert.True(instructions._leftSprite.renderer.enabled && instructions._rightSprite.renderer.enabled);
		Run.seconds(3.1f);
		Assert.False(instructions._leftSprite.renderer.enabled || instructions._rightSprite.renderer.enabled);
		// hideInstructions also hides the tutorial's direction buttons.
		instructions.hideInstructions();
		Assert.False(left.renderer.enabled || right.renderer.enabled);

		// The tap at 290,455 is the pause tap also used in job 12. The second tap is expected to
		// finish the tutorial and reach the menu within two frames.
		Run.click(290, 455);
		Run.click(160, 250);
		Run.frames(2);
		Assert.True(PlayerState.hasFinishedTutorial());
		Assert.Equal("SkiMenuScene", Application.loadedLevelName);
	}

	// 3 Steering and jumping
	[Fact]
	public void job03_steeringAndJumping()
	{
		Run.scene("EndlessScene");
		// The skier does not start moving until roughly two seconds have passed.
		Run.seconds(2.5f);
		Player p = Run.player;
		SlalomCam cam = Run.find<SlalomCam>("tk2dCamera");
		float x = p.transform.position.x;
		Run.seconds(0.3f, KeyCode.LeftArrow);
		Assert.True(p.transform.position.x < x - 5);
		x = p.transform.position.x;
		Run.seconds(0.5f, KeyCode.RightArrow);
		Assert.True(p.transform.position.x > x + 5);
		x = p.transform.position.x;
		// A mouse hold at x 40 steers left, as the left arrow does.
		Host.SetInput(new Vector3(40, 100, 0), KeyCode.Mouse0);
		Host.Frames(30);
		Assert.True(p.transform.position.x < x - 5);
		// Held for two seconds, steering stops at the camera's border, matching it to 2 decimal
		// places.
		Run.seconds(2, KeyCode.RightArrow);
		Assert.Equal(cam.rightBorderX(), p.transform.position.x, 2);
		Run.seconds(2, KeyCode.LeftArrow);
		Assert.Equal(cam.leftBorderX(), p.transform.position.x, 2);

		// The first press of both arrows does not crouch. After 0.3 seconds with no keys, a second
		// press of both does.
		Run.seconds(0.3f, KeyCode.LeftArrow, KeyCode.RightArrow);
		Assert.False(p._crouching);
		Run.seconds(0.3f);
		Run.seconds(0.3f, KeyCode.LeftArrow, KeyCode.RightArrow);
		Assert.True(p._crouching);
		Assert.False(p._jumping);
		// One frame without keys turns the crouch into a jump. The jump is over within 0.6
		// seconds.
		Run.frames(1);
		Assert.False(p._crouching);
		Assert.True(p._jumping);
		Run.seconds(0.6f);
		Assert.False(p._jumping);
	}

	// 4 Choosing a section
	[Fact]
	public void job04_choosingASection()
	{
		Run.scene("SkiMenuScene");
		Run.frames(2);
		tk2dTextMesh forest = GameObject.Find("LevelSelection3").GetComponentInChildren<tk2dTextMesh>();
		// A gray label marks the Forest as locked.
		Assert.Equal(Color.gray, forest.color);
		Run.click(290, 455);
		// While paused, a tap at 260,50 unlocks the Forest and completes the Totem Trials secret;
		// a tap at 60,50 undoes both. The tap at 160,300 resumes play, which the time scale of 1
		// confirms.
		Run.click(260, 50);
		Assert.True(ScenePreferences.hasUnlockedForest());
		Assert.True(SecretManager.hasCompletedTotemTrialsSecret());
		Assert.Equal(Color.white, forest.color);
		Assert.True(GameObject.Find("TOTMSecretReward").renderer.enabled);
		Run.click(60, 50);
		Assert.False(ScenePreferences.hasUnlockedTotemTrials());
		Assert.False(SecretManager.hasCompletedForestSecret());
		Assert.Equal(Color.gray, forest.color);
		Assert.False(GameObject.Find("TOTMSecretReward").renderer.enabled);
		Run.click(160, 300);
		Assert.Equal(1f, Time.timeScale);

		// With the skier moved to x 208, four seconds in the menu leave the scene unchanged while
		// the skier descends below 130.
		Run.player.transform.SetPosX(208);
		Run.seconds(4);
		Assert.Equal("SkiMenuScene", Application.loadedLevelName);
		Assert.True(Run.player.transform.position.y < 130);

		Run.scene("SkiMenuScene");
		// When the menu moves on to EndlessScene, the section has been reset to BEGINNING, even
		// though Forest was set before.
		ScenePreferences.currentSection = ScenePreferences.FOREST;
		Run.seconds(4);
		Assert.Equal("EndlessScene", Application.loadedLevelName);
		Assert.Equal(ScenePreferences.BEGINNING, ScenePreferences.currentSection);
	}

	// 5 The run
	[Fact]
	public void job05_theRun()
	{
		Run.scene("EndlessScene");
		// The section is set before the first frame, so the run's first frame already uses it: the
		// meter starts at 1120ft, and the Forest intro and shop patterns are spawned.
		ScenePreferences.currentSection = ScenePreferences.FOREST;
		Scenes.make("TotemTrialsLight", null, 160, -2000).AddComponent<TotemTrialsLightTrigger>();
		Transform player = Run.player.transform, cam = GameObject.Find("tk2dCamera").transform;
		Transform marker = GameObject.Find("LevelMeterMarker").transform;
		tk2dTextMesh meter = Run.find<tk2dTextMesh>("DistanceMeter");
		Run.frames(1);
		Assert.Equal("1120ft", meter.text);
		Assert.NotNull(GameObject.Find("ForestIntroPattern(Clone)"));
		Assert.NotNull(GameObject.Find("ForestUnlockShop(Clone)"));
		float markerY = marker.localPosition.y;
		Run.seconds(1.5f);
		// After 1.5 seconds the skier is still held at -100 while the camera pans.
		Assert.Equal(-100f, player.position.y);
		// While the camera pans the avalanche comes on at the section's speed (260 a second at 80%).
		Assert.Equal(800 - 91 * 260 * 0.8f / 60, GameObject.Find("Avalanche").transform.position.y, 0.1);
		Run.seconds(1);
		Assert.True(player.position.y < -100);
		// Once moving, the camera is expected 320 below the skier, within 1.
		Assert.Equal(player.position.y - 320, cam.position.y, 1);
		Assert.Equal(Color.white, RenderSettings.ambientLight);
		Run.seconds(5);
		Assert.Null(GameObject.Find("ForestIntroPattern(Clone)"));
		Assert.NotNull(GameObject.Find("ForestUnlockShop(Clone)"));
		// At least one of the five Forest1 patterns must have been spawned.
		Assert.Contains(new[] { 1, 2, 3, 4, 5 }, n => GameObject.Find("Forest1." + n + "(Clone)") != null);
		// The meter counts 15 units of descent per foot from 1120. At y -1600 that is 1500 / 15 =
		// 100, giving 1220, checked to within 1 foot.
		int feet = 1120 + (int)((-100 - player.position.y) / 15);
		Assert.InRange(int.Parse(meter.text.Replace("ft", "")), feet - 1, feet + 1);
		Assert.True(marker.localPosition.y < markerY);
		Assert.True(cam.position.y < -2000);
		Assert.Equal(Run.find<AmbientLightManager>("Manager").totemAmbient, RenderSettings.ambientLight);

		Transform shake = GameObject.Find("ShakeContainer").transform;
		bool shook = false;
		// S is pressed once. The loop then runs up to 600 frames until the skier dies, noting
		// whether the shake container ever left x 0.
		Run.frames(1, KeyCode.S);
		for (int i = 0; i < 600 && !Run.player.isDead(); i++)
		{
			Run.frames(1);
			shook |= shake.position.x != 0;
		}
		Assert.True(shook);
		Assert.True(Run.player.isDead());
		Assert.StartsWith("PlayerTrip", GameObject.Find("PlayerSprite").GetComponent<tk2dSpriteAnimator>().CurrentClip.name);
	}

	// 6 Hazards
	[Fact]
	public void job06_hazards()
	{
		Run.scene("EndlessScene");
		Run.seconds(4.5f);
		Player p = Run.player;
		AudioPlayer audio = Run.find<AudioPlayer>("AudioPlayer");
		// Each speed() call also advances one frame, so every measurement moves the run forward.
		float full = speed();
		// Passing through the gate's opening lowers the gate sound's pitch and leaves the speed
		// unchanged to 3 decimals.
		gate(0);
		Run.frames(15);
		Assert.True(audio._goThroughGateAudio.pitch < 1);
		Assert.Equal(full, speed(), 3);
		// An opening 100 to the side is a missed gate. The miss sound plays, the thumbs-down
		// shows, and the speed falls below 60%.
		GameObject missed = gate(100);
		Run.frames(15);
		Assert.True(audio._missGateAudio.isPlaying);
		Assert.True(missed.transform.FindChild("ThumbsDown").renderer.enabled);
		Assert.True(speed() < full * 0.6f);
		Run.seconds(3);
		thing<Bush>("Bush", 0, 40, 40, 10);
		Run.frames(15);
		Assert.True(speed() < full * 0.6f);
		Run.seconds(3);
		// Ice adds a boost effect under the skier. The boost fades: after 1.5 seconds the speed is
		// more than 10% lower than the boosted speed.
		thing<Ice>("Ice", 0, 40, 40, 10);
		Run.frames(15);
		float boosted = speed();
		Assert.NotNull(p.transform.FindChild("SpeedBoostEffect(Clone)"));
		Run.seconds(1.5f);
		Assert.True(boosted > speed() * 1.1f);
		Run.seconds(1.5f);
		// An Obstacle named Rubber is expected not to kill or fell the skier. Instead it leaves
		// the skier invincible and below half speed.
		thing<Obstacle>("Rubber", 0, 40, 40, 10);
		Run.frames(15);
		Assert.False(p.isDead() || p.isFalling());
		Assert.True(p._invincible);
		Assert.True(speed() < full * 0.5f);

		// Each hazard gets a fresh scene. A Rock first gives the PlayerTripRight clip without
		// death, and the skier is dead one second later. A Ravine, which is wider, gives
		// RavineFall; the others give PlayerCollide.
		foreach (string name in new[] { "Evergreen", "Yeti", "Totem", "Rock", "Ravine" })
		{
			Run.scene("EndlessScene");
			Run.seconds(2.5f);
			if (name == "Ravine")
				thing<Ravine>(name, 0, 40, 60, 10);
			else
				thing<Obstacle>(name, 0, 40, 40, 10);
			Run.seconds(1);
			Assert.True(Run.player.isDead() || name == "Rock", name);
			Assert.Equal(name == "Rock" ? "PlayerTripRight" : name == "Ravine" ? "RavineFall" : "PlayerCollide",
				GameObject.Find("PlayerSprite").GetComponent<tk2dSpriteAnimator>().CurrentClip.name);
			Run.seconds(1);
			Assert.True(Run.player.isDead(), name);
		}
	}

	// 7 Pinecones
	[Fact]
	public void job07_pinecones()
	{
		Run.scene("EndlessScene");
		Run.seconds(2.5f);
		// Only the pinecone on the skier's line is collected and destroyed, so it then compares as
		// null; the one 100 to the side stays.
		GameObject on = thing<Pinecone>("Pinecone", 0, 60, 10, 10);
		GameObject off = thing<Pinecone>("Pinecone", 100, 60, 10, 10);
		Run.seconds(2);
		Assert.Equal("1", Run.find<tk2dTextMesh>("PineconeCount").text);
		Assert.True(on == null);
		Assert.True(off != null);
	}

	// 8 Shop
	[Fact]
	public void job08_shop()
	{
		Run.scene("EndlessScene");
		Run.seconds(2.5f);
		for (int i = 0; i < 3; i++)
			thing<Pinecone>("Pinecone", 0, 30 + 20 * i, 10, 10);
		GameObject keeper = thing<ShopKeeper>("ShopKeeper", 0, 150, 300, 10);
		// The three items cost 2, 5 and 0.
		ShopButton helmet = Content.shopButton(keeper.transform, -100, "Helmet", 2), propeller = Content.shopButton(keeper.transform, 0, "Propeller", 5), tuneUp = Content.shopButton(keeper.transform, 100, "Tune Up", 0);
		ExitShopButton exit = Scenes.button<ExitShopButton>("ExitShopButton", keeper.transform, 0, -60, "Exit", false);
		PlayerItems items = Run.find<PlayerItems>("PlayerItems");
		tk2dTextMesh count = Run.find<tk2dTextMesh>("PineconeCount");
		Transform player = Run.player.transform;
		// By now the skier is stopped at the shop: ten more frames leave its height unchanged.
		Run.seconds(4);
		float y = player.position.y;
		Run.frames(10);
		Assert.Equal(y, player.position.y);
		Assert.True(helmet.renderer.enabled && exit.renderer.enabled);
		Assert.True(Run.find<AudioPlayer>("AudioPlayer")._shopMusic.isPlaying);
		Assert.Equal("3", count.text);
		// Two taps on the helmet buy it once (3 - 2 = 1). The propeller, at 5, is then refused,
		// and the count stays 1.
		Run.tapOn(helmet);
		Run.tapOn(helmet);
		Run.tapOn(propeller);
		Assert.Equal("1", count.text);
		Assert.True(items.hasCollisionSurvival());
		Assert.False(items.hasTripSurvival());
		// Four taps on the free tune-up give only 3 tune-ups.
		for (int i = 0; i < 4; i++)
			Run.tapOn(tuneUp);
		Assert.Equal(3, items.numTuneUps());
		Assert.Equal("1", count.text);
		Run.tapOn(exit);
		Assert.False(helmet.renderer.enabled || exit.renderer.enabled);
		Run.frames(10);
		Assert.True(player.position.y < y);

		// A shop in a scene without an avalanche.
		Application.LoadLevel("SecretScene");
		Run.frames(2);
		keeper = thing<ShopKeeper>("ShopKeeper", 0, 150, 300, 10);
		exit = Scenes.button<ExitShopButton>("ExitShopButton", keeper.transform, 0, -60, "Exit", false);
		Run.seconds(4);
		Assert.True(exit.renderer.enabled);
	}

	/// <summary>
	/// Puts a sprite at dx across from the skier and `below` units under it. The object's name
	/// doubles as the sprite's name. It has a w by h box with the flag true and component T.
	/// </summary>
	static GameObject thing<T>(string name, float dx, float below, float w, float h) where T : Component
	{
		Vector3 p = Run.player.transform.position;
		tk2dSprite s = Scenes.sprite(name, null, p.x + dx, p.y - below, name);
		Scenes.box(s.gameObject, w, h, true);
		s.gameObject.AddComponent<T>();
		return s.gameObject;
	}

	// A gate across the path, its opening dx from the skier.
	static GameObject gate(float dx)
	{
		Vector3 p = Run.player.transform.position;
		// The gate structure sits 40 below the skier. Its translucent bar is 60 wide and carries
		// GateTranslucent, and its thumbs-down sprite starts hidden.
		GameObject g = Scenes.make("GateStructure", null, p.x, p.y - 40);
		Scenes.box(Scenes.sprite("GateTranslucent", g.transform, dx, 0, "GateTranslucent").gameObject, 60, 6, true).gameObject.AddComponent<GateTranslucent>();
		Scenes.sprite("ThumbsDown", g.transform, dx, 20, "ThumbsDown").renderer.enabled = false;
		g.AddComponent<GateStructure>();
		return g;
	}

	/// <summary>
	/// Returns how far the skier dropped in one frame, which advances the run by that frame. The
	/// value is per frame, not per second.
	/// </summary>
	static float speed()
	{
		float y = Run.player.transform.position.y;
		Run.frames(1);
		return y - Run.player.transform.position.y;
	}
}
