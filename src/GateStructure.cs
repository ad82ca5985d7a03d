/*
 * Judges each gate once, on the frame its y first rises above the player's minY. Unless the player
 * is in trip survival, the child translucent trigger is told it was passed. A gate whose trigger
 * was never touched slows the player and plays the miss sound unless the player is invincible.
 * Otherwise, including when there is no translucent child, the pass sound plays.
 */
using UnityEngine;

public class GateStructure : MonoBehaviour {
    Player _player;
    AudioPlayer _audioPlayer;

    bool _behindPlayer = false;

	// Use this for initialization
    protected virtual void Start () {
        _player         = GameObject.Find("Player").GetComponent<Player>();
        _audioPlayer    = GameObject.Find("AudioPlayer").GetComponent<AudioPlayer>();
	}
	
	// Update is called once per frame
	void Update () {
        if (!_behindPlayer)
        {
            if (transform.position.y > _player.minY())
            {
                _behindPlayer = true;

                if (!_player._inTripSurvival)
                {
                    GateTranslucent trans = GetComponentInChildren<GateTranslucent>();

                    if (trans)
                    {
                        trans.passedPlayer();
                    }

                    if (trans && !trans._hasCollided && !_player._invincible)
                    {
                        _player.slowPlayer();
                        _audioPlayer.missGate();
                    }
                    else
                    {
                        _audioPlayer.goThroughGate();
                    }
                }
            }
        }
	}
}
