/*
 * Pushes the reward behind the player once the centre of the reward's collider rises above the
 * player. It does this by moving the reward to 1 unit past the player's starting z.
 * resetBehindPlayer restores the spawn depth and re-arms the check.
 */
using UnityEngine;

public class SecretReward : MonoBehaviour {

	GameObject _playerObj;
	bool _behindPlayer;
	float _spawnZ;
	float _behindPlayerZ;
	
	protected virtual void Start () {
		_playerObj = GameObject.Find("Player");
		_spawnZ = transform.position.z;
		_behindPlayerZ = _playerObj.transform.position.z + 1.0f;
		_behindPlayer = false;
	}
	
	protected virtual void Update () {
		if(!_behindPlayer){
			if(collider.bounds.center.y > _playerObj.transform.position.y)
			{
				_behindPlayer = true;
				float diff = _behindPlayerZ - transform.position.z;
				transform.SetPosZ(transform.position.z + diff);
			}
		}
	}
	
	public void resetBehindPlayer()
	{
		_behindPlayer = false;
		transform.SetPosZ(_spawnZ);
	}
}
