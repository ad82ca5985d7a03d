/*
 * Sets the player invincible on pinecone contact; TotemTrialsSecretStopPlayer acts only when that
 * flag is set.
 */
using UnityEngine;

public class TotemTrialsSecretCollider : MonoBehaviour 
{
	private Player _player;
	
	void Start()
	{
		_player = GameObject.Find("Player").GetComponent<Player>();
	}
	
	void OnTriggerEnter(Collider other)
	{
		if(other.transform.name.Equals("PineconeCollider"))
		{
			_player._invincible = true;
		}
	}
}
