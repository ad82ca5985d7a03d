/*
 * Lets the player ride the helicopter by jumping inside its shadow, then carries them off to the
 * secret scene. Trigger events from an object named PineconeCollider track whether the player is
 * inside. On the first frame the player is jumping while inside, Update stands them up, makes them
 * invincible and stops the camera following. While carrying, the player is pinned to the shadow's
 * x and y each frame. Once the player's x plus 80 falls below the camera's x, the scene fades over
 * one second and SecretScene loads with the top-of-the-mountain secret set.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class HelicopterShadow : MonoBehaviour
{
    const float     TIER_Z_OFFSET = 0.5f;

    Player          _player;
    SlalomCam       _slalomCam;

    bool            _containsPlayer = false;
    
    bool            _transportingPlayer = false;
    
    bool            _changingScene = false;
    
    SpriteAlphaFader _levelFader;
    
    AudioPlayer     _audioPlayer;
    
    
    tk2dSpriteAnimator _helicopter;
    tk2dSpriteAnimator _shadowAnim;
    
    // Use this for initialization
    void Start ()
    {
        _player = GameObject.Find("Player").GetComponent<Player>();
        _slalomCam = GameObject.Find("tk2dCamera").GetComponent<SlalomCam>();
        _levelFader = GameObject.Find("LevelFadeSprite").GetComponent<SpriteAlphaFader>();
        _helicopter = transform.parent.GetComponent<tk2dSpriteAnimator>();
        _shadowAnim = transform.GetComponent<tk2dSpriteAnimator>();
        _audioPlayer = GameObject.Find("AudioPlayer").GetComponent<AudioPlayer>();
    }
    
    // Update is called once per frame
    void Update ()
    {
        if (_changingScene)
            return;
        
        // Copy helicopters animation state - but just the animation state
        if (_helicopter.Playing && !_shadowAnim.Playing)
        {
            _shadowAnim.Play();
        }
        else if (!_helicopter.Playing && _shadowAnim.Playing)
        {
            _shadowAnim.Stop();
        }


        // if player jumps into the shadow, start carrying the player along
        if (_player._jumping && _containsPlayer && !_transportingPlayer)
        {
            _transportingPlayer = true;
            _player.stand();
            _player._invincible = true;
            _player.transform.SetPosZ(transform.position.z + TIER_Z_OFFSET);
            _slalomCam._followingPlayer = false;
        }
        
        if (_transportingPlayer)
        {
            _player.transform.SetPosX(transform.position.x);
            _player.transform.SetPosY(transform.position.y);
            _player.transform.SetPosZ(transform.position.z + TIER_Z_OFFSET);
        }
        
        if (_transportingPlayer)
        {
            float playerX = _player.transform.position.x + 80f;
            float slalomCamX = _slalomCam.transform.position.x;
            // Camera at x 500 and player at x 410 give 490 < 500, so the change starts. The
            // coroutine sets _changingScene before its first yield, so Update returns early on
            // later frames and the coroutine starts only once.
            if (playerX < slalomCamX)
                StartCoroutine(changeToSecretScene());
        }
    }
    
    /// <summary>
    /// Clearing all three flags lets a later jump inside the shadow start a new ride;
    /// Helicopter.reset calls this.
    /// </summary>
    public void reset()
    {
        _containsPlayer = false;
        _transportingPlayer = false;
        _changingScene = false;
    }

    IEnumerator changeToSecretScene()
    {
        _changingScene = true;
        
        _levelFader.fadeAlpha(1f, 1f);
        _audioPlayer.fadeOutMusic(1f);
        yield return new WaitForSeconds(1f);
        
        SecretManager.currentSecret = SecretManager.TOP_OF_THE_MOUNTAIN_SECRET;
        Application.LoadLevel("SecretScene");
    }

    void OnTriggerEnter(Collider other)
    {
        if (other.transform.name.Equals("PineconeCollider"))
        {
            _containsPlayer = true;
        }
    }
    
    void OnTriggerExit(Collider other)
    {
        if (other.transform.name.Equals("PineconeCollider"))
        {
            _containsPlayer = false;
        }        
    }
}
