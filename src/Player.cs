/*
 * Drives the skier: each frame it turns mouse, touch and arrow-key input into sideways and
 * downhill velocity, ski rotation, body animation, speed lines and snow trails, and keeps the
 * skier inside the camera borders. Update chooses a path from state flags. Falling or trip
 * survival only moves. Standing or paused does nothing. Otherwise crouch detection, movement,
 * rotation, bounds, speed lines and trails run in that order. Other objects push events in through
 * public methods such as hitBush, hitIce, tripPlayer, collideKill and setSectionSpeedPercent,
 * which change the shared velocity and flag fields. Deaths go through killPlayer, which notifies
 * whichever level, ad and pattern managers sit on the Manager object; respawn clears the flags
 * again.
 */
using UnityEngine;
using System.Collections;
using System;

public class Player : MonoBehaviour {

	/// <summary>
	/// Facing sign, -1 for left and 1 for right; it multiplies horizontal acceleration and ski
	/// rotation, and picks the Left or Right animation names.
	/// </summary>
	[HideInInspector]
	public int _direction = 1;

	/// <summary>
	/// While set, slowPlayer, hitBush, ice boosts, tripPlayer, collideKill and killPlayer return
	/// early; trip and collision survival set it for their whole duration.
	/// </summary>
	public bool _invincible;

	/// <summary>
	/// Body clip fps at full base speed; updateAnimationSpeed scales it by _vy / _baseVy, so 187.5
	/// of 375 gives 7.5 fps.
	/// </summary>
	private int _maxClothesFPS = 15;

	private EndlessLevelManager _endlessLevelManager;
	private SecretLevelManager _secretLevelManager;
	private WelcomeLevelManager _welcomeLevelManager;
	private AdManager _adManager;
	private PatternManager _patternManager;
	private SlalomCam _cam;
	private GameObject _pauseButtonObj;
	private DistanceMeter _distanceMeter;
	[HideInInspector]
	public Collider _collisionCollider;
	private ParticleSystem _skidParticles;
	private PlayerAudio _playerAudio;
	
	public tk2dSprite _skiisSprite;
	private tk2dSprite _bodySprite;
	[HideInInspector]
	public tk2dSprite _babyPenguinSprite;
	[HideInInspector]
	public tk2dSprite _droppedBabyPenguinSprite;
	private tk2dSprite _speedLinesSprite;
	private tk2dSpriteAnimator _speedLinesSpriteAnimator;
	[HideInInspector]
	public tk2dSpriteAnimator _tripSnowSpriteAnimator;
	private tk2dSpriteAnimator _bodySpriteAnimator;
	[HideInInspector]
	public bool _resetEdgeNextUpdate;
	private GameObject _trailLeft;
	private GameObject _trailRight;
	private GameObject _trailLeftTransform;
	private GameObject _trailRightTransform;
	private GameObject _trailPrefab;

	/// <summary>
	/// Unscaled tuning values. setSpeedPercent multiplies each one by the current speed percent
	/// into the matching working field below, so retune here and not in the working copies.
	/// </summary>
	private float _xAccelDefault = 3000;
	private float _frictionDefault = 7;
	private float _xMaxSpeedDefault = 550;
	private float _yAccelDefault = 175;
	private float _baseVyDefault = 375;
	private float _skidStoppingSpeedDecreaseDefault = 150;
	/// <summary>
	/// Speed percent added per tune-up item owned.
	/// </summary>
	private float _tuneUpSpeedBoost = 0.05f;
	private float _currentSpeedPercent = 1;
	/// <summary>
	/// Base percent that refreshSpeed returns to; setSectionSpeedPercent replaces it.
	/// </summary>
	private float _sectionSpeedPercent = 0.8f;
	private Transform _hardSectionBoostEffect;

	/// <summary>
	/// Working values that setSpeedPercent overwrites; until its first call they equal the
	/// defaults, which is a percent of 1.
	/// </summary>
	private float _xAccel = 3000;
	private float _friction = 7;
	private float _xMaxSpeed = 550;
	/// <summary>
	/// Signed sideways speed in units per second, positive to the right; _vy below is unsigned
	/// downhill speed, applied as movement toward negative y.
	/// </summary>
	private float _vx;
	private float _yAccel = 175;
	private float _baseVy = 375;
	private float _vy;
	private float _skidStoppingSpeedDecrease = 150;
	/// <summary>
	/// Fractions of _baseVy removed by a missed gate and by a bush hit.
	/// </summary>
	private float _missGateSlowPercent = 0.666f;
	private float _hitBushSlowPercent = 0.5f;
	/// <summary>
	/// _iceBoost is added straight to _vy. Each active boost also raises the speed percent by
	/// _iceBoostPercentIncrease, and _numIceBoosts counts boosts still inside their one-second
	/// window, so overlapping boosts stack.
	/// </summary>
	private float _iceBoost = 200;
	private float _iceBoostPercentIncrease = 0.1f;
	private int _numIceBoosts = 0;
	/// <summary>
	/// Flat _vy loss when a collision is survived with the helmet item.
	/// </summary>
	private float _collisionSlow = 300;
	/// <summary>
	/// _vy at which the speed lines start to grow; see updateSpeedLines.
	/// </summary>
	private float _speedLinesMinSpeed = 75;
	
	/// <summary>
	/// updateRotation divides these rates by _vy, so turns build faster at low speed. _minRotation
	/// is the first edging angle; the two maximums cap normal edging and skid stops, in degrees.
	/// </summary>
	private float _rotationRate = 12000;
	private float _skidStopRotationRate = 24000;
	private float _minRotation = 5;
	private float _maxSkidStopRotation = 90;
	private float _maxRotation = 70;
	
	/// <summary>
	/// updateX sets this when the facing flips, and stoppedEdging reads it to end the current edge.
	/// </summary>
	private bool _changedDirectionThisUpdate;
	/// <summary>
	/// Unsigned ski angle in degrees; updateRotation multiplies it by _direction before applying
	/// it.
	/// </summary>
	private float _rotation;
	/// <summary>
	/// Half the tk2d native width; added to the camera x it gives the line that splits left input
	/// from right input.
	/// </summary>
	private float _screenHalfX;
	public bool _controllable = true;
	
	private bool _falling;
	[HideInInspector]
	public bool _standing;
	private bool _skidStopping;
	/// <summary>
	/// While set, Update ignores steering until the left mouse button is released.
	/// </summary>
	private bool _waitForNextUp;
	private bool _dead;
	[HideInInspector]
	public bool _inTripSurvival;
	[HideInInspector]
	public bool _crouching;
	[HideInInspector]
	public bool _jumping;
	private float _jumpTime = 0.5f;
	/// <summary>
	/// Both sides must be pressed within this many seconds of each other to crouch; the two fields
	/// below hold the press times that are compared.
	/// </summary>
	private float _jumpInputDelay = 0.1f;
	private float _middleScreenX;
	private float _lastRightTouch;
	private float _lastLeftTouch;
	/// <summary>
	/// Body sprite local y when standing, and 7 units lower when crouching; both are set in Start.
	/// </summary>
	private float _standingBodyY;
	private float _crouchingBodyY;
	
	private tk2dSprite _jumpShadow;
	/// <summary>
	/// The skier moves to _jumpZ, 2 less than the ski z, while airborne; _skiZ is restored on
	/// landing and on respawn.
	/// </summary>
	private float _jumpZ;
	[HideInInspector]
	public float _skiZ;
	
	/// <summary>
	/// Stays null when no PlayerItems object exists; most item checks guard for that.
	/// </summary>
	private PlayerItems _items;

	private tk2dTextMesh _debugTextMesh;

	/// <summary>
	/// These two flags turn on the SecretReward raycasts that can block movement in updateX and
	/// updateY.
	/// </summary>
	private bool _inMenu;
	private bool _inSecret;

	/// <summary>
	/// Resolves every scene reference by object name, so each named object must exist except
	/// DistanceMeter and PlayerItems, which are optional. SkidSnow is only looked up in FinalScene.
	/// </summary>
	void Start () {
		_endlessLevelManager = GameObject.Find("Manager").GetComponent<EndlessLevelManager>();
		_secretLevelManager = GameObject.Find("Manager").GetComponent<SecretLevelManager>();
		_welcomeLevelManager = GameObject.Find("Manager").GetComponent<WelcomeLevelManager>();
		_adManager = GameObject.Find("Manager").GetComponent<AdManager>();
		_patternManager = GameObject.Find("Manager").GetComponent<PatternManager>();
		_cam = GameObject.Find("tk2dCamera").GetComponent<SlalomCam>();
		_pauseButtonObj = GameObject.Find("PauseButton");
		GameObject distanceObj = GameObject.Find("DistanceMeter");
		if(distanceObj)
		{
			_distanceMeter = distanceObj.GetComponent<DistanceMeter>();
		}
		if(Application.loadedLevelName == "FinalScene")
		{
			_skidParticles = GameObject.Find("SkidSnow").GetComponent<ParticleSystem>();
		}
		_playerAudio = GetComponentInChildren<PlayerAudio>();
		_collisionCollider = GameObject.Find("CollisionCollider").GetComponent<Collider>();
		_skiisSprite = GameObject.Find("SkiisSprite").GetComponent<tk2dSprite>();
		_bodySprite = GameObject.Find("PlayerSprite").GetComponent<tk2dSprite>();
		_babyPenguinSprite = GameObject.Find("BabyPenguinSprite").GetComponent<tk2dSprite>();
		_droppedBabyPenguinSprite = GameObject.Find("DroppedBabyPenguinSprite").GetComponent<tk2dSprite>();
		_bodySpriteAnimator = GameObject.Find("PlayerSprite").GetComponent<tk2dSpriteAnimator>();
		_speedLinesSprite = GameObject.Find("SpeedLines").GetComponent<tk2dSprite>();
		_speedLinesSpriteAnimator = GameObject.Find("SpeedLines").GetComponent<tk2dSpriteAnimator>();
		_tripSnowSpriteAnimator = GameObject.Find("TripSnowSprite").GetComponent<tk2dSpriteAnimator>();
		_trailLeftTransform = GameObject.Find("TrailLeftTransform");
		_trailRightTransform = GameObject.Find("TrailRightTransform");
		_trailPrefab = GameObject.Find("TrailPrefab");
		_screenHalfX = GameObject.Find("tk2dCamera").GetComponent<tk2dCamera>().nativeResolutionWidth;
		_screenHalfX /= 2;
		_debugTextMesh = GameObject.Find("DebugTextMesh").GetComponent<tk2dTextMesh>();
		_debugTextMesh.text = string.Empty;
		
		// Speed lines start collapsed to zero height; updateSpeedLines grows them with speed.
		Vector3 speedLinesScale = _speedLinesSprite.scale;
		speedLinesScale.y = 0;
		_speedLinesSprite.scale = speedLinesScale;
		
		_middleScreenX = GameObject.Find("tk2dCamera").GetComponent<tk2dCamera>().nativeResolutionWidth;
		_middleScreenX /= 2;
		
		_standingBodyY = _bodySprite.transform.localPosition.y;
		_crouchingBodyY = _standingBodyY - 7;
		
		_jumpShadow = GameObject.Find("JumpShadow").GetComponent<tk2dSprite>();

        GameObject playerItemsObject = GameObject.Find("PlayerItems");
        if (playerItemsObject != null)
        {
		    _items = playerItemsObject.GetComponent<PlayerItems>();
        }
		
		// Records the ski z from the starting position; jumps use 2 less, and landing restores
		// this value.
		_skiZ = transform.position.z;
		_jumpZ = transform.position.z - 2;

		if(Application.loadedLevelName.Equals("SkiMenuScene"))
		{
			_inMenu = true;
		}
		if(Application.loadedLevelName.Contains("Secret"))
		{			
			_inSecret = true;
		}
	}
	
	void Update()
	{
		// Block player movement when the game is paused
		if(Time.timeScale == 0) {
			return;	
		}

		// While falling or in trip survival, only movement and bounds run. updateX stops reading
		// input while falling, but steering still works during trip survival.
		if(_falling || _inTripSurvival)
		{
			updateMovement();
			keepPlayerInBounds();
			if(_inTripSurvival)
			{
				updateTripSurvivalAnimation();
			}
		}
		else if(!_standing)
		{
			// _standing, set by stand and pause, skips this branch entirely. _waitForNextUp
			// freezes movement and rotation but still clamps bounds and updates speed lines and
			// trails.
			if(_waitForNextUp)
			{
				updateWaitForNextUp();
			}
			else
			{
				updateCrouching();
				updateMovement();
				updateRotation();
			}
			
			keepPlayerInBounds();
			updateSpeedLines();
			updateParticles();
		}
	}
	
	/// <summary>
	/// Clears the wait on the frame the left button is released, so a press already held when
	/// waiting began cannot steer.
	/// </summary>
	private void updateWaitForNextUp()
	{
		if(Input.GetKeyUp(KeyCode.Mouse0))
		{
			_waitForNextUp = false;
		}
	}

	/// <summary>
	/// True while any steering input is held off the pause button, with time running and control
	/// enabled. Unlike startedEdging, it ignores jump, crouch and trip state.
	/// </summary>
	public bool isEdging()
	{
		bool isEdging = !touchingPauseButton() && (Input.GetKey(KeyCode.Mouse0) || Input.GetKey(KeyCode.LeftArrow) || Input.GetKey(KeyCode.RightArrow));
		bool timePaused = Time.timeScale == 0; 
		bool cantEdge = timePaused || !_controllable;
		return isEdging && !cantEdge;
	}
	
	/// <summary>
	/// A crouch needs two held inputs, touches or arrow keys, whose presses came within
	/// _jumpInputDelay of each other. Left at t=1.00 and right at t=1.05 differ by 0.05, which is
	/// under 0.1, so the skier crouches; right at t=1.20 would not. Dropping below two inputs ends
	/// the crouch, and leaving a crouch starts a jump.
	/// </summary>
	private void updateCrouching()
	{
		if(!_controllable)
		{
			return;
		}
		
		bool oldCrouching = _crouching;
		
		int numTaps = 0;

		float cameraX = _cam.transform.position.x + _screenHalfX;

		// First pass stamps the time of each new touch on the left or right side of the camera x
		// plus half the native width.
		foreach(Touch touch in Input.touches) 
		{
			bool justTapped = touch.phase == TouchPhase.Began;
			if(justTapped)
			{
				float touchX = Camera.main.ScreenPointToRay(touch.position).origin.x;
				if (touchX <= cameraX)
				{
					_lastLeftTouch = Time.time;
				}
				else
				{
					_lastRightTouch = Time.time;
				}
			}
		}

		// Second pass counts every touch still down, including ones that began on earlier frames.
		foreach(Touch touch in Input.touches)
		{
			if(touch.phase != TouchPhase.Ended && touch.phase != TouchPhase.Canceled)
			{
				numTaps++;
			}
		}
		
		
		
		if(Input.GetKeyDown(KeyCode.LeftArrow)) {
			_lastLeftTouch = Time.time;
		}
		if(Input.GetKeyDown(KeyCode.RightArrow)) {
			_lastRightTouch = Time.time;
		}
		
		if(Input.GetKey(KeyCode.LeftArrow))
		{
			numTaps++;
		}
		if(Input.GetKey(KeyCode.RightArrow))
		{
			numTaps++;
		}
		
		// With two or more inputs that are not close in time, the crouch state is left as it was,
		// so a crouch already in progress holds.
		if(numTaps > 1 && Mathf.Abs(_lastLeftTouch - _lastRightTouch) < _jumpInputDelay) 
		{
			_crouching = true;
		}
		if(numTaps < 2)
		{
			_crouching = false;
		}
		
		
		// The body offset only moves on a state change, and the jump fires when a crouch ends, not
		// when it begins.
		if(oldCrouching != _crouching)
		{
			if(_crouching) 
			{
				_bodySprite.transform.SetLocalPosY(_crouchingBodyY);
			}
			else 
			{
				_bodySprite.transform.SetLocalPosY(_standingBodyY);
			}
			
			if(oldCrouching)
			{
				StartCoroutine(jumpPlayer());
			}
		}
	}
	
	/// <summary>
	/// X before Y; both also run while falling and during trip survival.
	/// </summary>
	private void updateMovement()
	{
		updateX();
		updateY();
	}
	
	/// <summary>
	/// Input adds acceleration, then friction removes _friction × dt of vx. At 60 fps and percent
	/// 1, 50 is added and about 11.7% removed each frame, so vx settles near 379, under the 550
	/// cap. Without input vx decays toward zero, which is how a falling skier slows sideways.
	/// </summary>
	private void updateX()
	{
		if(!_falling && !touchingPauseButton() && _controllable) 
		{
			Ray screenRay = Camera.main.ScreenPointToRay(Input.mousePosition);
			Vector3 pos = screenRay.origin;
			
			bool mouse0Down = Input.GetKey(KeyCode.Mouse0);
			float cameraX = _cam.transform.position.x + _screenHalfX;
			
			bool goingLeftWithMouse = mouse0Down && pos.x <= cameraX;
			bool goingRightWithMouse = mouse0Down && pos.x > cameraX;
			bool goingLeftWithKeyboard = Input.GetKey(KeyCode.LeftArrow);
			bool goingRightWithKeyboard = Input.GetKey(KeyCode.RightArrow);
			bool goingLeft = goingLeftWithMouse || goingLeftWithKeyboard;
			bool goingRight = goingRightWithMouse || goingRightWithKeyboard;
			
			bool isGoingLeft = goingLeft;
			bool isGoingRight = goingRight;
			
			// When both sides are held, the more recent press wins; equal stamps leave both false,
			// so there is no acceleration that frame.
			if(isGoingLeft && isGoingRight)
			{
				isGoingLeft = goingLeft && _lastLeftTouch > _lastRightTouch;
				isGoingRight = goingRight && _lastRightTouch > _lastLeftTouch;
			}
			
			// A crouch zeroes sideways speed every frame.
			if(_crouching)
			{
				_vx = 0;
			}
			else if(isGoingLeft || isGoingRight)
			{
				int oldDirection = _direction;
				if(isGoingLeft)
				{
					_direction = -1;
				}
				if(isGoingRight)
				{
					_direction = 1;
				}
				
				_changedDirectionThisUpdate = oldDirection != _direction;
				
				// Steering in the air gets half the acceleration.
				float jumpSpeedMultiplier = _jumping ? 0.5f : 1;
				
				_vx += _direction * _xAccel * Time.deltaTime * jumpSpeedMultiplier;
			}
		}

		_vx -= _vx * _friction * Time.deltaTime;
		
		// Keeps |vx| within _xMaxSpeed, which shrinks and grows with the speed percent.
		if(Mathf.Abs(_vx) > _xMaxSpeed)
		{
			_vx = Mathf.Sign(_vx) * _xMaxSpeed;
		}
		
		bool shouldMove = true;
		
		// During a skid stop vx keeps updating, but the skier is not moved sideways.
		if(_skidStopping)
		{
			shouldMove = false;
		}
		
		// In the menu and secret scenes, anything on the SecretReward layer within 10 units to the
		// left or right stops sideways motion and zeroes vx.
		if(_inMenu || _inSecret)
		{
			int layerMask = 1 << LayerMask.NameToLayer("SecretReward");
			float collisionRayLength = 10;
			bool blockedLeft = Physics.Raycast(transform.position, Vector3.left, collisionRayLength, layerMask);
			bool blockedRight = Physics.Raycast(transform.position, Vector3.right, collisionRayLength, layerMask);
			
			if(blockedLeft || blockedRight)
			{
				shouldMove = false;
				_vx = 0;
			}
		}
		
		if(shouldMove)
		{
			Vector3 translateVec = Vector3.right * _vx * Time.deltaTime;
			transform.Translate(translateVec);
		}
	}
	
	/// <summary>
	/// A skid stop bleeds _vy at _skidStoppingSpeedDecrease per second, so 375 reaches 0 in 2.5 s
	/// at percent 1, and turns the skid snow off at zero. Otherwise _vy climbs at _yAccel per
	/// second and is clamped to _baseVy from either side, so any value above base snaps back on the
	/// next frame. After a bush hit, 375 drops to 187.5 and takes about 1.07 s to recover.
	/// </summary>
	private void updateY()
	{
		if(_skidStopping)
		{
			_vy -= _skidStoppingSpeedDecrease * Time.deltaTime;
			if(_vy <= 0)
			{
				_vy = 0;
				_skidParticles.enableEmission = false;
			}
		}
		else if(_vy != _baseVy)
		{
			_vy += _yAccel * Time.deltaTime;
			if(_vy > _baseVy)
			{
				_vy = _baseVy;
			}
		}

		bool shouldMove = true;
		
		// Only a SecretReward hit straight down blocks here; the skier moves down by _vy, hence
		// the -1.
		if(_inMenu || _inSecret)
		{
			int layerMask = 1 << LayerMask.NameToLayer("SecretReward");
			float collisionRayLength = 10;
			bool blockedDown = Physics.Raycast(transform.position, Vector3.down, collisionRayLength, layerMask);
			
			if(blockedDown)
			{
				shouldMove = false;
				_vy = 0;
			}
		}
		if(shouldMove)
		{
			transform.Translate(Vector3.up * _vy * -1 * Time.deltaTime);
		}
	}
	
	/// <summary>
	/// False only when _vy is exactly zero, as after stand, a finished skid stop or a blocking
	/// SecretReward.
	/// </summary>
	public bool movingVertically()
	{
		return !(_vy == 0);
	}
	
	/// <summary>
	/// Height maps _vy from _speedLinesMinSpeed up to 1.5 × _baseVy onto the range 0 to 2, hiding
	/// anything under 0.1. At base 375, _vy 375 gives (300 / 487.5) × 2 ≈ 1.23, while _vy 90 gives
	/// about 0.06 and is hidden. The lines are then turned to atan(vx / vy) degrees so they follow
	/// the direction of travel.
	/// </summary>
	private void updateSpeedLines()
	{
		Vector3 scale = _speedLinesSprite.scale;
		
		scale.y = (_vy - _speedLinesMinSpeed) / (_baseVy * 1.5f - _speedLinesMinSpeed);
		
		scale.y *= 2;
		if(scale.y < 0.1)
		{
			scale.y = 0;
		}
		
		_speedLinesSprite.scale = scale;
		
		if(_vy > 0)
		{
			float ratio = _vx / _vy;
			
			float radians = Mathf.Atan(ratio);
			float degrees = radians * Mathf.Rad2Deg;
			
			// Rotates by the difference, so the absolute z angle lands on the target whatever it
			// was before.
			float degreeDif = degrees - _speedLinesSprite.transform.eulerAngles.z;
			
			_speedLinesSprite.transform.Rotate(new Vector3(0,0,degreeDif));
		}
	}
	
	
	private void updateAnimationSpeed()
	{
		float speedRatio = _vy / _baseVy;
		
		float fps = speedRatio * _maxClothesFPS;
		
		_bodySpriteAnimator.ClipFps = fps;
	}
	
	
	/// <summary>
	/// A crouch forces 0. A skid stop swings toward 90° faster at low speed, then resets to 0 once
	/// stopped. While edging, the angle jumps to 5° and then grows by 18000 / _vy degrees per
	/// second, which is 48°/s at _vy 375, up to 70°. Any stoppedEdging condition zeroes it
	/// afterward, overriding these branches; when nothing applies, the previous angle carries over.
	/// </summary>
	private void updateRotation()
	{
		if(_crouching)
		{
			_rotation = 0;
		}
		else if(_skidStopping)
		{
			if(_rotation >= _maxSkidStopRotation)
			{
				_rotation = _maxSkidStopRotation;
				
				if(_vy == 0)
				{
					_rotation = 0;
				}
			}
			else if(_vy > 0)
			{
				_rotation += _skidStopRotationRate * 1.5f * (1 / _vy) * Time.deltaTime;
			}
		}
		else if(isEdging())
		{
			if(_rotation < _minRotation)
			{
				_rotation = _minRotation;
			}
			else
			{
				_rotation += _rotationRate * 1.5f * (1 / _vy) * Time.deltaTime;
			}
			
			if(_rotation > _maxRotation)
			{
				_rotation = _maxRotation;
			}
		}
		
		if(stoppedEdging())
		{
			_rotation = 0;
		}

		float rotation = _rotation * _direction;
		
		rotateSkisToDegrees(rotation);
		
		// Skid stop plays PlayerStop, starts the skid snow on frame 1 and freezes on frame 3 while
		// still moving; once stopped, PlayerStart plays.
		if(_skidStopping)
		{
			if(_vy > 0)
			{
				_bodySpriteAnimator.Play("PlayerStop");
				if(_bodySpriteAnimator.CurrentFrame == 1)
				{
					_skidParticles.enableEmission = true;
				}
				if(_bodySpriteAnimator.CurrentFrame == 3)
				{
					_bodySpriteAnimator.Pause();
				}
			}
			else 
			{
				_bodySpriteAnimator.Play("PlayerStart");
			}
		}
		else if(_crouching)
		{
			// Crouch clips are PlayerLeftCrouch or PlayerRightCrouch, with _H added when the
			// helmet item is held.
			string animationName = "Player";
			
			if(_direction < 0) {
				animationName += "LeftCrouch";
			} else {
				animationName += "RightCrouch";
			}

			if(_items && _items.hasCollisionSurvival())
			{
				animationName += "_H";
			}
			
			_bodySpriteAnimator.Play(animationName);
		}
		else 
		{
			string animationName = "Player";

			// collision survival overwrites all clothing
			if(_items && _items.hasCollisionSurvival())
			{
				animationName += "Helmet";
			}

			string clothingString = animationName;
			
			if(_direction < 0) {
				clothingString += "Left";
			} else {
				clothingString += "Right";
			}
			
			// The clip suffix comes from the angle's size: under 10 gives 1, under 50 gives 2,
			// under 70 gives 3, and exactly _maxRotation gives 4. Facing left at 30° plays
			// PlayerLeft2, or PlayerHelmetLeft2 with the helmet. Any other value leaves 0.
			float absRotation = Mathf.Abs(rotation);
			int rotationLevel = 0;
			if(absRotation < 10) {
				rotationLevel = 1;
			} else if(absRotation < 50) {
				rotationLevel = 2;
			} else if(absRotation < 70) {
				rotationLevel = 3;
			} else if(absRotation == _maxRotation) {
				rotationLevel = 4;
			}
			
			string rotationString = clothingString + rotationLevel.ToString();
			
			_bodySpriteAnimator.Play(rotationString);
		}
		
	}
	
	/// <summary>
	/// Rotates by the difference from the current z euler angle, so the skis end at the absolute
	/// target; killPlayer passes 0.
	/// </summary>
	private void rotateSkisToDegrees(float degrees)
	{
		float degreeDif = degrees - _skiisSprite.transform.eulerAngles.z;
		_skiisSprite.transform.Rotate(new Vector3(0,0,degreeDif));
	}
	
	/// <summary>
	/// Clamps x to the camera's current left and right borders; y and z are left untouched.
	/// </summary>
	private void keepPlayerInBounds()
	{
		if(transform.position.x < _cam.leftBorderX())
		{
			Vector3 pos = transform.position;
			pos.x = _cam.leftBorderX();
			transform.position = pos;
		}
		
		if(transform.position.x > _cam.rightBorderX())
		{
			Vector3 pos = transform.position;
			pos.x = _cam.rightBorderX();
			transform.position = pos;
		}
	}
	
	/// <summary>
	/// An edge ends on a direction flip, a mouse release, release of one arrow while the other is
	/// up, a forced reset, a jump or trip survival. updateRotation and updateParticles both call
	/// this in one frame and get the same answer, because startedEdging, which clears
	/// _resetEdgeNextUpdate, runs after both.
	/// </summary>
	private bool stoppedEdging()
	{
		bool releaseLeft = Input.GetKeyUp(KeyCode.LeftArrow) && !Input.GetKey(KeyCode.RightArrow);
		bool releaseRight = Input.GetKeyUp(KeyCode.RightArrow) && !Input.GetKey(KeyCode.LeftArrow);
		bool stopped = _changedDirectionThisUpdate || Input.GetKeyUp(KeyCode.Mouse0) || releaseLeft || releaseRight || _resetEdgeNextUpdate || _jumping || _inTripSurvival;
		
		return stopped;
	}

	/// <summary>
	/// Starts on a new press, or on any held input while _resetEdgeNextUpdate is set. An outside
	/// reset therefore ends the edge through stoppedEdging and restarts it in the same frame if
	/// input is still held. The reset flag is consumed here whether or not an edge starts.
	/// </summary>
	private bool startedEdging()
	{		
		bool forceRestart = _resetEdgeNextUpdate && (Input.GetKey(KeyCode.Mouse0) || Input.GetKey(KeyCode.LeftArrow) || Input.GetKey(KeyCode.RightArrow));
		bool onNewEdge = Input.GetKeyDown(KeyCode.Mouse0) || Input.GetKeyDown(KeyCode.LeftArrow) || Input.GetKeyDown(KeyCode.RightArrow);
		bool started = !_inTripSurvival && !_jumping && !_crouching && !touchingPauseButton() && (forceRestart || onNewEdge) && _controllable;
		
		if(_resetEdgeNextUpdate)
		{
			_resetEdgeNextUpdate = false;
		}

		return started;
	}
	
	/// <summary>
	/// Each edge owns one pair of trail objects cloned from TrailPrefab. On stop, each is given a
	/// ParticleKill with killTime 2 and dropped. Stop is handled before start, so a same-frame
	/// restart releases the old pair before creating a new one. While held, the trails are moved to
	/// the anchor transforms every frame.
	/// </summary>
	private void updateParticles()
	{
		if(stoppedEdging()) 
		{
			_playerAudio.stopEdgeAudio();
			
			if(_trailLeft)
			{
				_trailLeft.gameObject.AddComponent<ParticleKill>();
				_trailLeft.GetComponent<ParticleKill>().killTime = 2f;
				
				_trailLeft = null;
			}
			if(_trailRight)
			{
				_trailRight.gameObject.AddComponent<ParticleKill>();
				_trailRight.GetComponent<ParticleKill>().killTime = 2f;
				
				_trailRight = null;
			}
		}
		
		if(startedEdging()) 
		{
			_playerAudio.playEdgeAudio();
			
			_trailLeft = Instantiate(_trailPrefab, _trailLeftTransform.transform.position, _trailLeftTransform.transform.rotation) as GameObject;
			_trailRight = Instantiate(_trailPrefab, _trailRightTransform.transform.position, _trailRightTransform.transform.rotation) as GameObject;
		}
		
		if(_trailLeft)
		{
			_trailLeft.transform.position = _trailLeftTransform.transform.position;
			_trailLeft.transform.rotation = _trailLeftTransform.transform.rotation;
		}
		
		if(_trailRight)
		{
			_trailRight.transform.position = _trailRightTransform.transform.position;
			_trailRight.transform.rotation = _trailRightTransform.transform.rotation;
		}
		
	}
	
	
	#region touching pause button
	
	/// <summary>
	/// Projects the mouse position into the world, moves it to the button's z and tests it against
	/// the button collider's bounds. Returns false when there is no PauseButton object.
	/// </summary>
	private bool touchingPauseButton()
	{
		bool touchingPauseButton = false;

		if(_pauseButtonObj)
		{
			Ray screenRay = Camera.main.ScreenPointToRay(Input.mousePosition);
			
			Vector3 mousePos = screenRay.origin;
			mousePos.z = _pauseButtonObj.transform.position.z;
			touchingPauseButton = _pauseButtonObj.collider.bounds.Contains(mousePos);
		}
		
		return touchingPauseButton;
	}
	
	#endregion
	
	
	/// <summary>
	/// A missed gate removes 0.666 of _baseVy, which is 249.75 at base 375, floors the result at 0
	/// and flashes the body; updateY then climbs back at _yAccel.
	/// </summary>
	public void slowPlayer()
	{
		if(_invincible)
		{
			return;
		}

		_vy -= _missGateSlowPercent * _baseVy;
		if(_vy < 0) {
			_vy = 0;
		}
		
		StartCoroutine(flashBodyAlpha());
	}
	
	/// <summary>
	/// Same as slowPlayer, but with half of _baseVy.
	/// </summary>
	public void hitBush()
	{
		if(_invincible)
		{
			return;
		}
		
		_vy -= _baseVy * _hitBushSlowPercent;
		if(_vy < 0) {
			_vy = 0;
		}
		StartCoroutine(flashBodyAlpha());
	}
	
	public void hitIce()
	{
		StartCoroutine(iceSpeedBoost());
	}
	
	/// <summary>
	/// Adds 200 to _vy and, for one second, 0.1 to the speed percent through refreshSpeed, with a
	/// boost effect parented to the skier. Because updateY clamps to _baseVy, the extra 200 mostly
	/// lasts one frame. At section percent 0.8, base rises from 300 to 337.5, and a _vy of 300
	/// jumps to 500, then clamps to 337.5. The closing refreshSpeed returns to the section percent,
	/// replacing any percent set directly through setSpeedPercent.
	/// </summary>
	private IEnumerator iceSpeedBoost()
	{
		if(_invincible)
		{
			yield return new WaitForSeconds(0);
			yield break;
		}
		
		_vy += _iceBoost;
		
		_numIceBoosts++;
		
		refreshSpeed();
		
		Transform spdBoostEffect = Instantiate(Resources.Load("ParticlePrefabs/SpeedBoostEffect", typeof(Transform)), transform.position, Quaternion.identity) as Transform;
		spdBoostEffect.parent = transform;
		
		yield return new WaitForSeconds(1);
		
		_numIceBoosts--;
		
		refreshSpeed();
		
		Destroy(spdBoostEffect.gameObject);
	}
	
	/// <summary>
	/// Replaces any existing effect, so only one hard-section effect is parented to the skier.
	/// </summary>
	public void addHardSectionSpeedEffect()
	{
		if(_hardSectionBoostEffect != null)
		{
			GameObject.Destroy(_hardSectionBoostEffect.gameObject);
		}

		_hardSectionBoostEffect = Instantiate(Resources.Load("ParticlePrefabs/SpeedBoostEffect", typeof(Transform)), transform.position, Quaternion.identity) as Transform;
		_hardSectionBoostEffect.parent = transform;
	}
	
	/// <summary>
	/// killPlayer calls this on every death.
	/// </summary>
	public void removeHardSectionSpeedEffect()
	{
		if(_hardSectionBoostEffect != null)
		{
			GameObject.Destroy(_hardSectionBoostEffect.gameObject);
		}
	}
	
	/// <summary>
	/// Half a second in the air. For 0.25 s, body and skis scale to 1.3 while the shadow fades in;
	/// for the next 0.25 s they scale back to 1. Ignored while already jumping or in trip survival.
	/// While _jumping, steering acceleration is halved and stoppedEdging stays true.
	/// </summary>
	private IEnumerator jumpPlayer()
	{
		if(_jumping || _inTripSurvival)
		{
			yield break;
		}
		
		_jumping = true;
		
		_jumpShadow.renderer.enabled = true;
		
		scalePlayerUp(_jumpTime / 2, 1.3f);
		
		yield return new WaitForSeconds(_jumpTime / 2);
		
		scalePlayerDown(_jumpTime / 2);
		
		yield return new WaitForSeconds(_jumpTime / 2);
		
		// Undoes the z change made by scalePlayerUp.
		transform.SetPosZ(_skiZ);
		
		_jumping = false;
		
		_jumpShadow.renderer.enabled = false;
	}
	
	
	/// <summary>
	/// Moves the skier to jump z and tweens body and skis up over upTime with iTween, while the
	/// shadow shrinks to half and fades to alpha 1. Jumps and trip survival both use it.
	/// </summary>
	private void scalePlayerUp(float upTime, float scale)
	{
		transform.SetPosZ(_jumpZ);
		
		Hashtable playerScaleHash = iTween.Hash("scale", new Vector3(scale, scale, 1), "time", upTime, "easetype", "easeOutSine");
		
		iTween.ScaleTo(_bodySprite.gameObject, playerScaleHash);
		iTween.ScaleTo(_skiisSprite.gameObject, playerScaleHash);
		
		float shadowScale = 0.5f;
		
		Hashtable shadowScaleHash = iTween.Hash("scale", new Vector3(shadowScale, shadowScale, 1), "time", upTime, "easetype", "easeOutSine");
		
		iTween.ScaleTo(_jumpShadow.gameObject, shadowScaleHash);
		
		_jumpShadow.GetComponent<SpriteAlphaFader>().fadeAlpha(1,upTime);
	}

	/// <summary>
	/// Reverses scalePlayerUp to scale 1 and alpha 0; the caller restores z after waiting downTime.
	/// </summary>
	private void scalePlayerDown(float downTime)
	{
		Hashtable playerScaleHash = iTween.Hash("scale", new Vector3(1, 1, 1), "time", downTime, "easetype", "easeInSine");
		
		iTween.ScaleTo(_bodySprite.gameObject, playerScaleHash);
		iTween.ScaleTo(_skiisSprite.gameObject, playerScaleHash);
		
		Hashtable shadowScaleHash = iTween.Hash("scale", new Vector3(1, 1, 1), "time", downTime, "easetype", "easeInSine");
		
		iTween.ScaleTo(_jumpShadow.gameObject, shadowScaleHash);
		
		_jumpShadow.GetComponent<SpriteAlphaFader>().fadeAlpha(0,downTime);
	}
	
	/// <summary>
	/// Blinks half, full, half, full alpha in 0.1 s steps over 0.3 s. While a clip whose name
	/// contains Trip is playing, the half steps stay fully opaque.
	/// </summary>
	private IEnumerator flashBodyAlpha()
	{
		float totalFlashTime = 0.3f;
		float flashTime = totalFlashTime / 3;
		
		Color halfAlpha = new Color(1,1,1,0.5f);
		Color fullAlpha = new Color(1,1,1,1);
		
		bool tripping = _bodySpriteAnimator.CurrentClip.name.Contains("Trip");
		if(tripping)
		{
			_bodySprite.color = fullAlpha;
		}
		else {
			_bodySprite.color = halfAlpha;
		}
		
		yield return new WaitForSeconds(flashTime);
		
		_bodySprite.color = fullAlpha;
		
		yield return new WaitForSeconds(flashTime);
		
		tripping = _bodySpriteAnimator.CurrentClip.name.Contains("Trip");
		if(tripping)
		{
			_bodySprite.color = fullAlpha;
		}
		else {
			_bodySprite.color = halfAlpha;
		}
		
		yield return new WaitForSeconds(flashTime);
		
		_bodySprite.color = fullAlpha;
	}
	
	
	/// <summary>
	/// Once the trip clip has handed over to the loop, plays the loop variant that matches the
	/// current direction and helmet. This is only reached after tripPlayer used a trip-survival
	/// item, so _items is set.
	/// </summary>
	private void updateTripSurvivalAnimation()
	{
		if(_bodySpriteAnimator.CurrentClip.name.Contains("PlayerPropellerLoop"))
		{
			string animationName = "PlayerPropellerLoop";
			
			if(_direction == 1) {
				animationName += "_R";
			} else {
				animationName += "_L";
			}

			if(_items.hasCollisionSurvival())
			{
				animationName += "H";
			}
			
			_bodySpriteAnimator.Play(animationName);
		}
	}
	
	/// <summary>
	/// With a trip-survival item, it uses the item, plays the propeller trip clip, chains to the
	/// loop through AnimationCompleted and starts surviveTrip. Otherwise it sets _falling, hides
	/// skis and speed lines and plays PlayerTripRight or PlayerTripLeft; finishFalling kills the
	/// skier when that clip completes. Ignored while invincible, falling or dead, so it cannot
	/// repeat mid-fall.
	/// </summary>
	public void tripPlayer()
	{
		if(_invincible || _falling || _dead)
		{
			return;
		}

		if(_items != null && _items.hasTripSurvival())
		{
			_items.useTripSurvival();
			
			string animationName = "PlayerPropellerTrip";
			if(_direction == 1) {
				animationName += "_R";
			} else {
				animationName += "_L";
			}

			if(_items.hasCollisionSurvival())
			{
				animationName += "H";
			}
			
			_bodySpriteAnimator.Play(animationName);
			_bodySpriteAnimator.AnimationCompleted = transitionToPropellerLoop;
			
			StartCoroutine(surviveTrip());
		}
		else
		{
			// Tripped
			_falling = true;
			
			_skiisSprite.renderer.enabled = false;
			_speedLinesSprite.renderer.enabled = false;
			
			string animationName = "PlayerTrip";
			
			if(_direction == 1) {
				animationName += "Right";
			} else {
				animationName += "Left";
			}
			
			_bodySpriteAnimator.Play(animationName);
			_bodySpriteAnimator.AnimationCompleted = finishFalling;
		}
	}

	private void transitionToPropellerLoop(tk2dSpriteAnimator sprite, tk2dSpriteAnimationClip clip)
	{
		_bodySpriteAnimator.AnimationCompleted = null; // destroy callback to prevent multiple calls
		
		string animationName = "PlayerPropellerLoop";
		
		if(_direction == 1) {
			animationName += "_R";
		} else {
			animationName += "_L";
		}

		if(_items.hasCollisionSurvival())
		{
			animationName += "H";
		}
		
		_bodySpriteAnimator.Play(animationName);
	}
	
	/// <summary>
	/// Flies for 3 s at scale 1.4, then lands over 0.25 s, invincible throughout. _inTripSurvival
	/// sends Update down the movement-only path, and the ski renderer is re-enabled on landing.
	/// </summary>
	private IEnumerator surviveTrip()
	{
		_playerAudio.startPropellerAudio();
		_inTripSurvival = true;
		_invincible = true;
		scalePlayerUp(0.25f,1.4f);
		yield return new WaitForSeconds(3);
		scalePlayerDown(0.25f);
		yield return new WaitForSeconds(0.25f);
		transform.SetPosZ(_skiZ);
		_skiisSprite.renderer.enabled = true;
		_inTripSurvival = false;
		_invincible = false;
		_playerAudio.stopPropellerAudio();
	}

	/// <summary>
	/// Public iterator, so it must be run through StartCoroutine, as collideKill does. Makes the
	/// skier invincible and half transparent for 3 s, cuts _vy by 300 with a floor of 0, and spawns
	/// PlayerHelmetSplit 15 units below the body sprite.
	/// </summary>
	public IEnumerator surviveCollision() {
		_invincible = true;

		_playerAudio.playSurviveCollision();

		Color invincibleAlpha = new Color(1, 1, 1, 0.5f);
		_bodySprite.color = invincibleAlpha;

		_vy -= _collisionSlow;
		if(_vy < 0) {
			_vy = 0;
		}

		Vector3 helmetSpawn = transform.FindChild("PlayerSprite").position + Vector3.forward * 0.1f + Vector3.up * -15;
		Instantiate(Resources.Load("PlayerHelmetSplit", typeof(Transform)), helmetSpawn, Quaternion.identity);

		yield return new WaitForSeconds(3);

		Color fullAlpha = new Color(1, 1, 1, 1);
		_bodySprite.color = fullAlpha;
		_invincible = false;
	}
	
	/// <summary>
	/// Uses up a helmet item if one is held. Otherwise it counts the death in the PlayerPrefs key
	/// NumPlayerDeaths, reports run distance by starting region (nothing in SecretScene), plays the
	/// collide clip and kills.
	/// </summary>
	public void collideKill()
	{
		if(_invincible || _falling || _dead)
		{
			return;
		}

		if(_items != null && _items.hasCollisionSurvival())
		{
			_items.useCollisionSurvival();
			StartCoroutine(surviveCollision());
		}
		else
		{
			GA.API.Design.NewEvent("PlayerDied");
			int numPlayerDeaths = PlayerPrefs.GetInt("NumPlayerDeaths");
			numPlayerDeaths++;
			PlayerPrefs.SetInt("NumPlayerDeaths", numPlayerDeaths);
			
			if(Application.loadedLevelName.Equals("SecretScene"))
			{
			}
			else if(ScenePreferences.startedInForest())
			{
				GA.API.Design.NewEvent("RunDistance:Forest", _distanceMeter.displayDistanceMinusStartPosition());
			}
			else if(ScenePreferences.startedInYetiValley())
			{
				GA.API.Design.NewEvent("RunDistance:YetiValley", _distanceMeter.displayDistanceMinusStartPosition());
			}
			else if(ScenePreferences.startedInTotemTrials())
			{
				GA.API.Design.NewEvent("RunDistance:TotemTrials", _distanceMeter.displayDistanceMinusStartPosition());
			}
			else
			{
				GA.API.Design.NewEvent("RunDistance:TopOfMountain", _distanceMeter.displayDistanceMinusStartPosition());
			}
			
			
			_skiisSprite.renderer.enabled = false;
			_speedLinesSprite.renderer.enabled = false;
			
			_bodySpriteAnimator.Play("PlayerCollide");
			
			killPlayer();
		}
	}
	
	/// <summary>
	/// Ravine fall: hides skis and speed lines, plays RavineFall and kills.
	/// </summary>
	public void fallKill()
	{
		_skiisSprite.renderer.enabled = false;
		_speedLinesSprite.renderer.enabled = false;
		
		_bodySpriteAnimator.Play("RavineFall");
		
		killPlayer();
	}
	
	/// <summary>
	/// Same visuals as fallKill without killPlayer, so no manager is notified.
	/// </summary>
	public void fallAndDontKill()
	{
		_skiisSprite.renderer.enabled = false;
		_speedLinesSprite.renderer.enabled = false;
		
		_bodySpriteAnimator.Play("RavineFall");
	}
	
	/// <summary>
	/// Resets items, scale, z, skis, penguins and state flags, but leaves _vx, _vy and _rotation
	/// alone. Because _standing is cleared, Update resumes at once. After a death, stand has zeroed
	/// both velocities, so _vy climbs from 0 to base at _yAccel, about 2.14 s at any percent, since
	/// both scale together.
	/// </summary>
	public void respawn()
	{
		if(_items != null) 
		{
			_items.reset();
		}

		transform.localScale = new Vector3(1, 1, 1);
		transform.SetPosZ(_skiZ);
		
		_skiisSprite.renderer.enabled = true;
		
		_playerAudio.stopNatureAudio();
		
		_babyPenguinSprite.renderer.enabled = false;
		_droppedBabyPenguinSprite.renderer.enabled =false;
		
		_falling = false;
		_standing = false;
		_skidStopping = false;
		_waitForNextUp = false;
		_dead = false;
		_invincible = false;

		if(_adManager)
		{
			_adManager.playerRespawned();
		}

		_bodySpriteAnimator.Play("PlayerStart");

		_bodySprite.SortingOrder = 0;
	}
	
	/// <summary>
	/// The body runs once per life, because _dead blocks repeats until respawn. It drops a carried
	/// penguin, stands the skier (zeroing velocity and hiding speed lines), faces right with level
	/// skis and notifies each manager found in Start. The pattern manager's current pattern name is
	/// reported as a KilledByPattern event.
	/// </summary>
	public void killPlayer()
	{
		if(_invincible)
		{
			return;
		}

		if(!_dead)
		{
			if(_babyPenguinSprite.renderer.enabled)
			{
				_droppedBabyPenguinSprite.renderer.enabled = true;
				_babyPenguinSprite.renderer.enabled = false;
			}

			_dead = true;
			_falling = false;
			stand();
			
			_rotation = 0;
			_direction = 1;
			rotateSkisToDegrees(0);
			
			removeHardSectionSpeedEffect();
			
			_playerAudio.playNatureAudio();
	
			if(_endlessLevelManager)
			{
				_endlessLevelManager.playerDied();
			}

			if(_secretLevelManager)
			{
				_secretLevelManager.playerDied();
			}

			if(_welcomeLevelManager)
			{
				_welcomeLevelManager.playerDied();
			}

			if(_adManager)
			{
				_adManager.playerDied();
			}


			if(_patternManager)
			{
				String patternName = _patternManager.currentPattern().transform.name;
				string gaString = "KilledByPattern:" + patternName + "Pattern";
				GA.API.Design.NewEvent(gaString);
			}
		}
	}
	
	/// <summary>
	/// AnimationCompleted handler for the trip clip; shows the snow burst, then kills.
	/// </summary>
	public void finishFalling(tk2dSpriteAnimator sprite, tk2dSpriteAnimationClip clip)
	{
		_tripSnowSpriteAnimator.renderer.enabled = true;
		_tripSnowSpriteAnimator.Play();
		
		killPlayer();
	}
	
	public bool isDead()
	{
		return _dead;
	}
	
	public bool isFalling()
	{
		return _falling;
	}
	
	public float minY()
	{
		return this.transform.position.y + 16;
	}
	
	public void grabBabyPenguin()
	{
		_babyPenguinSprite.renderer.enabled = true;
	}
	
	// BEGIN speed

	public void refreshSpeed()
	{
		// Recomputes derived speeds from the section percent, picking up the current tune-up and
		// ice-boost counts.
		setSpeedPercent(_sectionSpeedPercent);
	}

	public float sectionSpeedPercent()
	{
		return _sectionSpeedPercent;
	}
	
	/// <summary>
	/// Stores the new base percent, so later refreshSpeed calls return to it.
	/// </summary>
	public void setSectionSpeedPercent(float sectionSpeedPercent)
	{
		_sectionSpeedPercent = sectionSpeedPercent;
		
		setSpeedPercent(_sectionSpeedPercent);
	}

	/// <summary>
	/// The percent plus 0.05 per tune-up plus 0.1 per active ice boost scales every working value.
	/// Percent 0.8 with two tune-ups and one boost gives 1.0, so _baseVy is 375 and _xMaxSpeed is
	/// 550; without the boost it gives 0.9 and _baseVy 337.5. _vy itself is not changed here;
	/// updateY moves it toward the new base.
	/// </summary>
	public void setSpeedPercent(float percent)
	{
		_currentSpeedPercent = percent;
		
		if(_items != null)
		{
			_currentSpeedPercent += _items.numTuneUps() * _tuneUpSpeedBoost;
		}
		_currentSpeedPercent += _numIceBoosts * _iceBoostPercentIncrease;
		
		_xAccel = _xAccelDefault * _currentSpeedPercent;
		_friction = _frictionDefault * _currentSpeedPercent;
		_xMaxSpeed = _xMaxSpeedDefault * _currentSpeedPercent;
		_yAccel = _yAccelDefault * _currentSpeedPercent;
		_baseVy = _baseVyDefault * _currentSpeedPercent;
		_skidStoppingSpeedDecrease = _skidStoppingSpeedDecreaseDefault * _currentSpeedPercent;
	}
	
	// END speed
	
	public void skidStop()
	{
		// Only respawn clears this flag; until then updateY and updateRotation keep running the
		// stop, and _vy stays at 0 once it gets there.
		_skidStopping = true;
	}
	
	/// <summary>
	/// Zeroes both velocities and sets _standing, so Update skips movement until ski, unpause or
	/// respawn clears it.
	/// </summary>
	public void stand()
	{
		_vx = 0;
		_vy = 0;
		
		_standing = true;

		if(_speedLinesSprite)
		{
			_speedLinesSprite.renderer.enabled = false;
		}
	}

	/// <summary>
	/// Resumes the moving branch of Update with collapsed speed lines. Velocity is not restored, so
	/// _vy builds from its current value.
	/// </summary>
	public void ski()
	{
		_standing = false;
	
		_speedLinesSprite.renderer.enabled = true;
		
		Vector3 speedLinesScale = _speedLinesSprite.scale;
		speedLinesScale.y = 0;
		_speedLinesSprite.scale = speedLinesScale;
	}
	
	/// <summary>
	/// Stops both animators and sets _standing. unpause clears _standing unconditionally, so
	/// unpausing after a stand also resumes movement.
	/// </summary>
	public void pause()
	{
		_standing = true;
		
		_bodySpriteAnimator.Stop();
		_speedLinesSpriteAnimator.Stop();
	}
	
	public void unpause()
	{
		_standing = false;
		
		_bodySpriteAnimator.Play();
		_speedLinesSpriteAnimator.Play();
	}
	
	/// <summary>
	/// Makes Update ignore steering until the next left mouse release; see updateWaitForNextUp.
	/// </summary>
	public void waitForNextUp()
	{
		_waitForNextUp = true;
	}
	
}
