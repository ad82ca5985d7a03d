using UnityEngine;

public class SecretSpeechCollider : SpeechCollider 
{		
	public SpeechCollider rewardSpeech;
	
	protected override void finishSpeech()
	{
		base.finishSpeech();	
	
		// only say reward speech if hasn't completed secret
		if(!SecretManager.hasCompletedForestSecret()){
			rewardSpeech.forceSay();
		}
	}
}
