/*
 * Handles the player's sound effects. Update plays the jump and trip-impact sounds once each time
 * the matching player state turns from false to true. The public methods let other scripts start
 * or stop the remaining sources when needed.
 */
using UnityEngine;
using System.Collections;

public class PlayerAudio : MonoBehaviour {

	private Player _player;
	
	public AudioSource _edgeAudio;
	public AudioSource _jumpAudio;
	private bool _previouslyJumping;
	public AudioSource _tripHitGroundAudio;
	private bool _previouslyHitGround;
	public AudioSource _pineconePickupAudio;
	public AudioSource _enterExitShopAudio;
	public AudioSource _propellerAudio;
	public AudioSource _surviveCollisionAudio;
	public AudioSource _fallDownRavineAudio;
	public AudioSource _hitBushAudio;

	public AudioSource _natureAudio;

	// Use this for initialization
	void Start () {
		_player = GameObject.Find("Player").GetComponent<Player>();
	}
	
	// Update is called once per frame
	void Update () 
	{
		// _previouslyJumping holds last frame's value, so the sound fires on the frame a jump
		// begins, not on every frame of the jump.
		if(_player._jumping && !_previouslyJumping)
		{
			_jumpAudio.Play();
		}
		_previouslyJumping = _player._jumping;
		
		// The trip snow animator's renderer being enabled serves as the hit-ground signal; the
		// edge check plays the impact sound once each time it appears.
		bool isHitGround = _player._tripSnowSpriteAnimator.renderer.enabled;
		if(!_previouslyHitGround && isHitGround)
		{
			_tripHitGroundAudio.Play();
		}
		_previouslyHitGround = isHitGround;
	}
	
	public void playEdgeAudio()
	{
		_edgeAudio.Play();
	}
	
	public void stopEdgeAudio()
	{
		_edgeAudio.Stop();
	}
	
	public void playPineconePickup()
	{
		_pineconePickupAudio.Play();
	}
	
	public void playEnterExitShopAudio()
	{
		_enterExitShopAudio.Play();
	}
	
	public void startPropellerAudio()
	{
		_propellerAudio.Play();
	}
	
	public void stopPropellerAudio()
	{
		_propellerAudio.Stop();
	}
	
	public void playSurviveCollision()
	{
		_surviveCollisionAudio.Play();
	}
	
	public void playFallDownRavine()
	{
		_fallDownRavineAudio.Play();
	}
	
	public void playHitBushAudio()
	{
		_hitBushAudio.Play();
	}
	
	public void playNatureAudio()
	{
		_natureAudio.Play();
	}
	
	public void stopNatureAudio()
	{
		_natureAudio.Stop();
	}
	
	public void fadeOutNatureAudio(float fadeTime)
	{
		// Tweens only the nature source's volume to 0 over fadeTime; the source keeps playing
		// silently unless stopNatureAudio is called.
		Hashtable decreaseVolume = iTween.Hash("audiosource", _natureAudio, "volume", 0.0f, "time", fadeTime);
		iTween.AudioTo(gameObject, decreaseVolume);
	}
}
