/*
 * Runs a donation exchange in which the player gives pinecones toward unlocking a section. Start
 * maps _sectionName to a cost and a PlayerPrefs key, loads the amount donated so far and fills the
 * proposal text. When the proposal ends, finishTalking shows the donate and decline buttons, which
 * call donated or didntDonate. The reply speech then calls finishTalking again, which hides the
 * speeches and resumes the player and avalanche.
 */
using UnityEngine;

public class UnlockerNPC : MonoBehaviour {

	private Player _player;
	private Avalanche _avalanche;

	private PineconeCounter _pineconeCounter;

	public string _sectionName;
	private string _numDonatedKey;

	[HideInInspector]
	public int _unlockCost;
	[HideInInspector]
	public int _numDonated;
	[HideInInspector]
	public int _numRemaining;

	public UnlockerSpeechCollider _proposal;
	public SpeechCollider _nextTime;
	public SpeechCollider _thanks;
	public SpeechCollider _completed;
	
	public DonateButton _donateButton;
	public DontDonateButton _dontDonateButton;

	private bool _hasPresentedChoice;


	void Start() {
		
		_player = GameObject.Find("Player").GetComponent<Player>();
		_avalanche = GameObject.Find("Avalanche").GetComponent<Avalanche>();
		
		_pineconeCounter = GameObject.Find("PineconeCounter").GetComponent<PineconeCounter>();

		// Only "Forest", "YetiValley" and "TotemTrials" are recognised, and each has its own cost
		// and saved key.
		if(_sectionName.Equals("Forest")) {
			_unlockCost = CostConsts.FOREST_UNLOCK_COST;
			_numDonatedKey = CostConsts.FOREST_NUM_DONATED_KEY;
		}
		else if(_sectionName.Equals("YetiValley")) {
			_unlockCost = CostConsts.YETI_VALLEY_UNLOCK_COST;
			_numDonatedKey = CostConsts.YETI_VALLEY_NUM_DONATED_KEY;
		}
		else if(_sectionName.Equals("TotemTrials")) {
			_unlockCost = CostConsts.TOTEM_TRIALS_UNLOCK_COST;
			_numDonatedKey = CostConsts.TOTEM_TRIALS_NUM_DONATED_KEY;
		}
		else {
			Debug.Log("Unlock NPC's section name is INVALID");
		}

		_numDonated = PlayerPrefs.GetInt(_numDonatedKey);
		// Example: cost 50 with 20 donated leaves 30. With 60 donated, the result -10 is clamped
		// to 0.
		_numRemaining = _unlockCost - _numDonated;
		if(_numRemaining < 0) {
			_numRemaining = 0;
		}
		// Runs after the cost and donated count are set, because the proposal text reads them.
		_proposal.replaceSpeechWithVars();

	}

	public void finishTalking() {
		// The first call comes from the proposal and offers the choice. Every later call comes
		// from a reply speech and ends the talk.
		if(!_hasPresentedChoice) {
			_hasPresentedChoice = true;
			
			_donateButton.showButton();
			_dontDonateButton.showButton();
		}
		else {
			_proposal.hide();
			_nextTime.hide();
			_thanks.hide();
			resumePlay();
		}
	}

	public void donated() {

		_proposal.hide(); // hide text visuals
		_donateButton.hideButton();
		_dontDonateButton.hideButton();

		int numPinecones = _pineconeCounter.currentCount();

		// Example: 30 remaining and 45 pinecones takes only 30, leaving 15 and unlocking the
		// section. This branch does not write the donated count to PlayerPrefs.
		if((_numRemaining) - numPinecones <= 0) {
			_pineconeCounter.reduceCountBy(_numRemaining);
			
			if(_sectionName.Equals("Forest")) {
				ScenePreferences.unlockForest();
			}

			if(_sectionName.Equals("YetiValley")) {
				ScenePreferences.unlockYetiValley();
			}

			if(_sectionName.Equals("TotemTrials")) {
				ScenePreferences.unlockTotemTrials();
			}

			string logString = "Unlock:" + _sectionName;
			int deaths = PlayerPrefs.GetInt("NumPlayerDeaths");
			// Sends a design event to the GA analytics API with the saved death count.
			GA.API.Design.NewEvent(logString, deaths);

			_completed.forceSay();
		}
		else {
			string logString = "DonatedTo:" + _sectionName;

			GA.API.Design.NewEvent(logString, numPinecones);

			// Example: 30 remaining and 10 pinecones leaves 20, and the new total is saved so the
			// progress carries over.
			_numRemaining -= numPinecones;
			_numDonated += numPinecones;
			PlayerPrefs.SetInt(_numDonatedKey, _numDonated);
			_pineconeCounter.reduceCountBy(numPinecones);
			_thanks.forceSay();
		}
	}

	public void didntDonate() {
		_proposal.hide();
		_donateButton.hideButton();
		_dontDonateButton.hideButton();
		_nextTime.forceSay();
	}

	public void resumePlay() {
		_player.unpause();
		
		// The avalanche is optional, and the player resumes either way.
		if(_avalanche) {
			_avalanche.setActive(true);
		}
	}
}
