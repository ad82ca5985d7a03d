/*
 * Shows a speech loaded from an XML text asset, one line at a time in a bubble, typed letter by
 * letter while the skier is paused and any avalanche is stopped. It starts when the skier's
 * CollisionCollider enters the trigger, or on forceSay. A press while typing shows the rest of the
 * line at once; the next press moves to the following line. After the last line, finishSpeech
 * hides the bubble and unpauses the skier. The talking sound plays only while letters are typed
 * and stops while time is frozen.
 */
using System.Collections;
using System.Text;
using UnityEngine;

public class SpeechCollider : MonoBehaviour {

	public string _speechTextFileName;

	private float _letterTimer;
	public float _letterTime = 0.015f;
	
	private int _letterIndex;
	protected Player _player;
	protected Avalanche _avalanche;
	private GameObject _pauseButtonObj;
	public tk2dTextMesh _textMesh;
	public tk2dSlicedSprite _textBackgroundSprite;
	private string _text;
	protected ArrayList _textList;
	private int _textListIndex;
	private AudioPlayer _audioPlayer;

	protected bool _parsedSpeech;

	private bool _talking;
	private bool _doneTalking;
	private bool _tweeningBackground;

	/// <summary>
	/// _textMesh must be set before Start, because the bubble is found among its children. A
	/// subclass that already parsed the speech is not parsed twice.
	/// </summary>
	protected virtual void Start () {
		_player = GameObject.Find("Player").GetComponent<Player>();
		_audioPlayer = GameObject.Find("AudioPlayer").GetComponent<AudioPlayer>();
		_pauseButtonObj = GameObject.Find("PauseButton");

		GameObject avalancheObj = GameObject.Find("Avalanche");
		if(avalancheObj) {
			_avalanche = avalancheObj.GetComponent<Avalanche>();
		}

		_textBackgroundSprite = _textMesh.GetComponentInChildren<tk2dSlicedSprite>();

		_text = string.Empty;
		if(!_parsedSpeech) {
			parseSpeech();
		}
	}

	void Update() {

		// Frozen time stops typing and the voice. Because of the early return, the bubble is not
		// resized while paused.
		if(Time.timeScale == 0f) {
			_audioPlayer.stopTalking();
			return;
		}

		if(_talking) {
			if(!_audioPlayer.isTalking()) {
				_audioPlayer.startTalking();
			}
			_letterTimer += Time.deltaTime;
			// At most one letter per frame. The timer resets to 0 rather than subtracting
			// _letterTime, so even a long frame adds only one letter.
			if(_letterTimer > _letterTime) {
				_letterTimer = 0;
				if(_letterIndex < _text.Length) {

					// At a space, the mesh is measured with the next word added. If the mesh would
					// grow taller, that space in _text becomes a newline, so words wrap whole. The
					// '\n' is then typed in its place, which keeps the typed text a prefix of
					// _text.
					if(_text[_letterIndex] == ' ') {
						string remainingText = _text.Substring(_letterIndex + 1);
						string[] words = remainingText.Split(' ');
						string word = words[0];
						float newOneSize = _textMesh.GetEstimatedMeshBoundsForString(_textMesh.text + " " + word).size.y;
						float oldSize = _textMesh.GetEstimatedMeshBoundsForString(_textMesh.text).size.y;
						if(newOneSize > oldSize) {
							StringBuilder textBuilder = new StringBuilder(_text);
							textBuilder[_letterIndex] = '\n';
							_text = textBuilder.ToString();
						}
					}
					_textMesh.text = _textMesh.text + _text[_letterIndex];
					_letterIndex++;
				}
				else {
					_talking = false;
					_doneTalking = true;
				}
			}

			// Checked in the same frame as a typed letter; a press fills in the whole current
			// line.
			if(thereIsInput()) {
				_textMesh.text = _text;
				_talking = false;
				_doneTalking = true;
			}
		}
		else if(_doneTalking) {
			if(_audioPlayer.isTalking()) {
				_audioPlayer.stopTalking();
			}
			if(thereIsInput()) {
				// Moves to the next line if there is one. Otherwise every index goes back to 0, so
				// a later start replays from the first line.
				if(_textListIndex + 1 < _textList.Count) {
					_textListIndex++;
					_text = _textList[_textListIndex] as string;
					_textMesh.text = string.Empty;
					_letterTimer = 0;
					_letterIndex = 0;
					_doneTalking = false;
					_talking = true;
				}
				else {
					_doneTalking = false;
					_letterTimer = 0;
					_letterIndex = 0;
					_textListIndex = 0;
					finishSpeech();
				}
			}
		}

		updateBackgroundSprite();
	}

	private void updateBackgroundSprite() {
		float newY = Mathf.Abs(_textMesh.GetEstimatedMeshBoundsForString(_textMesh.text).size.y);
		// The bubble's height follows the text height plus 30, and its width is kept. This runs on
		// every unpaused frame, even when no one is talking.
		float offset = newY + 30.0f;
		_textBackgroundSprite.dimensions = new Vector2(_textBackgroundSprite.dimensions.x, offset);
	}

	protected virtual void finishSpeech() {
		hide();
		_player.unpause();
		if(_avalanche) {
			_avalanche.setActive(true);
		}
	}

	void OnTriggerEnter(Collider other) {
		if(other.transform.name.Equals("CollisionCollider")) {
			startTalking();
		}
	}

	public void forceSay() {
		startTalking();
	}

	public void hide() {
		_textBackgroundSprite.renderer.enabled = false;
		_textMesh.text = string.Empty;
	}

	private void startTalking() {
		_talking = true;

		_text = _textList[_textListIndex] as string;
		_textBackgroundSprite.renderer.enabled = true;
		_textMesh.renderer.enabled = true;
		
		_player.pause();
		if(_avalanche) {
			_avalanche.setActive(false);
		}
	}

	private bool thereIsInput() {
		bool keyboardLeft = Input.GetKeyDown(KeyCode.LeftArrow);
		bool keyboardRight = Input.GetKeyDown(KeyCode.RightArrow);
		bool mouseClick = Input.GetKeyDown(KeyCode.Mouse0);
		bool touch = false;
		foreach(Touch t in Input.touches) {
			if(t.phase == TouchPhase.Began) {
				touch = true;
			}
		}

		// A press whose pointer lies on the pause button's collider is not counted, even when an
		// arrow key is also pressed. The pointer's z is set to the button's, so only x and y
		// decide.
		bool sentInputFromPauseButton = false;
		if(_pauseButtonObj) {
			Ray ray = Camera.main.ScreenPointToRay(Input.mousePosition);

			Vector3 worldPoint = ray.origin;
			worldPoint.z = _pauseButtonObj.transform.position.z;
			
			sentInputFromPauseButton = _pauseButtonObj.collider.bounds.Contains(worldPoint);
		}

		return !sentInputFromPauseButton && (keyboardLeft || keyboardRight || touch ||
											   mouseClick);
	}

	protected void parseSpeech() {
		// With an empty name, _parsedSpeech stays false and _textList is not created.
		if(_speechTextFileName.Equals(string.Empty)) {
			Debug.Log("ERROR: Enter text file name for speech");
			return;
		}

		_parsedSpeech = true;

		_textList = new ArrayList();

		//********************** 
		// Parse text from file
		//********************** 

		string path = "Speeches/" + _speechTextFileName;
		TextAsset textAsset = (TextAsset)Resources.Load(path, typeof(TextAsset));

		XMLNode xmlNode = XMLParser.Parse(textAsset.text);
		
		// Takes the "_text" value of each line node under the first speech node, in document
		// order.
		XMLNodeList lines = xmlNode.GetNodeList("speech>0>line");
		foreach(XMLNode line in lines) {
			string textString = line.GetValue("_text");
			_textList.Add(textString);
		}
		_textListIndex = 0;

	}

	/// <summary>
	/// The base version only makes sure the speech has been parsed; subclasses can override it.
	/// </summary>
	public virtual void replaceSpeechWithVars() {
		if(!_parsedSpeech) {
			parseSpeech();
		}
	}
	
}
