/*
 * Plays this object's sprite animation while the shared AudioPlayer reports talking, and stops it
 * on frame 0 once talking ends.
 */
using UnityEngine;

public class AnimateNPCTalk : MonoBehaviour {
	
	private AudioPlayer _audioPlayer;
	private tk2dSpriteAnimator _anim;
	
	void Start () {
		_audioPlayer = GameObject.Find("AudioPlayer").GetComponent<AudioPlayer>();
		_anim = transform.GetComponent<tk2dSpriteAnimator>();
	}

	void Update ()
	{
		if(_audioPlayer.isTalking() && !_anim.Playing)
		{
			_anim.Play();
		}
		else if(!_audioPlayer.isTalking() && _anim.Playing && _anim.CurrentClip == _anim.DefaultClip) 
		{
			// Only the default clip is stopped and reset; any other clip keeps running.
			_anim.Stop();
			_anim.SetFrame(0);
		}
	}
}
