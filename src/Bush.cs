/*
 * A bush slows the player once, the first time the player's collision collider enters it while the
 * player is not jumping. It plays hit audio and spawns a particle effect parented to the bush.
 * Once the bush's collider centre is above the player, it is moved back in z to sit behind the
 * player.
 */
using UnityEngine;

public class Bush : MonoBehaviour {
	
	protected Player _player;
	bool _behindPlayer;
	float _behindPlayerZ;
	private bool _slowedPlayer;
	
	public virtual void Start ()
	{
		_player = GameObject.Find("Player").GetComponent<Player>();	
		_behindPlayer = false;
		_behindPlayerZ = _player.transform.position.z + 1;
	}
	
	public virtual void Update ()
	{
		if(!_behindPlayer)
		{
			if(this.collider.bounds.center.y > _player.transform.position.y)
			{
				_behindPlayer = true;
				
				// Both z values are truncated before subtracting. Example: behind z 5.0 and bush z
				// 2.7 give diff 3, so z becomes 5.7.
				int diff = (int)_behindPlayerZ - (int)transform.position.z;
				transform.SetPosZ(transform.position.z + diff);
			}
		}
	}
	
	void OnTriggerEnter(Collider other)
	{
		if(other.transform.name.Equals("CollisionCollider") && !_player._jumping && !_slowedPlayer)
		{
			_slowedPlayer = true;
			_player.hitBush();
			_player.GetComponentInChildren<PlayerAudio>().playHitBushAudio();
			var particles = (Transform)Instantiate(Resources.Load("ParticlePrefabs/Bush_Collide_Particles", typeof(Transform)), new Vector3(_player.transform.position.x, transform.position.y, transform.position.z), Quaternion.identity);
			particles.parent = transform;	
		}
	}
}
