/*
 * When the pinecone collider reaches this trigger while the player is invincible, it stands the
 * player up and fades the screen over 1 s. It then loads the secret scene with the Totem Trials
 * secret selected.
 */
using UnityEngine;
using System.Collections;

public class TotemTrialsSecretStopPlayer : MonoBehaviour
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
			Debug.Log("ATTEMPTING TO STOP PLAYER");
			if(_player._invincible)
			{
				_player.stand();
				StartCoroutine(fadeToSecretScene());
			}
		}
	}
	
	IEnumerator fadeToSecretScene()
	{
		float fadeTime = 1.0f;
		GameObject.Find("LevelFadeSprite").GetComponent<SpriteAlphaFader>().fadeAlpha(1.0f, fadeTime);
		
		yield return new WaitForSeconds(fadeTime);
		SecretManager.currentSecret = SecretManager.TOTEM_TRIALS_SECRET;
        Application.LoadLevel("SecretScene");
	}
}
