/*
 * On each entry of the player's collision collider, unless the player is in trip survival, calls
 * hitIce and plays the ice boost sound.
 */
using UnityEngine;

public class Ice : MonoBehaviour {
	
	private Player _player;
	private AudioPlayer _audioPlayer;
	
	void Start () 
	{
		_player = GameObject.Find("Player").GetComponent<Player>();	
		_audioPlayer = GameObject.Find("AudioPlayer").GetComponent<AudioPlayer>();
	}
	
	void OnTriggerEnter(Collider other)
	{
		if(other.transform.name.Equals("CollisionCollider") && !_player._inTripSurvival)
		{
			_player.hitIce();	
			_audioPlayer.iceBoost();
		}
	}
}
