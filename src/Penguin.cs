/*
 * A penguin in one of three modes: a stander does nothing, _stander wins over _walker, and a
 * slider is used when neither is set. Walkers and sliders start one iTween move the first time
 * they come into range of a camera that is not panning; _moving stops a second start. Sliders turn
 * to face the player every frame. Contact with a non-jumping player plays the hit sound, then
 * either survives (Rubber in the name) or trips the player.
 */
using UnityEngine;

public class Penguin : MonoBehaviour {
	
	public bool _walker;
	public bool _stander;
	
	private tk2dSprite _sprite;
	private tk2dSpriteAnimator _spriteAnimator;
	private bool _moving;
	private tk2dCamera _camera;
	private SlalomCam _slalomCam;
	
	float _onScreenSlideBuffer = 200.0f; // if the penguin is this close to the bottom of the screen start sliding
	float _slideDistance = -400.0f;
	float _slideTime = 3.0f;
	
	private Player _player;
	
	public AudioSource _penguinJump;
	public AudioSource _penguinHit;
	
	void Start ()
	{
		_sprite = GetComponent<tk2dSprite>();
		_spriteAnimator = GetComponent<tk2dSpriteAnimator>();
		_moving = false;
		_camera = GameObject.Find("tk2dCamera").GetComponent<tk2dCamera>();
		_slalomCam = _camera.GetComponent<SlalomCam>();
		_player = GameObject.Find("Player").GetComponent<Player>();
	}
	
	void Update ()
	{
		if(_stander)
		{
			standerUpdate();
		}
		else if(_walker)
		{
			walkerUpdate();
		}
		else
		{
			sliderUpdate();
		}
	}
	
	private void standerUpdate()
	{
	
	}
	
	private void walkerUpdate()
	{
		if(!_moving && !_slalomCam._panning)
		{
			// dist is below the screen height exactly when the penguin's y is above the camera's
			// y.
			float cameraTop = _camera.transform.position.y + _camera.nativeResolutionHeight;
			float dist = cameraTop - transform.position.y;
			if(dist < _camera.nativeResolutionHeight)
			{
				_moving = true;
				
				float horMove = _camera.transform.position.x;
				float penguinWidth = Mathf.Abs(_sprite.GetBounds().size.x);
				
				// A positive x scale walks past the left edge and a negative one past the right.
				// Each moves at 50 units per second, so a 200-unit walk takes 4 seconds.
				if(_sprite.scale.x > 0)
				{
					horMove-=penguinWidth;
				}
				else
				{
					horMove+=_camera.nativeResolutionWidth + penguinWidth;
				}
				
				float myDist = Mathf.Abs(transform.position.x - horMove);
				float walkTime = myDist/50;
				
				iTween.MoveTo(gameObject, iTween.Hash("x", horMove, "easetype", "linear", "time", walkTime));
				_spriteAnimator.Play("PenguinWalk");
			}
		}
	}
	
	private void sliderUpdate()
	{
		if(!_moving && !_slalomCam._panning)
		{
			float cameraTop = _camera.transform.position.y + _camera.nativeResolutionHeight;
			float dist = cameraTop - transform.position.y;
			// Starts once the penguin's y is more than 200 above the camera's y. Example: a native
			// height of 640 starts it within 440 of the top edge.
			if(dist + _onScreenSlideBuffer < _camera.nativeResolutionHeight)
			{
				_moving = true;
				iTween.MoveBy(gameObject, iTween.Hash("y", _slideDistance, "easetype", "linear", "time", _slideTime));
				_spriteAnimator.Play("PenguinJump");
				// When the jump clip ends, finishJumping switches to the slide clip.
				_spriteAnimator.AnimationCompleted = finishJumping;
				
				// The pitch is shifted by up to 0.2 either way before the single play.
				_penguinJump.pitch += Random.Range(-0.2f, 0.2f);
				_penguinJump.Play();
			}
		}
		
		//flip penguin to face player
		Vector3 newScale = _sprite.scale;
		// Faces negative x scale by default, flipped to positive when the player is to the left.
		newScale.x = Mathf.Abs(_sprite.scale.x) * -1;
		if(_player.transform.position.x < transform.position.x)
		{
			newScale.x *= -1;				
		}
		_sprite.scale = newScale;
	}
	
	private void finishJumping(tk2dSpriteAnimator sprite, tk2dSpriteAnimationClip clip)
	{
		_spriteAnimator.Play("PenguinSlide");
	}
	
	void OnTriggerEnter(Collider other)
	{
		if(other.transform.name.Equals("CollisionCollider") && !_player._jumping)
		{
			_penguinHit.Play();
			if(transform.name.Contains("Rubber"))
			{
				StartCoroutine(_player.surviveCollision());
			}
			else
			{
				_player.tripPlayer();
			}
			if(_player.isDead())
			{
				GA.API.Design.NewEvent("KilledBy:Penguin");
			}
		}
	}
}
