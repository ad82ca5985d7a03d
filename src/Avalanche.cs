/*
 * An avalanche that, while active, moves down the slope after the player each unpaused frame. It
 * trips the player on contact, and shakes the shake container and sets its own audio volume by how
 * close it is to the screen. All distances are world y values. They are measured against the
 * player and against the camera's top edge (camera y plus tk2dCamera's native height) and bottom
 * edge. If it falls too far behind while above the screen, it is snapped back toward the player;
 * the allowed gap depends on camera panning and hard patterns. respawn reapplies the player offset
 * recorded in Start.
 */
using UnityEngine;

public class Avalanche : MonoBehaviour {
	
	/// <summary>
	/// Starts false, so Update does nothing until setActive(true) is called.
	/// </summary>
	private bool _active;
	
	private static float MAX_PANNING_DISTANCE_TO_PLAYER = 1000f;
	private static float MAX_DISTANCE_TO_PLAYER = 400f;
	private static float MAX_HARD_DISTANCE_TO_PLAYER = 180f;
	private static float SLOW_DOWN_DISTANCE = 50f; //distance from top of screen where avalanche slows to make it easier to jump onto chairlifts

	public AudioSource _avalancheAudio;
	private Player _player;
	private GameObject _cameraObject;
	private SlalomCam _slalomCam;
	private GameObject _shakeContainerObject;
	private PatternManager _patternManager;

	/// <summary>
	/// Avalanche y minus player y at Start; respawn puts the avalanche back at this offset.
	/// </summary>
	private float _spawnDistanceToPlayer;
	/// <summary>
	/// Shake container x at Start; the shake is pulled back to this x every _recenterTimeLimit
	/// seconds.
	/// </summary>
	private float _recenterX;
	private float _recenterTimer;
	
	/// <summary>
	/// Base speed in units per second, scaled each frame by the player's sectionSpeedPercent.
	/// </summary>
	private float _vy = 260; // speed at which it moves
	/// <summary>
	/// The avalanche's y must be more than this many units below the player's y before the player
	/// is tripped.
	/// </summary>
	private float colliderBuffer = 20;

	private float _shakeDistance = 100; //distance from either screen edge at which we perform our camera shake
	private float _recenterTimeLimit = 0.3f; //amount of time since last shake before we start resetting camera position
	private float _shakeScale = 1.5f;
	
	void Start ()
	{
		_player = GameObject.Find("Player").GetComponent<Player>();
		_cameraObject = GameObject.Find("tk2dCamera");
		_slalomCam = _cameraObject.GetComponent<SlalomCam>();
		_shakeContainerObject = GameObject.Find("ShakeContainer");
		_patternManager = GameObject.Find("Manager").GetComponent<PatternManager>();
		
		_recenterX = _shakeContainerObject.transform.position.x;
		_spawnDistanceToPlayer = transform.position.y - _player.transform.position.y;
		
		_avalancheAudio.Play();
	}
	
	void Update()
	{
		if (Time.timeScale == 0 || !_active)
		{
			return;
		}
		
		updatePosition();
		checkIfPlayerKilled();
		updateCameraShake();
	}

	public void respawn ()
	{
		this.transform.SetPosY(_player.transform.position.y + _spawnDistanceToPlayer);
	}	
	
	private void updatePosition()
	{
		// True when the avalanche is above the top edge of the screen.
		bool avalanchePastMinDistanceToPickUp = (distanceToTopOfScreen() < 0);
		
		bool avalancheTooFarBehind = false;
		
		// The allowed gap is 1000 while the camera pans, 180 on a hard pattern and 400 otherwise.
		if(_slalomCam._panning)
		{
			avalancheTooFarBehind = absDistanceToPlayer() > MAX_PANNING_DISTANCE_TO_PLAYER;
		}
		else if(_patternManager.isOnHardPattern())
		{
			avalancheTooFarBehind = absDistanceToPlayer() > MAX_HARD_DISTANCE_TO_PLAYER;
		}
		else
		{
			avalancheTooFarBehind = absDistanceToPlayer() > MAX_DISTANCE_TO_PLAYER;
		}
		
		// Example: normal pattern, not panning, above the screen and 450 from the player, so it is
		// placed 390 above the player.
		if (avalanchePastMinDistanceToPickUp && avalancheTooFarBehind)
		{
			if(_slalomCam._panning)
			{
				setDistanceToPlayer(MAX_PANNING_DISTANCE_TO_PLAYER-10);
			}
			else if(_patternManager.isOnHardPattern())
			{
				setDistanceToPlayer(MAX_HARD_DISTANCE_TO_PLAYER-10);
			}
			else
			{
				setDistanceToPlayer(MAX_DISTANCE_TO_PLAYER-10);
			}
		}
		else
		{
			// Example: sectionSpeedPercent 0.5 gives 130 units per second, cut to 117 within 50
			// units of the top edge on a non-hard pattern.
			float myVy = _player.sectionSpeedPercent() * _vy;
			if (!(_patternManager.isOnHardPattern()) && absDistanceToTopOfScreen() < SLOW_DOWN_DISTANCE)
			{
				myVy *= 0.9f;
			}
			transform.Translate(Vector3.up * myVy * -1 * Time.deltaTime);
		}
	}
	
	private void checkIfPlayerKilled()
	{
		// A player who is already dead or falling is not tripped again.
		bool playerNotDead = !_player.isDead() && !_player.isFalling();
		float avalancheY = transform.position.y + colliderBuffer;
		float playerY = _player.transform.position.y;
		bool avalancheCloseToPlayer = avalancheY < playerY;
		
		if (playerNotDead && avalancheCloseToPlayer)
		{
			_player.tripPlayer();
			// tripPlayer does not always kill, so the analytics event is sent only if the player
			// is dead afterwards.
			if(_player.isDead())
			{
				GA.API.Design.NewEvent("KilledBy:Avalanche");
			}
		}
	}
	
	private void updateCameraShake()
	{
		_recenterTimer += Time.deltaTime;
		// This frame skips the shake and leaves the volume unchanged; only x is reset, so y
		// offsets from earlier shakes remain.
		if (_recenterTimer > _recenterTimeLimit)
		{
			//bring the camera back to its original x position, but allow other axes
			_recenterTimer = 0;
			_shakeContainerObject.transform.SetPosX(_recenterX);
		}
		else if (absDistanceToTopOfScreen() < _shakeDistance || isOnScreen() || absDistanceToBottomOfScreen() < _shakeDistance)
		{
			// Stays 0 while on screen, giving the full shake and full volume.
			float shakeDistance = 0;
			if (isAboveScreen())
			{
				shakeDistance = absDistanceToTopOfScreen();
			}
			else if (isBelowScreen())
			{
				shakeDistance = absDistanceToBottomOfScreen();			
			}
			
			// Example: 40 units above the top gives 0.6, a magnitude of 0.9 and a volume of 0.6;
			// on screen gives 1 and 1.5.
			float shakePercentage = (_shakeDistance - shakeDistance) / _shakeDistance;
			float shakeMagnitude = shakePercentage * _shakeScale;
				
			_avalancheAudio.volume = shakePercentage;
				
				
			//perform externally facing x randomization
			Vector3 position = _shakeContainerObject.transform.position;
			
			// x and y each move by the full magnitude in a random direction, added to the
			// container's current position.
			if(Random.value < 0.5)
			{
				position.x -= shakeMagnitude;
			}
			else
			{
				position.x += shakeMagnitude;
			}
			
			if(Random.value < 0.5)
			{
				position.y -= shakeMagnitude;
			}
			else
			{
				position.y += shakeMagnitude;
			}
			
			_shakeContainerObject.transform.position = position;
		}
		else
		{
			_avalancheAudio.volume = 0;
		}
	}
	
	
	
	private bool isOnScreen()
	{
		return !isAboveScreen() && !isBelowScreen();
	}
	
	private bool isAboveScreen ()
	{
		return distanceToTopOfScreen() < 0;
	}

	private bool isBelowScreen ()
	{
		// The bottom edge is taken as 375 below the camera's y.
		return distanceToBottomOfScreen() > 0;
	}

	
	private float absDistanceToPlayer()
	{
		return Mathf.Abs(distanceToPlayer());
	}
	
	private float distanceToPlayer()
	{
		float playerY = _player.transform.position.y;
		float avalancheY = this.transform.position.y;
		// Positive when the player is above the avalanche; setDistanceToPlayer uses the same sign.
		float distance = playerY - avalancheY;
		return distance;
	}
	
	private void setDistanceToPlayer(float distance)
	{
		float playerY = _player.transform.position.y;
		this.transform.SetPosY(playerY + distance);
	}
	
	private float absDistanceToTopOfScreen()
	{
		return Mathf.Abs(distanceToTopOfScreen());
	}

	private float distanceToTopOfScreen()
	{
		float cameraY = _cameraObject.transform.position.y;
		float screenHeight = _cameraObject.GetComponent<tk2dCamera>().nativeResolutionHeight;
		float screenTopY = cameraY + screenHeight;
		float avalancheY = this.transform.position.y;		
		float distance = screenTopY - avalancheY;
		return distance;
	}
	
	/// <summary>
	/// A positive distance places the avalanche above the top edge.
	/// </summary>
	private void setDistanceToTopOfScreen(float distance)
	{
		float cameraY = _cameraObject.transform.position.y;
		float screenHeight = _cameraObject.GetComponent<tk2dCamera>().nativeResolutionHeight;
		float screenTopY = cameraY + screenHeight;
		
		this.transform.SetPosY(screenTopY + distance);
	}
	
	private float absDistanceToBottomOfScreen()
	{
		return Mathf.Abs(distanceToBottomOfScreen());
	}
	
	private float distanceToBottomOfScreen()
	{
		float cameraY = _cameraObject.transform.position.y;
		float avalancheY = this.transform.position.y;		
		float distance = cameraY - avalancheY - 375;
		return distance;
	}
	
	public void setActive(bool active)
	{
		_active = active;
		
		// Pausing rather than stopping lets the audio resume where it left off.
		if(active)
		{
			_avalancheAudio.Play();
		}
		else
		{
			_avalancheAudio.Pause();
		}
	}
}
