/*
 * Records whether an object named GateCollider touched this trigger, and if not, drops a
 * ThumbsDown sprite found among the parent's children and fades it out when the gate passes the
 * player. passedPlayer starts a 40-unit elastic drop. Its oncomplete calls
 * thumbsDownTweenAlphaDown on this object, which tweens a value from 1 to 0 over 0.3 s.
 * thumbsDownTweenAlphaDownUpdate writes that value into the sprite's alpha.
 */
using UnityEngine;

public class GateTranslucent : MonoBehaviour {
    /// <summary>
    /// Public because GateStructure reads it to choose between a miss and a pass.
    /// </summary>
    public bool _hasCollided = false;
    tk2dSprite _thumbsDown;
    static int _punchCount;

	// Use this for initialization
	void Start () {
        tk2dSprite[] sprites =  transform.parent.GetComponentsInChildren<tk2dSprite>();
        foreach (tk2dSprite sprite in sprites)
        {
            if (sprite.transform.name.Equals("ThumbsDown"))
            {
                _thumbsDown = sprite;
            }
        }
	}

    void OnTriggerEnter(Collider other)
    {
        if (!_hasCollided && other.transform.name.Equals("GateCollider"))
        {
            _hasCollided = true;
        }
    }

    public void passedPlayer()
    {
        if (!_hasCollided)
        {
            _thumbsDown.renderer.enabled = true;

            iTween.MoveBy(_thumbsDown.gameObject, iTween.Hash("y", -40f,
                                                             "time", 0.5f,
                                                             "easeType", "easeOutElastic",
                            "oncomplete", "thumbsDownTweenAlphaDown",
                            "oncompletetarget", this.gameObject));
        }
    }
    public void thumbsDownTweenAlphaDown()
    {
        iTween.ValueTo(gameObject, iTween.Hash(
            "onupdate", "thumbsDownTweenAlphaDownUpdate",
            "from", 1f,
            "to", 0f,
            "time", 0.3f));
    }

    public void thumbsDownTweenAlphaDownUpdate(float val)
    {
        Color col = _thumbsDown.color;
        col.a = val;
        _thumbsDown.color = col;
    }
}
