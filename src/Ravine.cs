/*
 * When the player's collision collider enters while the player is neither invincible nor jumping,
 * the ravine drops the player sprite's sorting order to -8. It then plays the fall audio and calls
 * fallKill, logging an analytics event if the player is then dead.
 */
using UnityEngine;

public class Ravine : MonoBehaviour
{	
	private Player _player;
	
	void Start ()
	{
		_player = GameObject.Find("Player").GetComponent<Player>();	
	}
	
	void OnTriggerEnter(Collider other)
	{
		if(other.transform.name.Equals("CollisionCollider") && !_player._invincible && !_player._jumping)
		{
			GameObject.Find("PlayerSprite").GetComponent<tk2dSprite>().SortingOrder = -8;
			_player.GetComponentInChildren<PlayerAudio>().playFallDownRavine();
			_player.fallKill();
			if(_player.isDead())
			{
				GA.API.Design.NewEvent("KilledBy:Ravine");
			}
		}
	}
}
