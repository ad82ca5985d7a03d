/*
 * A proposal speech for an UnlockerNPC that inserts the NPC's cost and donated count into its
 * lines and hands control to the NPC when it finishes.
 */
using System.Collections;
using UnityEngine;

public class UnlockerSpeechCollider : SpeechCollider {

	public UnlockerNPC _npc;
	
	protected override void Start () {
		base.Start();
	}
	
	/// <summary>
	/// Does not call the base behaviour, so the NPC decides what follows the speech.
	/// </summary>
	protected override void finishSpeech() {
		_npc.finishTalking();
	}

	public override void replaceSpeechWithVars() {

		if(!_parsedSpeech) {
			parseSpeech();
		}

		ArrayList newTextList = new ArrayList();
		
		foreach(string s in _textList) {
			
			string processedString = s;
			
			if(s.Contains("LOOKING_FOR")) {
				processedString = processedString.Replace("LOOKING_FOR", _npc._unlockCost.ToString());
			}

			if(s.Contains("NUM_DONATED")) {
				processedString = processedString.Replace("NUM_DONATED", _npc._numDonated.ToString());
			}
			
			newTextList.Add(processedString);
		}
		// The stored lines are overwritten, so the values filled in Start stay as they are unless
		// the speech is parsed again.
		_textList = newTextList;
	}
}
