// The scenes' skeletons, as the Unity editor would have saved them: the objects the game's scripts
// look up by name, with the components and Inspector values they read, on a 320x480 screen whose
// camera sits at the bottom-left. Level content (gates, trees, shops, NPCs) comes from prefabs,
// which stay blank placeholders; whoever runs or tests a job adds the content it needs.
using System.Collections.Generic;
using System.Reflection;
using UnityEngine;

/// <summary>
/// Scenes are built in code here, and nearly every object gets the exact name the game's scripts
/// look up: ButtonManager and LevelMeter find objects such as "DistanceMeter" and "Manager" by
/// name, and SpeechCollider finds "Player", "AudioPlayer" and "PauseButton" the same way. Renaming
/// an object breaks those lookups.
/// </summary>
public static class Scenes
{
	/// <summary>
	/// The layer number that build registers under "SecretReward". The four reward sprites and the
	/// TOTM reward collider are put on it. It is public so content added by runs can use the same
	/// layer.
	/// </summary>
	public const int SECRET_REWARD_LAYER = 9;
	/// <summary>
	/// The camera's z. HUD objects are camera children made at local z 0, so while ShakeContainer
	/// rests they end up at world z -10. That is lower than objects placed at z 0, and
	/// ButtonManager prefers the lower z when button colliders overlap.
	/// </summary>
	const float HUD_Z = -10;

	/// <summary>
	/// Program hands this to Host as the scene loader, so it runs on each scene load. The clip
	/// library and the layer name are set up first, then the named scene is built. A name missing
	/// from the switch gets only those two steps and no objects.
	/// </summary>
	public static void build(string scene)
	{
		// Registers the trip, collision and penguin-jump clips as play-once clips. Other clip
		// names used below, such as PlayerStart or Helicopter, are not registered here.
		tk2dSpriteAnimator.SetLibrary(
			once("PlayerTripLeft"), once("PlayerTripRight"), once("PlayerCollide"),
			once("PlayerPropellerTrip_L"), once("PlayerPropellerTrip_R"),
			once("PlayerPropellerTrip_LH"), once("PlayerPropellerTrip_RH"), once("PenguinJump"));
		// Registered on every build, so the name maps to SECRET_REWARD_LAYER in whichever scene is
		// loaded.
		Host.NameLayer("SecretReward", SECRET_REWARD_LAYER);
		switch (scene)
		{
			case "SkiMenuScene": skiMenu(); break;
			case "WelcomeScene": welcome(); break;
			case "EndlessScene": endless(); break;
			case "SecretScene": secret(); break;
			case "FinalScene": final(); break;
			case "CreditsScene": credits(); break;
		}
	}

	/// <summary>
	/// Every play-once clip shares this shape; only the name differs.
	/// </summary>
	static tk2dSpriteAnimationClip once(string name)
	{
		return new tk2dSpriteAnimationClip(name, 10, 5, tk2dSpriteAnimationClip.WrapMode.Once);
	}

	// The parts of every scene with a skier: the skier, the camera and its HUD, the sound and the
	// pause menu. Returns the camera's transform, which holds the HUD.
	static Transform skier(float playerY, float cameraY, bool standing)
	{
		// The skier is centred at x 160 on the 320-wide screen. The caller's playerY and cameraY
		// set where it starts relative to the camera: the menu uses 380 and 0, Endless -100 and
		// -200.
		Player player = make("Player", null, 160, playerY).AddComponent<Player>();
		// Only welcome passes true here; every other scene builds a skier that is not standing.
		player._standing = standing;
		Transform p = player.transform;
		GameObject body = sprite("PlayerSprite", p, 0, 0, "Player/0").gameObject;
		animator(body, "PlayerStart");
		// The crown is a child of the body sprite rather than of the skier, so moving the body
		// transform moves the crown with it.
		GameObject crown = sprite("Crown", body.transform, 0, 0, "Player_crown/5").gameObject;
		animator(crown, "PlayerStart_Crown");
		crown.AddComponent<PlayerCrown>();
		sprite("SkiisSprite", p, 0, -8, "Skiis");
		// Three trigger boxes share the skier's centre, sized 12, 24 and 4. LevelSelectionCollider
		// and SpeechCollider react only to an object named "CollisionCollider", so that name must
		// stay.
		box(make("CollisionCollider", p, 0, 0), 12, 12, true);
		box(make("PineconeCollider", p, 0, 0), 24, 24, true);
		box(make("GateCollider", p, 0, 0), 4, 4, true);
		// Both penguin sprites start with their renderers off.
		sprite("BabyPenguinSprite", p, 0, 12, "BabyPenguin").renderer.enabled = false;
		sprite("DroppedBabyPenguinSprite", p, 0, 20, "BabyPenguin").renderer.enabled = false;
		animator(sprite("SpeedLines", p, 0, 20, "SpeedLines").gameObject, "SpeedLines");
		tk2dSprite tripSnow = sprite("TripSnowSprite", p, 0, 0, "TripSnow");
		tripSnow.renderer.enabled = false;
		animator(tripSnow.gameObject, "TripSnow");
		make("TrailLeftTransform", p, -4, -8);
		make("TrailRightTransform", p, 4, -8);
		tk2dSprite shadow = sprite("JumpShadow", p, 0, -12, "JumpShadow");
		shadow.renderer.enabled = false;
		shadow.gameObject.AddComponent<SpriteAlphaFader>();
		sounds(make("PlayerAudio", p, 0, 0).AddComponent<PlayerAudio>());
		// Made at the root rather than under the skier, so it does not move with the skier.
		make("TrailPrefab", null, 0, 0).AddComponent<ParticleSystem>();

		// An empty object each scene builder fetches by name to add its own managers. skier must
		// therefore run before those builders.
		make("Manager", null, 0, 0);
		// SlalomCam writes the camera's localPosition, so any movement of ShakeContainer shifts
		// the view on top of the following.
		Transform shake = make("ShakeContainer", null, 0, 0).transform;
		GameObject cam = make("tk2dCamera", shake, 0, cameraY);
		// make always puts objects at local z 0, so the camera's z is set afterwards.
		cam.transform.SetPosZ(HUD_Z);
		cam.AddComponent<tk2dCamera>();
		cam.AddComponent<Camera>();
		cam.AddComponent<SlalomCam>();
		// With ButtonManager on this camera, mouse presses reach the buttons in every scene that
		// has a skier.
		cam.AddComponent<ButtonManager>();
		// Everything below is a child of the camera, so it stays fixed on screen. Positions are
		// screen units with 0,0 at the bottom-left: for example, 160,240 is the centre.
		Transform hud = cam.transform;

		sounds(make("AudioPlayer", null, 0, 0).AddComponent<AudioPlayer>());
		text("DebugTextMesh", hud, 160, 20, "");
		tk2dSprite fade = sprite("LevelFadeSprite", hud, 160, 240, "Fade");
		// Starts fully transparent; skiMenu overrides this to opaque black.
		fade.color = new Color(0, 0, 0, 0);
		fade.gameObject.AddComponent<SpriteAlphaFader>();
		// Of the pause controls, only "II" starts visible. ResumeButton is a second PauseButton
		// component, so one class handles both pausing and resuming.
		button<PauseButton>("PauseButton", hud, 290, 455, "II", true);
		sprite("PauseDimSprite", hud, 160, 240, "Dim").renderer.enabled = false;
		button<PauseButton>("ResumeButton", hud, 160, 300, "Resume", false);
		button<MenuButton>("MenuButton", hud, 160, 250, "Menu", false);
		button<RestartButton>("PauseRestartButton", hud, 160, 200, "Restart", false);
		button<MusicButton>("MusicButton", hud, 160, 150, "Music", false);
		return hud;
	}

	static void skiMenu()
	{
		// The skier starts at y 380, above the row of level choices at y 150 that it skis into.
		Transform hud = skier(380, 0, false);
		GameObject manager = GameObject.Find("Manager");
		SkiMenuManager menu = manager.AddComponent<SkiMenuManager>();
		manager.AddComponent<TimeScaleManager>();
		// Overrides the transparent start set in skier, so the menu scene opens on opaque black.
		GameObject.Find("LevelFadeSprite").GetComponent<tk2dSprite>().color = new Color(0, 0, 0, 1);
		menu._forestSecretReward = reward("ForestSecretReward", 30, 320);
		menu._TOTMSecretReward = reward("TOTMSecretReward", 290, 320);
		// The TOTM reward gets an extra solid 40x10 box, 20 below its centre, on the same reward
		// layer as the sprite.
		box(make("TOTMRewardCollider", menu._TOTMSecretReward.transform, 0, -20), 40, 10, false).gameObject.layer = SECRET_REWARD_LAYER;
		menu._yetiValleySecretReward = reward("YetiValleySecretReward", 30, 240);
		menu._totemTrialsSecretReward = reward("TotemTrialsSecretReward", 290, 240);
		text("RecordMesh", hud, 160, 440, "0ft.");
		string[] labels = { "Tutorial", "Beginning", "Forest", "Yeti Valley", "Totem Trials" };
		// Five choices spaced 48 apart from x 112, giving x 112, 160, 208, 256 and 304. Each box
		// is 44 wide, which leaves a gap of 4 between them. Choice i shows labels[i-1], so choice
		// 1 reads "Tutorial" and choice 5 "Totem Trials".
		for (int i = 1; i <= 5; i++)
		{
			GameObject choice = make("LevelSelection" + i, null, 112 + (i - 1) * 48, 150);
			// The boxes are triggers because LevelSelectionCollider pushes on OnTriggerEnter.
			// ButtonManager skips these choices for touches.
			box(choice, 44, 20, true);
			choice.AddComponent<LevelSelectionCollider>().sectionNumber = i;
			text("SectionName", choice.transform, 0, 15, labels[i - 1]);
		}
		button<LockButton>("Lock", hud, 60, 50, "Lock", false);
		button<UnlockButton>("Unlock", hud, 260, 50, "Unlock", false);
		button<CreditsButton>("CreditsButton", hud, 160, 100, "Credits", false);
		PauseButton pause = GameObject.Find("PauseButton").GetComponent<PauseButton>();
		// These fields are private on PauseButton, so they are set by reflection. If a field is
		// renamed, GetField returns null and the SetValue call throws a NullReferenceException.
		inspector(pause, "_googlePlayAchievementsButton", button<GooglePlayAchievementsButton>("GooglePlayAchievementsButton", hud, 60, 100, "Achievements", false));
		inspector(pause, "_googlePlayLeaderboardsButton", button<GooglePlayLeaderboardsButton>("GooglePlayLeaderboardsButton", hud, 260, 100, "Leaderboards", false));
	}

	/// <summary>
	/// A solid 40x40 sprite on the reward layer; the sprite name is also used as the object's name.
	/// </summary>
	static SecretReward reward(string name, float x, float y)
	{
		GameObject go = sprite(name, null, x, y, name).gameObject;
		box(go, 40, 40, false);
		go.layer = SECRET_REWARD_LAYER;
		return go.AddComponent<SecretReward>();
	}

	static void welcome()
	{
		// The only scene that builds a standing skier. The camera starts at -420, with the skier
		// at -100.
		Transform hud = skier(-100, -420, true);
		GameObject manager = GameObject.Find("Manager");
		manager.AddComponent<WelcomeLevelManager>();
		manager.AddComponent<TitleScreen>()._titleObj = sprite("Title", hud, 160, 380, "Title").gameObject;
		// The direction buttons sit at x 60 and 260. Because the group below is at x 160 with
		// prompts 100 to either side, each instruction prompt lands at the same x, 80 above its
		// button.
		tk2dSprite left = direction<LeftDirectionButton>("LeftDirectionButton", hud, 60, "tutorialButton_left_up");
		tk2dSprite right = direction<RightDirectionButton>("RightDirectionButton", hud, 260, "tutorialButton_right_up");
		InstructionButtons instructions = make("InstructionButtons", hud, 160, 120).AddComponent<InstructionButtons>();
		instructions._leftSprite = prompt("LeftInstruction", instructions.transform, -100, "tutorialButton_left_up");
		instructions._rightSprite = prompt("RightInstruction", instructions.transform, 100, "tutorialButton_right_up");
		instructions._leftDirectionButtonSprite = left;
		instructions._rightDirectionButtonSprite = right;
	}

	/// <summary>
	/// Builds a direction button at screen height 40. It starts transparent (alpha 0) rather than
	/// with its renderer disabled, and carries both a fader and the T component on the same object.
	/// </summary>
	static tk2dSprite direction<T>(string name, Transform hud, float x, string spriteName) where T : Component
	{
		tk2dSprite s = sprite(name, hud, x, 40, spriteName);
		s.color = new Color(1, 1, 1, 0);
		s.gameObject.AddComponent<SpriteAlphaFader>();
		s.gameObject.AddComponent<T>();
		return s;
	}

	/// <summary>
	/// A hidden sprite whose animator has a null default clip name.
	/// </summary>
	static tk2dSprite prompt(string name, Transform parent, float x, string spriteName)
	{
		tk2dSprite s = sprite(name, parent, x, 0, spriteName);
		s.renderer.enabled = false;
		animator(s.gameObject, null);
		return s;
	}

	static void endless()
	{
		// The skier starts 100 above the camera's y.
		Transform hud = skier(-100, -200, false);
		GameObject manager = GameObject.Find("Manager");
		EndlessLevelManager level = manager.AddComponent<EndlessLevelManager>();
		manager.AddComponent<TimeManager>();
		manager.AddComponent<EncouragementManager>();
		manager.AddComponent<PatternManager>();
		AmbientLightManager light = manager.AddComponent<AmbientLightManager>();
		light.defaultAmbient = Color.white;
		light.totemAmbient = new Color(0.3f, 0.3f, 0.5f, 1);
		manager.AddComponent<AdManager>();
		manager.AddComponent<TimeScaleManager>();
		manager.AddComponent<CheatManager>();

		// The avalanche starts at y 800, far above the skier at -100. sounds gives it one
		// AudioSource per null public AudioSource field, and any _avalancheAudio field loops.
		Avalanche avalanche = make("Avalanche", null, 160, 800).AddComponent<Avalanche>();
		sounds(avalanche);

		// A HUD child that starts at x 420, past the right edge of the 320-wide screen. Its three
		// positions at x 220, 100 and -300 step leftwards to past the left edge.
		Helicopter helicopter = make("Helicopter", hud, 420, 380).AddComponent<Helicopter>();
		animator(helicopter.gameObject, "Helicopter");
		helicopter._positionOne = make("HelicopterPositionOne", hud, 220, 380).transform;
		helicopter._positionTwo = make("HelicopterPositionTwo", hud, 100, 380).transform;
		helicopter._positionThree = make("HelicopterPositionThree", hud, -300, 380).transform;
		GameObject heliShadow = make("HelicopterShadow", helicopter.transform, 0, -60);
		box(heliShadow, 60, 30, true);
		animator(heliShadow, "HelicopterShadow");
		heliShadow.AddComponent<HelicopterShadow>();

		// Built hidden, like the pause menu's buttons.
		button<TwitterButton>("TwitterButton", hud, 160, 150, "Share", false);
		button<RestartButton>("RestartButton", hud, 160, 200, "Restart", false);
		// Set by reflection on EndlessLevelManager, the same way as on PauseButton in the menu.
		inspector(level, "_googlePlayLeaderboardsButton", button<GooglePlayLeaderboardsButton>("GooglePlayLeaderboardsButton", hud, 160, 100, "Leaderboards", false));
		// DistanceMeter reads the tk2dTextMesh on its own object in Start, and LevelMeter finds
		// this object by the name "DistanceMeter". The name and the mesh must therefore stay on
		// one object. DistanceMeter also reads the PatternManager added to Manager above.
		text("DistanceMeter", hud, 30, 460, "0ft").gameObject.AddComponent<DistanceMeter>();
		LevelMeter meter = sprite("LevelMeter", hud, 305, 240, "LevelMeter").gameObject.AddComponent<LevelMeter>();
		// The marker starts at local y 100, which is LevelMeter's default _topY.
		meter._marker = sprite("LevelMeterMarker", meter.transform, 0, 100, "LevelMeterMarker").transform;
		GameObject counter = make("PineconeCounter", hud, 20, 430);
		sprite("PineconeIcon", counter.transform, 0, 0, "Pinecone/0");
		text("PineconeCount", counter.transform, 20, 0, "0");
		counter.AddComponent<PineconeCounter>();
		// The new-record and current-record meshes are built identically: both at 160,380, hidden,
		// each with a hidden RecordSign child.
		record("NewRecordMesh", hud);
		record("CurrentRecordMesh", hud);
		tk2dTextMesh encouragement = text("EncouragementMesh", hud, 160, 330, "");
		encouragement.renderer.enabled = false;
		encouragement.gameObject.AddComponent<TextMeshAlphaFader>();
		ParticleSystem snow = make("Totem_Snow_Emitter", hud, 160, 480).AddComponent<ParticleSystem>();
		// The particle system exists but does not emit until emission is switched on.
		snow.enableEmission = false;

		PlayerItems items = make("PlayerItems", hud, 0, 0).AddComponent<PlayerItems>();
		// Slot positions run down from y 400 in steps of 30 (400, 370, 340), all at x 300.
		items.slotPosition1 = make("SlotPosition1", items.transform, 300, 400).transform;
		items.slotPosition2 = make("SlotPosition2", items.transform, 300, 370).transform;
		items.slotPosition3 = make("SlotPosition3", items.transform, 300, 340).transform;
		// All three gear slots start at the first slot position, 300,400, inside the items object.
		items._tripGearSlot = gearSlot("PropellerSlot", items.transform);
		items._collisionGearSlot = gearSlot("HelmetSlot", items.transform);
		items._tuneUpGearSlot = gearSlot("TuneUpSlot", items.transform);
		make("Anchor (MiddleCenter)", hud, 160, 240);
		// Built now, at scene start, and handed to Host under a resource-style path.
		Host.RegisterPrefab("UIPrefabs/MountainCompleteUI", mountainCompleteUI());
	}

	/// <summary>
	/// A hidden text mesh at 160,380, with a hidden RecordSign sprite on top of it.
	/// </summary>
	static void record(string name, Transform hud)
	{
		tk2dTextMesh mesh = text(name, hud, 160, 380, "");
		mesh.renderer.enabled = false;
		sprite("RecordSign", mesh.transform, 0, 0, "RecordSign").renderer.enabled = false;
	}

	/// <summary>
	/// Both the icon sprite, named after the slot, and the count text 15 to its left start hidden.
	/// </summary>
	static GearSlot gearSlot(string name, Transform parent)
	{
		GameObject slot = make(name, parent, 300, 400);
		sprite("Icon", slot.transform, 0, 0, name).renderer.enabled = false;
		text("Count", slot.transform, -15, 0, "0").renderer.enabled = false;
		return slot.AddComponent<GearSlot>();
	}

	/// <summary>
	/// Built without a parent and with its root at 0,0. The signs stack downward at y 150, 60, -30
	/// and -120, 90 apart. The continue text at -200 starts hidden.
	/// </summary>
	static GameObject mountainCompleteUI()
	{
		GameObject root = make("MountainCompleteUI", null, 0, 0);
		MountainCompleteUI ui = root.AddComponent<MountainCompleteUI>();
		ui._completeSign = sprite("CompleteSign", root.transform, 0, 150, "CompleteSign").gameObject;
		ui._timeSign = sprite("TimeSign", root.transform, 0, 60, "TimeSign").gameObject;
		ui._timeText = text("TimeText", ui._timeSign.transform, 0, 0, "");
		ui._startingZoneSign = sprite("StartingZoneSign", root.transform, 0, -30, "StartingZoneSign").gameObject;
		ui._startZoneSprite = sprite("StartZone", ui._startingZoneSign.transform, 0, 0, "LevelSelect_Full/0");
		ui._pineconesSign = sprite("PineconesSign", root.transform, 0, -120, "PineconesSign").gameObject;
		ui._pineconeText = text("PineconeText", ui._pineconesSign.transform, 0, 0, "");
		ui._continueText = text("ContinueText", root.transform, 0, -200, "Tap to continue");
		ui._continueText.renderer.enabled = false;
		return root;
	}

	static void secret()
	{
		Transform hud = skier(200, -120, false);
		GameObject.Find("Manager").AddComponent<SecretLevelManager>();
		button<RestartButton>("RestartButton", hud, 160, 200, "Restart", false);
		// A text mesh at the top centre reading "0:00", with a SecretTimer whose _successfulTime
		// is set to 10.
		text("SecretTimer", hud, 160, 440, "0:00").gameObject.AddComponent<SecretTimer>()._successfulTime = 10;
	}

	static void final()
	{
		Transform hud = skier(0, -320, false);
		GameObject.Find("Manager").AddComponent<FinalSceneManager>();
		// SkidSnow sits at the skier's start, 160,0, with emission off.
		make("SkidSnow", null, 160, 0).AddComponent<ParticleSystem>().enableEmission = false;
		// The stop marker is 300 below the skier's start, and the speech host at 336 is 20 further
		// down.
		make("SkidStopMarker", null, 160, -300).AddComponent<SkidStopMarker>();
		speech<SpeechCollider>("Speech", make("Speech", null, 160, -320), hud, "FinalScene");
	}

	// A speech: its text mesh is a bubble on screen with a sliced background sprite inside.
	public static T speech<T>(string name, GameObject host, Transform hud, string file) where T : SpeechCollider
	{
		// The host object carries only the SpeechCollider. The text mesh goes on the HUD at
		// 20,120.
		T s = host.AddComponent<T>();
		// Must be set before SpeechCollider.Start, which loads "Speeches/" plus this name. An
		// empty name only logs an error.
		s._speechTextFileName = file;
		s._textMesh = text(name + "Text", hud, 20, 120, "");
		// The bubble is placed 140 right of and 20 below the text. It must stay a child of the
		// text mesh, because SpeechCollider.Start finds it with GetComponentInChildren.
		tk2dSlicedSprite bubble = make(name + "Bubble", s._textMesh.transform, 140, -20).AddComponent<tk2dSlicedSprite>();
		bubble.SetSprite("SpeechBubble");
		bubble.renderer.enabled = false;
		return s;
	}

	static void credits()
	{
		// No skier here, so this scene's Manager is made directly and there is no camera, HUD or
		// ButtonManager.
		GameObject manager = make("Manager", null, 0, 0);
		CreditsManager credits = manager.AddComponent<CreditsManager>();
		manager.AddComponent<CreditsAndroidBackButtonManager>();
		// The credits text starts at y -200, below the screen, and _endTransform is at 700.
		credits._creditsObj = make("Credits", null, 160, -200);
		text("CreditsText", credits._creditsObj.transform, 0, 0, "Thanks for playing!");
		credits._endTransform = make("CreditsEnd", null, 160, 700).transform;
		// The continue text is built without a parent at 160,40 and starts hidden.
		credits._continueMeshObj = text("ContinueText", null, 160, 40, "Tap to continue").gameObject;
		credits._continueMeshObj.renderer.enabled = false;
		credits._audioPlayer = make("AudioPlayer", null, 0, 0).AddComponent<AudioPlayer>();
		sounds(credits._audioPlayer);
	}

	// Building blocks, usable by runs and tests that add their own content.

	public static GameObject make(string name, Transform parent, float x, float y)
	{
		// The parent is set before localPosition, so x and y are relative to the parent, or world
		// coordinates when parent is null. z is always 0.
		var go = new GameObject(name);
		go.transform.parent = parent;
		go.transform.localPosition = new Vector3(x, y, 0);
		return go;
	}

	public static tk2dSprite sprite(string name, Transform parent, float x, float y, string spriteName)
	{
		// Every sprite is set by name at build time; only the sprite name varies between calls.
		tk2dSprite s = make(name, parent, x, y).AddComponent<tk2dSprite>();
		s.SetSprite(spriteName);
		return s;
	}

	public static tk2dTextMesh text(string name, Transform parent, float x, float y, string value)
	{
		// The text is assigned after AddComponent, so the mesh exists first.
		tk2dTextMesh mesh = make(name, parent, x, y).AddComponent<tk2dTextMesh>();
		mesh.text = value;
		return mesh;
	}

	public static BoxCollider box(GameObject go, float width, float height, bool trigger)
	{
		BoxCollider c = go.AddComponent<BoxCollider>();
		// Every box is 1 deep; only width and height vary.
		c.size = new Vector3(width, height, 1);
		c.isTrigger = trigger;
		return c;
	}

	static tk2dSpriteAnimator animator(GameObject go, string defaultClip)
	{
		tk2dSpriteAnimator a = go.AddComponent<tk2dSpriteAnimator>();
		// A null default clip name is allowed; prompt passes one.
		a.defaultClipName = defaultClip;
		return a;
	}

	// A button: an "_up" sprite, a collider and a label; hidden ones wait for a menu to show them.
	public static T button<T>(string name, Transform parent, float x, float y, string label, bool visible) where T : Component
	{
		// Every button is an 80x30 solid box with a label child named name plus "Text".
		tk2dSprite s = sprite(name, parent, x, y, "genButton_up");
		BoxCollider c = box(s.gameObject, 80, 30, false);
		tk2dTextMesh t = text(name + "Text", s.transform, 0, 0, label);
		// visible switches the sprite, the collider and the label together. A hidden button is
		// therefore also skipped by ButtonManager, whose pointerIsOn rejects disabled colliders.
		s.renderer.enabled = c.enabled = t.renderer.enabled = visible;
		return s.gameObject.AddComponent<T>();
	}

	// The sounds the game starts and later stops or fades out itself.
	static readonly string[] LOOPED = { "_helicopterAudio", "_avalancheAudio", "_edgeAudio", "_propellerAudio", "_natureAudio" };

	// Every sound field gets its own source with a clip. Music loops, but not the victory music,
	// which plays once; so do the LOOPED sounds.
	static void sounds(Component c)
	{
		// Only public instance fields that are still null get filled. A field set beforehand is
		// kept, and calling sounds twice adds nothing the second time.
		foreach (FieldInfo f in c.GetType().GetFields(BindingFlags.Instance | BindingFlags.Public))
		{
			if (f.FieldType == typeof(AudioSource) && f.GetValue(c) == null)
			{
				AudioSource source = c.gameObject.AddComponent<AudioSource>();
				// A source's clip is named after its field and given 2 as its second argument;
				// bare AudioClip fields get 0.2.
				source.clip = new AudioClip(f.Name, 2);
				// Since && binds tighter than ||, the "_victoryMusic" exclusion limits only the
				// music test. For example, a field "_menuMusic" loops, "_victoryMusic" does not,
				// "_edgeAudio" loops through LOOPED, and "_jumpAudio" does not.
				source.loop = (f.Name.Contains("Music") || f.Name.Contains("music")) && f.Name != "_victoryMusic"
					|| System.Array.IndexOf(LOOPED, f.Name) >= 0;
				f.SetValue(c, source);
			}
			else if (f.FieldType == typeof(AudioClip) && f.GetValue(c) == null)
				f.SetValue(c, new AudioClip(f.Name, 0.2f));
		}
	}

	// Sets an Inspector value the class keeps private ([SerializeField]).
	static void inspector(object target, string field, object value)
	{
		// GetField on the runtime type does not see private fields declared on a base class. A
		// missing field makes GetField return null, and the SetValue call then throws.
		target.GetType().GetField(field, BindingFlags.Instance | BindingFlags.NonPublic | BindingFlags.Public).SetValue(target, value);
	}
}
