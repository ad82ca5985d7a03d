using UnityEngine;

public class DonateButton : BaseButton
{
	private UnlockerNPC _npc;
	
	private float _accidentalTapTimer;
	// this allows the player to pull their finger of the ad if they hit a donation speech button
	// instead of being forced into the menu/ad
	private static float ACCIDENTAL_TAP_PREVENTION_TIME = 0.7f;
	
	protected override void Start()
	{
		base.Start();
		_npc = transform.parent.GetComponent<UnlockerNPC>();
		_accidentalTapTimer = 0;
	}
	
	private void Update()
	{
		if (renderer.enabled && _accidentalTapTimer < ACCIDENTAL_TAP_PREVENTION_TIME)
		{
			_accidentalTapTimer += Time.deltaTime;
		}
	}

	public override void pushedButton ()
	{
		if (_accidentalTapTimer >= ACCIDENTAL_TAP_PREVENTION_TIME)
		{
			_npc.donated();	
		}
	}
}
