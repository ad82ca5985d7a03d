/*
 * Calls killPlayer once, the first time a collider whose object is named CollisionCollider enters
 * this trigger; later entries are ignored.
 */
using UnityEngine;

public class GatePoleKiller : MonoBehaviour {
    
    Player _player;
    string type;

    bool _hasCollided = false;

	// Use this for initialization
	void Start () {
        _player         = GameObject.Find("Player").GetComponent<Player>();
	}

    void OnTriggerEnter(Collider other)
    {
        if (other.transform.name.Equals("CollisionCollider") && !_hasCollided)
        {
            _hasCollided = true;
            _player.killPlayer();
        }
    }
}
