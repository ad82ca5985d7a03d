/*
 * Leaves an after-image trail behind the player. Every second frame it clones the hidden first
 * child at the player sprite's position, slightly further back in z. It copies the current sprite
 * frame to the clone and enables the clone's fading script.
 */
using UnityEngine;

public class SpdBoostEffect : MonoBehaviour {

	Transform _dummySprite;
	Transform _trailSprite;
	int _frameCount;
	tk2dBaseSprite _playerSprite;
	
	void Start () 
	{
		_playerSprite = GameObject.Find("PlayerSprite").GetComponent<tk2dBaseSprite>();
		_dummySprite = transform.GetChild(0);
	}
	
	void Update () 
	{	
		_frameCount++;
		
		if(_frameCount % 2 == 0)
		{	
			_trailSprite = (Transform)Instantiate(_dummySprite, _playerSprite.transform.position + (Vector3.forward * 0.1f), Quaternion.identity);
			_trailSprite.GetComponent<tk2dBaseSprite>().spriteId = _playerSprite.spriteId;
			
			_trailSprite.renderer.enabled = true;
			_trailSprite.GetComponent<SpdBoostSprite>().enabled = true;
		}
	}
}
