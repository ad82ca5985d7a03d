/*
 * Keeps an optional crown on the player's head in step with the player's animation. Each frame it
 * snaps back to the player's origin and shows or hides itself from the saved Shred_Lord
 * preference. It then checks the player's current clip in order. Gliding, start, propeller and
 * crouch clips pick a matching static crown frame. Collision and trip clips start a matching crown
 * animation once. Helmet clips hide the crown. SetCrownState writes the preference read here.
 */
using UnityEngine;

public class PlayerCrown : MonoBehaviour {

	public tk2dSpriteAnimator _playerAnim;
	public tk2dSpriteAnimator _crownAnim;
	public tk2dBaseSprite _crownSprite;
	
	void Start()
	{
		// These public fields are overwritten here from the parent and from this object, so values
		// set in the inspector are not kept.
		_playerAnim = transform.parent.GetComponent<tk2dSpriteAnimator>();
		_crownAnim = GetComponent<tk2dSpriteAnimator>();
		_crownSprite = GetComponent<tk2dBaseSprite>();
		_crownAnim.Play("PlayerStart_Crown");
	}
	
	void Update()
	{
		// Reset every frame before the clip checks, so the offsets applied for the propeller-right
		// and crouch clips hold only while those clips stay current.
		transform.localPosition = new Vector3(0.0f, 0.0f, -0.1f);
		// Any stored value other than 1 hides the crown, including the default of 0 returned when
		// the key is missing.
		if(PlayerPrefs.GetInt("Shred_Lord") != 1)
		{
			transform.renderer.enabled = false;
		}
		else
		{
			transform.renderer.enabled = true;
		}
		
		// With no current clip nothing else changes, which also avoids reading the name of a null
		// clip.
		if(_playerAnim.CurrentClip == null)
		{
			
		}
		
		// normal gliding / tricking
		else if((_playerAnim.CurrentClip.name == "PlayerLeft4"))
		{
			_crownSprite.SetSprite("Player_crown/0");
		}
		else if((_playerAnim.CurrentClip.name == "PlayerLeft3"))
		{
			_crownSprite.SetSprite("Player_crown/1");
		}
		else if((_playerAnim.CurrentClip.name == "PlayerLeft2"))
		{
			_crownSprite.SetSprite("Player_crown/2");
		}
		else if((_playerAnim.CurrentClip.name == "PlayerLeft1"))
		{
			_crownSprite.SetSprite("Player_crown/3");
		}
		else if((_playerAnim.CurrentClip.name == "PlayerRight1"))
		{
			_crownSprite.SetSprite("Player_crown/5");
		}
		else if((_playerAnim.CurrentClip.name == "PlayerRight2"))
		{
			_crownSprite.SetSprite("Player_crown/6");
		}
		else if((_playerAnim.CurrentClip.name == "PlayerRight3"))
		{
			_crownSprite.SetSprite("Player_crown/7");
		}
		else if((_playerAnim.CurrentClip.name == "PlayerRight4"))
		{
			_crownSprite.SetSprite("Player_crown/8");
		}
		else if(_playerAnim.CurrentClip.name == "PlayerStart")
		{
			_crownSprite.SetSprite("Player_crown/5");
		}
		
		else if(_playerAnim.CurrentClip.name == "PlayerPropellerLoop_L")
		{
			_crownSprite.SetSprite("Player_crown/3");
		}
		else if(_playerAnim.CurrentClip.name == "PlayerPropellerLoop_R")
		{
			_crownSprite.SetSprite("Player_crown/5");
			_crownSprite.transform.localPosition = new Vector3(-2.0f, 0.0f, -0.1f);
		}
		
		else if(_playerAnim.CurrentClip.name == "PlayerLeftCrouch")
		{
			_crownSprite.SetSprite("Player_crown/3");
			_crownSprite.transform.localPosition = new Vector3(-2.0f, -4.0f, -0.1f);
		}
		else if(_playerAnim.CurrentClip.name == "PlayerRightCrouch")
		{
			_crownSprite.SetSprite("Player_crown/5");
			_crownSprite.transform.localPosition = new Vector3(2.0f, -4.0f, -0.1f);
		}
		
		else if(_playerAnim.IsPlaying("PlayerCollide") && !_crownAnim.IsPlaying("PlayerCollide_Crown"))
		{
			// Checking whether the crown clip is already playing keeps it from restarting every
			// frame while the player clip runs.
			_crownAnim.Play("PlayerCollide_Crown");
		}
		else if((_playerAnim.IsPlaying("PlayerPropellerTrip_L")) && !_crownAnim.IsPlaying("PlayerPropellerTrip_LC"))
		{
			_crownAnim.Play("PlayerPropellerTrip_LC");
		}
		else if((_playerAnim.IsPlaying("PlayerPropellerTrip_R")) && !_crownAnim.IsPlaying("PlayerPropellerTrip_RC"))
		{
			_crownAnim.Play("PlayerPropellerTrip_RC");
		}
		else if((_playerAnim.IsPlaying("PlayerTripLeft")) && !_crownAnim.IsPlaying("PlayerTripLeft_Crown"))
		{
			_crownAnim.Play("PlayerTripLeft_Crown");
		}
		else if((_playerAnim.IsPlaying("PlayerTripRight")) && !_crownAnim.IsPlaying("PlayerTripRight_Crown"))
		{
			_crownAnim.Play("PlayerTripRight_Crown");
		}		
		
		else if(_playerAnim.CurrentClip.name.Contains("Helmet") || _playerAnim.CurrentClip.name.Contains("_H") || _playerAnim.CurrentClip.name.Contains("_RH") || _playerAnim.CurrentClip.name.Contains("_LH"))
		{
			// This runs after the visibility check above, so helmet clips hide the crown even when
			// the preference is 1.
			transform.renderer.enabled = false;
		}
	}
	
	public static void SetCrownState(int state)
	{
		PlayerPrefs.SetInt("Shred_Lord", state);
	}
}
