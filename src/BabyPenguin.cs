/*
 * Bobs the baby penguin up and down; when the player's pinecone collider touches it and the player
 * is not jumping, it plays a noise, hands the baby to the player and hides itself and its shadow.
 */
using UnityEngine;
using System.Collections;

public class BabyPenguin : MonoBehaviour
{
	private Player _player;
	public tk2dSprite _shadow;
	public AudioSource _penguinNoise;

		void Start()
	{
		_player = GameObject.Find("Player").GetComponent<Player>();
		// Moves 20 units in y over 0.25 s, then ping-pongs back and forth.
		Hashtable hash = iTween.Hash("y", 20.0f, "time", 0.25, "easetype", "easeInSine", "looptype", "pingPong");
		iTween.MoveBy(gameObject, hash);
	}
	
	void OnTriggerEnter(Collider other)
	{
		if(other.transform.name.Equals("PineconeCollider"))
		{	
			if(!_player._jumping)
			{
				_penguinNoise.Play();
				_player.grabBabyPenguin();
				renderer.enabled = false;
				_shadow.renderer.enabled = false;
			}
		}
	}
}
