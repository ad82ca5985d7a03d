/*
 * Builds the end-of-run results screen. Start stops the run timer and fills in the finish time,
 * pinecone count and starting-zone sprite. tweenInObjects lifts four signs and drops them back one
 * at a time with a gate sound, then shows the continue prompt. Only after that does a click fade
 * to the finale, and only once.
 */
using UnityEngine;
using System.Collections;

public class MountainCompleteUI : MonoBehaviour
{
    public GameObject _completeSign;
	public GameObject _startingZoneSign;
	public GameObject _timeSign;
	public GameObject _pineconesSign;

	public tk2dTextMesh _timeText;
	public tk2dTextMesh _pineconeText;
	public tk2dSprite _startZoneSprite;
	public tk2dTextMesh _continueText;

	private SpriteAlphaFader _levelFade;

	/// <summary>
	/// Signs are raised by this amount and moved back down by the same amount, so each ends where
	/// the scene placed it.
	/// </summary>
	private const float START_OFFSET = 380;
	private const float TWEEN_TIME = 1;
	private const float FADE_TIME = 2.0f;

	private bool _waitingToContinue = false;

	private AudioPlayer _audioPlayer;

	void Start()
	{
		_audioPlayer = GameObject.Find("AudioPlayer").GetComponent<AudioPlayer>();

		_levelFade = GameObject.Find("LevelFadeSprite").GetComponent<SpriteAlphaFader>();

		TimeManager tMan = GameObject.Find("Manager").GetComponent<TimeManager>();
		tMan.stopTime();

		float time = tMan.secondsElapsed();
		System.TimeSpan t = System.TimeSpan.FromSeconds(time);
		string minutes = t.Minutes.ToString();
		string seconds = t.Seconds.ToString("D2");
		// Milliseconds, padded to three digits, keep their first two: 83.456 s gives the text "1:23.45" and 3.083 s "0:03.08".
		string miliseconds = t.Milliseconds.ToString("D3");
		if(miliseconds.Length > 2)
			miliseconds = miliseconds.Substring(0, 2);

		_timeText.text = minutes + ":" + seconds + "." + miliseconds;

		_pineconeText.text = GameObject.Find("PineconeCounter").GetComponent<PineconeCounter>().currentCount().ToString ();

		string spriteName = "LevelSelect_Full/";
		// The first true check picks frame suffix 0 to 3; the order of the checks decides which
		// one wins.
		if(ScenePreferences.startedInTopOfMountain())
			spriteName += "0";
		else if(ScenePreferences.startedInForest())
			spriteName += "1";
		else if(ScenePreferences.startedInYetiValley())
			spriteName += "2";
		else if(ScenePreferences.startedInTotemTrials())
			spriteName += "3";
		
		_startZoneSprite.SetSprite(spriteName);
	}

	void Update()
	{
		if(_waitingToContinue && Input.GetKeyDown(KeyCode.Mouse0))
		{
			// Cleared before the fade starts, so later clicks cannot start a second fade.
			_waitingToContinue = false;
			StartCoroutine(fadeToGameFinale());
		}
	}

	public IEnumerator tweenInObjects()
    {
        _completeSign.transform.SetLocalPosY(_completeSign.transform.localPosition.y + START_OFFSET);
        _startingZoneSign.transform.SetLocalPosY(_startingZoneSign.transform.localPosition.y + START_OFFSET);
        _timeSign.transform.SetLocalPosY(_timeSign.transform.localPosition.y + START_OFFSET);
        _pineconesSign.transform.SetLocalPosY(_pineconesSign.transform.localPosition.y + START_OFFSET);

        yield return new WaitForSeconds(1);

        // MoveBy is relative, so each sign drops 380 units over one second with a bouncing ease.
        Hashtable hash = iTween.Hash("y", -START_OFFSET, "time", TWEEN_TIME, "easetype", "easeOutBounce");

        //Complete
        iTween.MoveBy(_completeSign.gameObject, hash);
        // The sound plays a third of a second into each drop, then half a second passes before the
        // next sign.
        yield return new WaitForSeconds(1/3f);
        _audioPlayer.hitGate();
        yield return new WaitForSeconds(0.5f);

        //Time
        iTween.MoveBy(_timeSign.gameObject, hash);
        yield return new WaitForSeconds(1/3f);
        _audioPlayer.hitGate();
        yield return new WaitForSeconds(0.5f);

        //Starting Zone
        iTween.MoveBy(_startingZoneSign.gameObject, hash);
        yield return new WaitForSeconds(1/3f);
        _audioPlayer.hitGate();
        yield return new WaitForSeconds(0.5f);

        //Pinecones
        iTween.MoveBy(_pineconesSign.gameObject, hash);
        yield return new WaitForSeconds(1/3f);
        _audioPlayer.hitGate();
		yield return new WaitForSeconds(1f);
		
		_continueText.renderer.enabled = true;
		_waitingToContinue = true;
	}

	private IEnumerator fadeToGameFinale()
	{
		// The scene loads after the two-second screen fade has had time to finish.
		_levelFade.fadeAlpha(1, FADE_TIME);
		_audioPlayer.fadeOutGameOverMusic(1f);

		yield return new WaitForSeconds(FADE_TIME);

		Application.LoadLevel("FinalScene");
	}

}
