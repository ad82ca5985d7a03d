/*
 * Fills its speech lines with the time to beat from the SecretTimer when it starts.
 */
using System.Collections;
using UnityEngine;

public class TOTMSecretStartSpeechCollider : SpeechCollider {

    // Use this for initialization
    protected override void Start() {
        base.Start();

		replaceSpeechWithVars();
    }

	public override void replaceSpeechWithVars() {

        // The raw lines must be parsed before they can be rewritten.
        if(!_parsedSpeech) {
            parseSpeech();
        }

		ArrayList newTextList = new ArrayList();

        foreach(string s in _textList) {
            string processedString = s;

			if(s.Contains("TIME_TO_BEAT")) {
				// Example: with _successfulTime 30, "Beat TIME_TO_BEAT" becomes "Beat 30 seconds".
				int successfulTimeInSeconds = GameObject.Find("SecretTimer").GetComponent<SecretTimer>()._successfulTime;
	            string successfulTimeInSecondsReplace = successfulTimeInSeconds.ToString() + " seconds";
	            processedString = s.Replace("TIME_TO_BEAT", successfulTimeInSecondsReplace);
			}

			newTextList.Add(processedString);
		}
		// The stored lines are overwritten, so a later call finds no token left to replace.
		_textList = newTextList;
	}
}
