/*
 * Marks a gate pole sprite as the left or right pole and plays a hit animation the first time
 * anything enters its trigger. Start picks the side from the parent's name, and for "Small" gates
 * from where its sibling pole sits. OnTriggerEnter plays the gate-hit sound and chooses the hit
 * clip from that side and the sign of the player's direction.
 */
using UnityEngine;

public class GatePole : MonoBehaviour {
    const string LEFT_GATE = "left";
    const string RIGHT_GATE = "right";
    
    Player _player;
    AudioPlayer _audioPlayer;
    string type;

    bool _hasCollided = false;
    
    tk2dAnimatedSprite _sprite;

	// Use this for initialization
	void Start () {
        _player         = GameObject.Find("Player").GetComponent<Player>();
        _audioPlayer    = GameObject.Find("AudioPlayer").GetComponent<AudioPlayer>();
        _sprite = GetComponent<tk2dAnimatedSprite>();

        string parentName = transform.parent.name;
        if (parentName.Contains("Small"))
        {
            // Expects at least two GatePole children and takes whichever of the first two is not
            // this pole as its sister.
            GatePole[] sisters = 
                transform.parent.GetComponentsInChildren<GatePole>();
            
            GatePole sister = null;
            if (sisters[0] == this)
                sister = sisters[1];
            else
                sister = sisters[0];
            
            // A pole whose sister lies further left gets LEFT_GATE, the same type a parent named
            // "Right" gives.
            if (sister.transform.position.x < transform.position.x)
            {
                type = LEFT_GATE;
            }
            else
            {
                type = RIGHT_GATE;
            }
        }
        else if (parentName.Contains("Right"))
        {
            type = LEFT_GATE;
        }
        else
        {
            type = RIGHT_GATE;
        }
        
        if (type == LEFT_GATE)
        {
            _sprite.Play("GateLeft");
        }
        if (type == RIGHT_GATE)
        {
            _sprite.Play("GateRight");
        }
	}

    void OnTriggerEnter(Collider other)
    {
        // Any collider counts, and only the first entry reacts; later contacts are ignored for the
        // pole's lifetime.
        if (!_hasCollided)
        {
            _hasCollided = true;
            _audioPlayer.hitGate();
            // Mathf.Sign returns 1 for zero, so a zero direction plays the ...HitR clip.
            float sign = Mathf.Sign(_player._direction);
            if (type == LEFT_GATE)
            {
                if (sign > 0f)
                {
                    _sprite.Play("GateLeftHitR");
                }
                else
                {
                    _sprite.Play("GateLeftHitL");
                }
            }
            if (type == RIGHT_GATE)
            {
                if (sign > 0f)
                {
                    _sprite.Play("GateRightHitR");
                }
                else
                {
                    _sprite.Play("GateRightHitL");
                }
            }
        }
    }
}
