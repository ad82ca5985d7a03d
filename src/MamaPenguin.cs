/*
 * Reacts to the player's collision collider. If the player's carried baby sprite is visible, it is
 * hidden, this penguin's own baby sprite is shown and the found speech is forced. Otherwise the
 * where-is speech is forced.
 */
using UnityEngine;

public class MamaPenguin : MonoBehaviour
{
	private Player _player;
	public tk2dSprite _babyPenguin;
	public SpeechCollider _whereIsMyBabySpeech;
	public SpeechCollider _youFoundMyBabySpeech;

	void Start()
	{
		_player = GameObject.Find("Player").GetComponent<Player>();
	}
	
	void OnTriggerEnter(Collider other)
	{
		if(other.transform.name.Equals("CollisionCollider"))
		{
			if(_player._babyPenguinSprite.renderer.enabled)
			{
				_player._babyPenguinSprite.renderer.enabled = false;
				_babyPenguin.renderer.enabled = true;
				_youFoundMyBabySpeech.forceSay();
			}
			else
			{
				_whereIsMyBabySpeech.forceSay();	
			}
		}
	}
}
