/*
 * After this speech ends, forces a follow-up speech: the veteran one if Yeti Valley was already
 * completed, otherwise the first-time one.
 */
using UnityEngine;

public class YetiValleyCompleteSpeech : SpeechCollider
{
	public SpeechCollider _firstTimeSpeech;
	public SpeechCollider _veteranSpeech;
	
	protected override void finishSpeech()
	{
		base.finishSpeech();
		if(SecretManager.hasCompletedYetiValleySecret())
		{
			_veteranSpeech.forceSay();
		}
		else
		{
			_firstTimeSpeech.forceSay();
		}
	}
}
