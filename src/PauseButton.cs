/*
 * Pauses and resumes play by setting Time.timeScale to 0 or 1, dimming the screen, and showing or
 * hiding the pause menu buttons. It also handles the Escape/back key. Start finds scene objects by
 * name; optional ones are null-checked, but PauseDimSprite and ResumeButton must exist. While
 * paused, visible shop buttons lose their colliders so they take no taps, and unpause gives them
 * back.
 */
using UnityEngine;

public class PauseButton : BaseButton
{
	[HideInInspector]
	public static bool _paused;
	
	private GameObject _pauseDimSpriteObj;
	private GameObject _menuButtonObj;
	private GameObject _restartButtonObj;
	private GameObject _resumeButtonObj;
	
	private	MusicButton _musicButton;

	private GameObject _lockButtonObj;
	private GameObject _unlockButtonObj;
	/// <summary>
	/// These are assigned in the Inspector rather than found by name in Start.
	/// </summary>
	[SerializeField]private GameCenterButton _gameCenterButton;
	[SerializeField]private GooglePlayLeaderboardsButton _googlePlayLeaderboardsButton;
	[SerializeField]private GooglePlayAchievementsButton _googlePlayAchievementsButton;
	[SerializeField]private CreditsButton _amazonCreditsButton;
	private CreditsButton _creditsButton;

	
	protected override void Start()
	{
		base.Start();
		_paused = false;
		_pauseDimSpriteObj = GameObject.Find("PauseDimSprite");
		_menuButtonObj = GameObject.Find("MenuButton");
		_restartButtonObj = GameObject.Find("PauseRestartButton");
		_resumeButtonObj = GameObject.Find("ResumeButton");
		
		GameObject musicButton = GameObject.Find("MusicButton");
		if (musicButton)
		{
			_musicButton = musicButton.GetComponent<MusicButton>();
		}
		
		_lockButtonObj = GameObject.Find("Lock");
		_unlockButtonObj = GameObject.Find("Unlock");
		
		GameObject creditsBtn = GameObject.Find("CreditsButton");
		
		if (creditsBtn)
		{
			_creditsButton = creditsBtn.GetComponent<CreditsButton>();			
		}
	}
	
	private void Update()
	{
		bool escape = Input.GetKeyDown(KeyCode.Escape);
		// If this component sits on the object named ResumeButton, that instance ignores Escape,
		// so only the other instance reacts.
		bool resume = (_resumeButtonObj == gameObject);

		if (escape && !resume)
		{
			// When this button's own renderer is hidden, Escape presses the menu button instead of
			// pausing.
			if (!renderer.enabled)
			{
				MenuButton button = _menuButtonObj ? _menuButtonObj.GetComponent<MenuButton>() : null;
				if (button)
				{
					button.pushedButton();
				}
			}
			else
			{
				// With the button visible, Escape resumes if paused. If play is running, it quits
				// on the menu scene and pauses anywhere else.
				if (Time.timeScale == 0)
				{
					unpause();
				}
				else
				{
					if (Application.loadedLevelName.Equals("SkiMenuScene"))
					{
						Application.Quit();
					}
					else
					{
						pause();
					}
				}
			}
		}
	}
	
	public override void pushedButton()
	{
		// The toggle is chosen by Time.timeScale, not by _paused. If other code sets the scale to
		// 0, a press calls unpause, which does nothing while _paused is false.
		if (Time.timeScale == 0)
		{
			unpause();
		}
		else
		{
			pause();
		}
	}
	
	public void pause()
	{
		// Repeated pause calls are a no-op until unpause runs.
		if (_paused)
		{
			return;
		}
		
		_paused = true;
		_pauseDimSpriteObj.renderer.enabled = true;
		Time.timeScale = 0;

		// The Google Play buttons appear only when both are assigned and the scene is not
		// EndlessScene.
		if (_googlePlayAchievementsButton && _googlePlayLeaderboardsButton && !Application.loadedLevelName.Equals("EndlessScene"))
		{
			_googlePlayLeaderboardsButton.showButton();
			_googlePlayAchievementsButton.showButton();
		}
		
		if (_creditsButton)
		{
			_creditsButton.showButton();
		}

		if (_menuButtonObj)
		{
			_menuButtonObj.renderer.enabled = true;
			_menuButtonObj.GetComponentInChildren<tk2dTextMesh>().renderer.enabled = true;
			_menuButtonObj.collider.enabled = true;
		}
		
		if (_restartButtonObj)
		{
			_restartButtonObj.renderer.enabled = true;
			_restartButtonObj.GetComponentInChildren<tk2dTextMesh>().renderer.enabled = true;
			_restartButtonObj.collider.enabled = true;
		}
		
		// There is no null check here: a scene without ResumeButton (or PauseDimSprite above)
		// throws on pause.
		_resumeButtonObj.renderer.enabled = true;
		_resumeButtonObj.GetComponentInChildren<tk2dTextMesh>().renderer.enabled = true;
		_resumeButtonObj.collider.enabled = true;

		
		if (_musicButton)
		{
			_musicButton.showButton();
		}
		
		if (_lockButtonObj)
		{
			_lockButtonObj.renderer.enabled = true;
			_lockButtonObj.GetComponentInChildren<tk2dTextMesh>().renderer.enabled = true;
			_lockButtonObj.collider.enabled = true;
		}
		
		if (_unlockButtonObj)
		{
			_unlockButtonObj.renderer.enabled = true;
			_unlockButtonObj.GetComponentInChildren<tk2dTextMesh>().renderer.enabled = true;
			_unlockButtonObj.collider.enabled = true;
		}

		// Only shop buttons that are currently visible lose their colliders. Hidden ones keep
		// whatever state they had, and unpause likewise re-enables only visible ones.
		ShopButton[] shopButtons = FindObjectsOfType(typeof(ShopButton)) as ShopButton[];

		foreach (ShopButton shopButton in shopButtons)
		{
			if (shopButton.renderer.enabled)
			{
				shopButton.collider.enabled = false;
			}
		}
		
		ExitShopButton exitButton = FindObjectOfType(typeof(ExitShopButton)) as ExitShopButton;
		if (exitButton && exitButton.renderer.enabled)
		{
			exitButton.collider.enabled = false;
		}
	}
	
	public void unpause()
	{
		if (!_paused)
		{
			return;
		}
		
		_paused = false;
		_pauseDimSpriteObj.renderer.enabled = false;
		Time.timeScale = 1;
		
		// unpause also hides the Game Center and Amazon credits buttons, which pause never shows,
		// so they stay hidden after any pause cycle.
		if (_gameCenterButton)
		{
			_gameCenterButton.hideButton();
		}
		
		if (_googlePlayAchievementsButton)
		{
			_googlePlayAchievementsButton.hideButton();
		}
		
		if (_googlePlayLeaderboardsButton)
		{
			_googlePlayLeaderboardsButton.hideButton();
		}
		
		if (_creditsButton)
		{
			_creditsButton.hideButton();
		}
		
		if (_amazonCreditsButton)
		{
			_amazonCreditsButton.hideButton();
		}

		if (_menuButtonObj)
		{
			_menuButtonObj.renderer.enabled = false;
			_menuButtonObj.GetComponentInChildren<tk2dTextMesh>().renderer.enabled = false;
			_menuButtonObj.collider.enabled = false;
		}
		
		if (_restartButtonObj)
		{
			_restartButtonObj.renderer.enabled = false;
			_restartButtonObj.GetComponentInChildren<tk2dTextMesh>().renderer.enabled = false;
			_restartButtonObj.collider.enabled = false;
		}
		
		_resumeButtonObj.renderer.enabled = false;
		_resumeButtonObj.GetComponentInChildren<tk2dTextMesh>().renderer.enabled = false;
		_resumeButtonObj.collider.enabled = false;
		
		if (_musicButton)
		{
			_musicButton.hideButton();
		}
		
		if (_lockButtonObj)
		{
			_lockButtonObj.renderer.enabled = false;
			_lockButtonObj.GetComponentInChildren<tk2dTextMesh>().renderer.enabled = false;
			_lockButtonObj.collider.enabled = false;
		}
		
		if (_unlockButtonObj)
		{
			_unlockButtonObj.renderer.enabled = false;
			_unlockButtonObj.GetComponentInChildren<tk2dTextMesh>().renderer.enabled = false;
			_unlockButtonObj.collider.enabled = false;
		}

		ShopButton[] shopButtons = FindObjectsOfType(typeof(ShopButton)) as ShopButton[];
		
		foreach (ShopButton shopButton in shopButtons)
		{
			if (shopButton.renderer.enabled)
			{
				shopButton.collider.enabled = true;
			}
		}
		
		ExitShopButton exitButton = FindObjectOfType(typeof(ExitShopButton)) as ExitShopButton;
		if (exitButton && exitButton.renderer.enabled)
		{
			exitButton.collider.enabled = true;
		}
	}
}
