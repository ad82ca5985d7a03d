/*
 * Runs the shop stop. When the player's collision collider enters, unless the player is in trip
 * survival, it pauses the player and the avalanche, switches to shop audio, and shows every child
 * ShopButton plus the exit button. exitShop reverses each of those steps. updateAllButtons
 * rechecks each button's affordability.
 */
using UnityEngine;
using System.Collections;

public class ShopKeeper : MonoBehaviour {

	private AudioPlayer _audioPlayer;
	private Player _player;
	private Avalanche _avalanche;
	private ArrayList _buttons;
	private ExitShopButton _exitButton;
	
	void Start () 
	{
		_player = GameObject.Find("Player").GetComponent<Player>();
		GameObject avalancheObj = GameObject.Find("Avalanche");
		// The avalanche is optional; every use below checks for it, so a scene without one still
		// works.
		if(avalancheObj)
		{
			_avalanche = avalancheObj.GetComponent<Avalanche>();
		}
		_audioPlayer = GameObject.Find("AudioPlayer").GetComponent<AudioPlayer>();
		
		// add buttons to list
		Component[] comps = GetComponentsInChildren<ShopButton>();
		_buttons = new ArrayList();
		foreach(ShopButton button in comps)
		{
			_buttons.Add(button);	
		}
		_exitButton = GetComponentInChildren<ExitShopButton>();
	}
	
	void OnTriggerEnter(Collider other)
	{
		if(other.transform.name.Equals("CollisionCollider") && !_player._inTripSurvival)
		{
			_audioPlayer.enterShop();
			_player.pause();
			if(_avalanche)
			{
				_avalanche.setActive(false);	
			}
			_player.GetComponentInChildren<PlayerAudio>().playEnterExitShopAudio();
			
			// Buttons are collected once in Start, so children added later are not shown.
			foreach(ShopButton button in _buttons)
			{
				button.showButton();	
			}
			_exitButton.showButton();
		}
	}
	
	public void updateAllButtons()
	{
		foreach(ShopButton button in _buttons)
		{
			button.updateAffordability();
		}
	}
	
	public void exitShop()
	{
		_player.GetComponentInChildren<PlayerAudio>().playEnterExitShopAudio();
		_player.unpause();
		if(_avalanche)
		{
			_avalanche.setActive(true);
		}
		foreach(ShopButton button in _buttons)
		{
			button.hideButton();	
		}
		_exitButton.hideButton();
		_audioPlayer.exitShop();
	}
}
