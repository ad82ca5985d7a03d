using UnityEngine;

public class MenuButton : BaseButton
{
	private AdManager _adManager;
	
	// we need to find the old-school way because this is the only button grabbed
	// via an outside activity's coroutine. Thus, the object doesn't save the data
	private void Awake()
	{
		_adManager = FindObjectOfType<AdManager>();
	}
	
	public override void pushedButton()
	{
		Time.timeScale = 1f;
		Application.LoadLevel("SkiMenuScene");
		
		if (_adManager)
		{
			_adManager.goingToMenu();
		}
		
		PlayerState.finishTutorial();
		IronmanManager.stopIronmanRun();
	}
}
