/*
 * Flies a helicopter sprite through three inspector-placed waypoints in turn, and can put it back
 * at its spawn spot. beginMovement marks it as moved, starts the animation and starts a coroutine.
 * The coroutine fades in the engine noise, tweens to each waypoint and waits that leg's time
 * before the next, then fades the noise out and stops the animation. reset restores the spawn
 * position and resets the child shadow.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class Helicopter : MonoBehaviour
{
    const float     TIME_ONE = 3f;
    const float     TIME_TWO = 2f;
    const float     TIME_THREE = 2f;

    Vector3         _spawnPosition;
    bool            _hasMoved = false;

    AudioPlayer     _audioPlayer;

    tk2dSpriteAnimator _spriteAnimator;
    
    HelicopterShadow _shadow;

    public Transform _positionOne;
    public Transform _positionTwo;
    public Transform _positionThree;

	// Use this for initialization
	void Start ()
    {
        _audioPlayer = GameObject.Find("AudioPlayer").GetComponent<AudioPlayer>();
	    // Captured in Start, so reset returns to the local position the helicopter had on its
	    // first frame.
	    _spawnPosition = transform.localPosition;
        _spriteAnimator = GetComponent<tk2dSpriteAnimator>();
        _shadow = GetComponentInChildren<HelicopterShadow>();
	}

    public void reset()
    {
        transform.localPosition = _spawnPosition;
        _shadow.reset();
    }
    
    public void beginMovement()
    {
        _hasMoved = true;
        StartCoroutine(moveAcrossScreen());
        _spriteAnimator.Play();
    }
    
    IEnumerator moveAcrossScreen()
    {
        _audioPlayer.fadeInHelicopterNoise();
        tweenToTransform(_positionOne, TIME_ONE);
        // Each wait equals its leg's tween time, so the next leg starts near the waypoint just
        // reached; the legs take 3, 2 and 2 seconds, 7 in all.
        yield return new WaitForSeconds(TIME_ONE);
        tweenToTransform(_positionTwo, TIME_TWO);
        yield return new WaitForSeconds(TIME_TWO);
        tweenToTransform(_positionThree, TIME_THREE);
        yield return new WaitForSeconds(TIME_THREE);
        _audioPlayer.fadeOutHelicopterNoise();
        _spriteAnimator.Stop();
    }
    
    public bool hasMoved()
    {
        return _hasMoved;
    }
    
    void tweenToTransform(Transform toTransform, float tweenTime)
    {
        //X tween
        Hashtable ht1 = iTween.Hash("from", transform.localPosition.x, 
                      "to", toTransform.localPosition.x, 
                      "onupdate", "tweenUpdateX",
                      "time", tweenTime);
        iTween.ValueTo(gameObject, ht1);
        
        //Y Tween
        Hashtable ht2 = iTween.Hash("from", transform.localPosition.y, 
                      "to", toTransform.localPosition.y, 
                      "onupdate", "tweenUpdateY",
                      "time", tweenTime);
        iTween.ValueTo(gameObject, ht2);
    }
    
    void tweenUpdateX(float val)
    {
        transform.SetLocalPosX(val);
    }
    
    void tweenUpdateY(float val)
    {
        transform.SetLocalPosY(val);
    }
}
