/*
 * Shows one of three random pinecone sprites, Pinecone/0 to Pinecone/2. When the player's
 * PineconeCollider touches it while the player is neither jumping nor in trip survival, it plays
 * the pickup sound, adds one to the counter and destroys itself.
 */
using UnityEngine;

public class Pinecone : MonoBehaviour {
    private PineconeCounter _counter;
    private Player _player;

	// Use this for initialization
	void Start () {
        _counter = GameObject.Find("PineconeCounter")
                    .GetComponent<PineconeCounter>();
        int randInt = Random.Range(0, 3);
        transform.GetComponent<tk2dBaseSprite>().SetSprite("Pinecone/" + randInt);

        _player = GameObject.Find("Player").GetComponent<Player>();
	}

    void OnTriggerEnter(Collider other)
    {
        bool playerTouch = (other.transform.name.Equals("PineconeCollider"));

        if (playerTouch && !_player._jumping 
            && !_player._inTripSurvival)
        {
            _player.GetComponentInChildren<PlayerAudio>().playPineconePickup();
            _counter.increaseCount();
            Destroy(gameObject);
        }
    }
}
