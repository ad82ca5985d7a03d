/*
 * Restarts whichever level manager sits on the Manager object, then resumes play through the pause
 * button.
 */
using UnityEngine;

public class RestartButton : BaseButton
{
	private EndlessLevelManager _endlessManager;
	private SecretLevelManager _secretLevelManager;
	private PauseButton _pauseButton;
	
	protected override void Start()
	{
		base.Start();
		// Either manager may be absent from a scene; both are null-checked before use.
		_endlessManager = GameObject.Find("Manager").GetComponent<EndlessLevelManager>();
		_secretLevelManager = GameObject.Find("Manager").GetComponent<SecretLevelManager>();
		_pauseButton = GameObject.Find("PauseButton").GetComponent<PauseButton>();
	}
	
	public override void pushedButton()
	{
		// Time scale is restored here because unpause returns without touching it when _paused is
		// already false.
		Time.timeScale = 1f;
		
		if (_endlessManager)
		{
			_endlessManager.restart();	
		}
		
		if (_secretLevelManager)
		{
			_secretLevelManager.restart();
		}
		
		_pauseButton.unpause();
	}
}
