/*
 * When this speech ends, it freezes the player, makes the player invincible, and stops both the
 * avalanche and the camera follow. It then launches the player upward while scaling the player up,
 * and fades into the Yeti Valley secret scene.
 */
using UnityEngine;
using System.Collections;

public class FoundMyBabySpeech : SpeechCollider
{
	protected override void finishSpeech()
	{
		base.finishSpeech();
		_player.pause();
		_player._invincible = true;
		_avalanche.setActive(false);
		GameObject.Find("tk2dCamera").GetComponent<SlalomCam>()._followingPlayer = false;
		StartCoroutine(launchPlayerToSecret());
	}
	
	IEnumerator launchPlayerToSecret()
	{
		float launchTime = 2.0f;	
		// Swaps the parent sprite, which this speech object sits under, to another frame.
		transform.parent.GetComponent<tk2dBaseSprite>().SetSprite("Penguin_Momma/2");
		
		// launch and scale player
		Hashtable hash;
		hash = iTween.Hash("y", 250.0f, "time", launchTime, "easetype", "easeOutCubic");
		iTween.MoveBy(_player.gameObject, hash);
		hash = iTween.Hash("x", 2.0f, "y", 2.0f, "time", launchTime, "easetype", "easeOutCubic");
		iTween.ScaleBy(_player.gameObject, hash);
		
		// The fade starts halfway through the 2 s launch, at 1 s. With the 1 s fade, the scene
		// loads at about 2 s, as the launch tween ends.
		yield return new WaitForSeconds(launchTime/2.0f);
		
		float fadeTime = 1.0f;
		// fade out to secret level
		GameObject.Find("LevelFadeSprite").GetComponent<SpriteAlphaFader>().fadeAlpha(1.0f, fadeTime);
		GameObject.Find("AudioPlayer").GetComponent<AudioPlayer>().fadeOutMusic(fadeTime);
		
		
		yield return new WaitForSeconds(fadeTime);
		SecretManager.currentSecret = SecretManager.YETI_VALLEY_SECRET;
        Application.LoadLevel("SecretScene");		
	}
}
