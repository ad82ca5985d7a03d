/*
 * Sends the player into the forest secret. Touching this trigger with the player's collision
 * collider snaps the player to a fall point. A coroutine then stops the avalanche, plays audio and
 * drops the player, then fades the screen and loads the secret scene.
 */
using UnityEngine;
using System.Collections;

public class ForestSecretPortal : MonoBehaviour {

	private Player _player;
	private Avalanche _avalanche;
	private SpriteAlphaFader _levelFader;
	public Transform _playerFallTransform;
	public AudioSource _goToSecretAudio;
	
	void Start ()
	{
		_player = GameObject.Find("Player").GetComponent<Player>();
		_avalanche = GameObject.Find("Avalanche").GetComponent<Avalanche>();
		_levelFader = GameObject.Find("LevelFadeSprite").GetComponent<SpriteAlphaFader>();
	}
	
	void OnTriggerEnter(Collider other)
	{
		if(other.transform.name.Equals("CollisionCollider"))
		{
			// Only x and y are moved, so the player's depth is kept.
			_player.transform.SetPosX(_playerFallTransform.position.x);
			_player.transform.SetPosY(_playerFallTransform.position.y);
			StartCoroutine(transportPlayer());
		}
	}
	
	IEnumerator transportPlayer()
	{
		GameObject.Find("PlayerSprite").GetComponent<tk2dSprite>().SortingOrder = -8;
		_player.stand();
		_avalanche.setActive(false);
		_goToSecretAudio.Play();
		
		_player.fallAndDontKill();
		yield return new WaitForSeconds(0.3f);
		
		_levelFader.fadeAlpha(1.0f, 1.0f);
		yield return new WaitForSeconds(1.0f);
		
		SecretManager.currentSecret = SecretManager.FOREST_SECRET;
        Application.LoadLevel("SecretScene");
	}
}
