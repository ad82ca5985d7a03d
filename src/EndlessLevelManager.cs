using UnityEngine;
using System.Collections;

public class EndlessLevelManager : MonoBehaviour {

	[SerializeField] private GameCenterButton _gameCenterButton;
	[SerializeField] private GooglePlayLeaderboardsButton _googlePlayLeaderboardsButton;

  private Player _player;
  private Avalanche _avalanche;
  private SlalomCam _slalomCam;
	private TimeManager _timeManager;
  private PatternManager _patternManager;
	private LevelMeter _levelMeter;
	private PineconeCounter _pineconeCounter;
  private AudioPlayer _audioPlayer;
  private EncouragementManager _encouragementManager;
  private tk2dTextMesh _recordMesh;
  private tk2dTextMesh _newRecordMesh;
  private tk2dTextMesh _currentRecordMesh;
  private tk2dTextMesh _encouragementMesh;
  private GameObject _menuButtonObj;
  private TwitterButton _twitterButton;
  [SerializeField] private TwitterButton _amazonTwitterButton;
  private RestartButton _restartButton;
  private DistanceMeter _distanceMeter;
  private PauseButton _pauseButton;
  private AmbientLightManager _ambientManager;

  static float RESPAWN_TIME = 1f;

  void Start() {
#if UNITY_ANDROID || UNITY_IPHONE
    Application.targetFrameRate = 60;
#endif
    _player = GameObject.Find("Player").GetComponent<Player>();
    _avalanche = GameObject.Find("Avalanche").GetComponent<Avalanche>();
    _timeManager = GetComponentInChildren<TimeManager>();
    _encouragementManager = GetComponent<EncouragementManager>();
    _patternManager = GetComponentInChildren<PatternManager>();
    _menuButtonObj = GameObject.Find("MenuButton");
    _twitterButton = GameObject.Find("TwitterButton").GetComponent<TwitterButton>();
    _restartButton = GameObject.Find("RestartButton").GetComponent<RestartButton>();
    _slalomCam = GameObject.Find("tk2dCamera").GetComponent<SlalomCam>();
    _distanceMeter = GameObject.Find("DistanceMeter").GetComponent<DistanceMeter>();
    _levelMeter = GameObject.Find("LevelMeter").GetComponent<LevelMeter>();
    _pineconeCounter = GameObject.Find("PineconeCounter").GetComponent<PineconeCounter>();
    _ambientManager = GetComponent<AmbientLightManager>();
    _audioPlayer = GameObject.Find("AudioPlayer").GetComponent<AudioPlayer>();
    _newRecordMesh = GameObject.Find("NewRecordMesh").GetComponent<tk2dTextMesh>();
    _currentRecordMesh = GameObject.Find("CurrentRecordMesh").GetComponent<tk2dTextMesh>();
    _pauseButton = GameObject.Find("PauseButton").GetComponent<PauseButton>();
    _encouragementMesh = GameObject.Find("EncouragementMesh").GetComponent<tk2dTextMesh>();
    iTween.MoveBy(_encouragementMesh.gameObject, iTween.Hash("amount", new Vector3(0, 15, 0), "looptype", "pingPong", "easeType", "easeInOutQuad", "time", 1f));
    
    QuestManager.setUp();
    _patternManager.setUp();
    _avalanche.setActive(true);
    _slalomCam._followingPlayer = true;
    _slalomCam._panning = true;
    _patternManager._active = true;
    _patternManager.loadInitialPatterns();
    StartCoroutine(startPanDown());
	}
	
  public void restart() {
    setMenuItemsVisible(false);
    QuestManager.restart();
    _audioPlayer.restart();
    _avalanche.setActive(false);
    _player.transform.SetPosX(160);
    _patternManager.respawnPatterns();
    _player.transform.SetPosY(_patternManager._spawnY);
    _player.respawn();
    _player.stand();
    _levelMeter.restart(RESPAWN_TIME);
    _avalanche.respawn();
    StartCoroutine(respawnPanUp());
  }

  public void playerDied() {
    IronmanManager.stopIronmanRun();
    
    int currentDistance = _distanceMeter._printDistance;
    int recordDistance = PlayerState.recordDistance();
    if (currentDistance > recordDistance) {
      _audioPlayer.playVictoryMusic();
    } else {
      _audioPlayer.playerDied();
    }

		LeaderboardManager.postPartialRunDistance(_distanceMeter._printDistance);

    _timeManager.stopTime();
    _timeManager.checkForCompletedQuests();
    setMenuItemsVisible(true);
  }

  private IEnumerator fadeInEncouragement() {
    var encourageMeshColor = _encouragementMesh.color;
    encourageMeshColor.a = 0;
    _encouragementMesh.color = encourageMeshColor;
    yield return new WaitForSeconds(1);
    _encouragementMesh.GetComponent<TextMeshAlphaFader>().fadeAlpha(1, 5);
  }

  private IEnumerator startPanDown() {
    _slalomCam._panning = true;
    _player.stand();
    yield return new WaitForSeconds(1f);
    var panTime = 1f;
    var hash = iTween.Hash("position", _slalomCam.onPlayerYPosition(), "time", panTime);
    iTween.MoveTo(_slalomCam.gameObject, hash);
    yield return new WaitForSeconds(panTime);
    _player.ski();
    _timeManager.startTime();
    _slalomCam._panning = false;
  }

  private IEnumerator respawnPanUp() {
    _ambientManager.restarting = true;
    _distanceMeter.disable();
    _pineconeCounter.hideCounter();
    _slalomCam._panning = true;
    _slalomCam.moveToRespawnPosition(RESPAWN_TIME);
    yield return new WaitForSeconds(RESPAWN_TIME);
    _player.ski();
    _timeManager.startTime();
    _slalomCam._panning = false;
    _distanceMeter.reset();
    _distanceMeter.enable();
    _pineconeCounter.restart();
    _pineconeCounter.showCounter();
    _avalanche.setActive(true);
    _ambientManager.restarting = false;
    _timeManager.restart();
  }

  private void setMenuItemsVisible(bool itemsVisible) {
    if (itemsVisible) {
      int currentDistance = _distanceMeter._printDistance;
      int recordDistance = PlayerState.recordDistance();
      if (currentDistance > recordDistance) {
        PlayerState.setRecordDistance(currentDistance);
        _newRecordMesh.renderer.enabled = true;
        _newRecordMesh.GetComponentInChildren<tk2dSprite>().renderer.enabled = true;
        _currentRecordMesh.renderer.enabled = false;
        _currentRecordMesh.GetComponentInChildren<tk2dSprite>().renderer.enabled = false;
        _newRecordMesh.text = "NEW RECORD\n" + currentDistance.ToString() + "FT!";
        StartCoroutine(showNewRecordMesh());
        _encouragementMesh.renderer.enabled = false;
      } else {
        _newRecordMesh.renderer.enabled = false;
        _newRecordMesh.GetComponentInChildren<tk2dSprite>().renderer.enabled = false;
        _currentRecordMesh.renderer.enabled = true;
        _currentRecordMesh.GetComponentInChildren<tk2dSprite>().renderer.enabled = true;
        _currentRecordMesh.text = "Record:\n" + recordDistance.ToString() + "ft.";
        _encouragementMesh.renderer.enabled = true;
        StartCoroutine(fadeInEncouragement());
        _encouragementMesh.text = _encouragementManager.randomEncouragement();
      }
    } else {
      _encouragementMesh.renderer.enabled = false;
      _newRecordMesh.renderer.enabled = false;
      _newRecordMesh.GetComponentInChildren<tk2dSprite>().renderer.enabled = false;
      _currentRecordMesh.renderer.enabled = false;
      _currentRecordMesh.GetComponentInChildren<tk2dSprite>().renderer.enabled = false;
    }

    _menuButtonObj.renderer.enabled = itemsVisible;
    _menuButtonObj.GetComponentInChildren<tk2dTextMesh>().renderer.enabled = itemsVisible;
    _menuButtonObj.collider.enabled = itemsVisible;

		if (_googlePlayLeaderboardsButton != null) {
			if (itemsVisible) {
				_googlePlayLeaderboardsButton.showButton();
			} else {
				_googlePlayLeaderboardsButton.hideButton();
			}
		}

    if (itemsVisible) {
      _twitterButton.showButton();
    } else {
      _twitterButton.hideButton();
    }
    
    if (itemsVisible) {
      _pauseButton.hideButton();
    } else {
      _pauseButton.showButton();
    }
    
    if (itemsVisible) {
      _restartButton.showButton();
    } else {
      _restartButton.hideButton();
    }
  }

  private IEnumerator showNewRecordMesh() {
    _newRecordMesh.transform.SetPosY(_newRecordMesh.transform.position.y + 300);
    yield return new WaitForSeconds(0.01f);
    var hash = iTween.Hash("y", -300f, "easetype", "easeOutBounce", "time", 1f);
    iTween.MoveBy(_newRecordMesh.gameObject, hash);
    yield return new WaitForSeconds(1f);
    iTween.ScaleBy(
      _newRecordMesh.gameObject, 
      iTween.Hash(
        "name", "newRecordScale",
        "amount", new Vector3(1.1f, 1.1f, 1), 
        "looptype", "pingPong",
        "easeType", "easeInOutQuad",
        "time", 0.5f
      )
    );
  }
}
