/*
 * Plays the game's sound effects and switches its background music between scenes and game events.
 * Start picks _currentMusic from the loaded scene's name and may start it. The section switches,
 * death, restart and victory all cross-fade the same way: seek the new track to the old track's
 * playback time, play it, then fade the old one out and the new one in over FADE_TIME. The fades
 * run on two dedicated tween host objects. A source that has faded out is paused afterwards unless
 * it has since become the most recently faded-in source. Talking runs as a coroutine that ends
 * when stopTalking clears its flag or when a newer startTalking call supersedes it.
 */
using System.Collections;
using UnityEngine;

public class AudioPlayer : MonoBehaviour {
	private const float FADE_TIME = 1f;
	
	public AudioSource _hitGateAudio;
	public AudioSource _missGateAudio;

	/// <summary>
	/// Combo length at which pitch reaches 1 and the through-gate sound drops to half volume.
	/// </summary>
	private int MAX_GATE_COMBO = 9;
	private int _gateComboCount = 0;
	/// <summary>
	/// Volume of the through-gate source as set up in the scene; _maxComboVolume is half of it.
	/// </summary>
	private float _comboVolume;
	private float _maxComboVolume;

	public AudioSource _goThroughGateAudio;
	public AudioSource _hitRock;
	public AudioSource _hitTree;
	public AudioSource _hitYeti;
	public AudioSource _hitTotem;
	public AudioSource _iceBoost;
	private AudioSource _currentMusic;
	public AudioSource _music;
	public AudioSource _menuMusic;
	public AudioSource _forestMusic;
	public AudioSource _yetiValleyMusic;
	public AudioSource _totemTrialsMusic;
	public AudioSource _gameOverMusic;
	public AudioSource _shopMusic;
	public AudioSource _secretMusic;
	public AudioSource _victoryMusic;
	public AudioSource _talking;

	private bool _fading = false;
	private bool _isTalking = false;
	private int _talkingLoop = 0;
	public AudioClip _talking1;
	public AudioClip _talking2;
	public AudioClip _talking3;
	public AudioClip _talking4;
	public AudioClip _talking5;
	public AudioSource _helicopterAudio;
	
	/// <summary>
	/// Created fresh by fadeInHelicopterNoise and destroyed when the fade-out completes, so
	/// fadeOutHelicopterNoise must follow a fade-in.
	/// </summary>
	private GameObject _helicopterTweenObj;
	
	private GameObject _fadeOutTweenObj;
	private GameObject _fadeInTweenObj;
	/// <summary>
	/// Last source given to fadeInAudioSource; pauseAfterFadeOut skips pausing this source so a
	/// track that was faded back in keeps playing.
	/// </summary>
	private AudioSource _fadedInSource;

	public void Start() {
		_fadeOutTweenObj = new GameObject();
		_fadeInTweenObj = new GameObject();
		
		_comboVolume = _goThroughGateAudio.volume;
		_maxComboVolume = _comboVolume * 0.5f;

		// Only some scenes assign _currentMusic; in the others it stays null and setMusicState
		// returns early.
		if(Application.loadedLevelName.Equals("EndlessScene")) {
			_currentMusic = _music;
			startMusic();
		}
		else if(Application.loadedLevelName.Equals("SkiMenuScene")){
			if(PlayerState.hasFinishedTutorial()) {
				_currentMusic = _menuMusic;
				startMusic();
			}
		}
		else if(Application.loadedLevelName.Equals("WelcomeScene")) {
			// WelcomeScene assigns its track but never starts it here, and setMusicState also
			// refuses to Play it there.
			_currentMusic = _shopMusic;
		}
		else if(Application.loadedLevelName.Equals("SecretScene") && !SecretManager.inTotemTrialsSecret()) {
			_currentMusic = _secretMusic;
			startMusic();
		}
		else if(Application.loadedLevelName.Equals("FinalScene")) {
			_talking.pitch = 0.5f;
		}
		else if(Application.loadedLevelName.Equals("CreditsScene")) {
			_currentMusic = _shopMusic;
			startMusic();
		}
		
		// Runs after the scene branches so the saved music setting is applied to whichever track
		// was chosen.
		setMusicState(MusicButton.musicIsOn());
	}

	/// <summary>
	/// Mutes or unmutes by volume rather than by stopping, so a muted track keeps its playback
	/// position.
	/// </summary>
	public void setMusicState(bool on) {
		if(!_currentMusic)
			return;
		
		if(on) {
			if(!_currentMusic.isPlaying && !Application.loadedLevelName.Equals("WelcomeScene")) {
				_currentMusic.Play();
			}
			_currentMusic.volume = 1f;
		}
		else {
			_currentMusic.volume = 0f;
		}
	}
	
	public void hitGate() {
		_hitGateAudio.Play();
	}
	
	public void missGate() {
		_gateComboCount = 0;
		_missGateAudio.Play();
	}
	
	/// <summary>
	/// Raises the pitch by one semitone per consecutive gate, up to MAX_GATE_COMBO. The pitch is
	/// computed from the count before it is incremented. With MAX_GATE_COMBO 9, the first gate of a
	/// run plays at 2^(-9/12), about 0.595, and the ninth at 2^(-1/12). From the ninth gate on, the
	/// count stays at 9, so the volume is halved, and every later gate plays at pitch 1.
	/// </summary>
	public void goThroughGate() {
		// Equal-temperament semitone ratio, 2^(1/12), about 1.0595.
		float amount = Mathf.Pow(2,1/12f);
		float pitch = Mathf.Pow(amount, _gateComboCount-MAX_GATE_COMBO);
		if(_gateComboCount < MAX_GATE_COMBO) {
			_gateComboCount++;
		}
		
		if(_gateComboCount == MAX_GATE_COMBO) {
			_goThroughGateAudio.volume = _maxComboVolume;
		}
		else {
			_goThroughGateAudio.volume = _comboVolume;
		}
		
		// Small random jitter of up to ±0.005 so repeated gates do not sound identical.
		pitch += Random.Range(-0.005f,0.005f);
		
		_goThroughGateAudio.pitch = pitch;
		_goThroughGateAudio.PlayOneShot(_goThroughGateAudio.clip, 1f);
	}
	
	public void hitRock() {
		_hitRock.Play();
	}
	
	public void hitTree() {
		_hitTree.Play();
	}
	
	public void hitYeti() {
		_hitYeti.Play();
	}
	
	public void hitTotem() {
		_hitTotem.Play();
	}
	
	public void iceBoost() {
		_iceBoost.Play();
	}

	public void fadeInHelicopterNoise() {
		_helicopterTweenObj = new GameObject();
		Hashtable hash = iTween.Hash("audiosource", _helicopterAudio, "volume", 1f, "time", 2f);
		iTween.AudioTo(_helicopterTweenObj, hash);
		_helicopterAudio.Play();
	}

	public void fadeOutHelicopterNoise() {
		// On completion the tween calls clearHelicopterAudioTweenOut by name on this object, which
		// stops the source and destroys the tween host.
		Hashtable hash = iTween.Hash("audiosource", _helicopterAudio, "volume", 0f, "time", 2f, "oncompletetarget", gameObject, "oncomplete", "clearHelicopterAudioTweenOut");
		iTween.AudioTo(_helicopterTweenObj, hash);
	}

	private void clearHelicopterAudioTweenOut() {
		_helicopterAudio.Stop();
		Destroy(_helicopterTweenObj);
	}

	public bool isTalking() {
		return _isTalking;
	}
	
	public void startTalking() {
		_isTalking = true;
		// Each start gets a new loop number; an older keepTalking coroutine sees the mismatch and
		// exits, so at most one talking loop keeps going.
		StartCoroutine(keepTalking(++_talkingLoop));
	}

	public void stopTalking() {
		_isTalking = false;
	}

	private IEnumerator keepTalking(int loop) {
		int previousClipInt = 0;
		while(_isTalking && loop == _talkingLoop) {
			// Integer Random.Range excludes the upper bound, so this picks 1 to 5, one per talking
			// clip.
			int talkingInt = Random.Range(1, 6);
			// Rerolls until the clip differs from the previous one; previousClipInt starts at 0,
			// so the first pick never rerolls.
			while(talkingInt == previousClipInt) {
				talkingInt = Random.Range(1, 6);
			}
			previousClipInt = talkingInt;
			AudioClip _talkingClip;
			if(talkingInt == 1) {
				_talkingClip = _talking1;
			}
			else if(talkingInt == 2) {
				_talkingClip = _talking2;
			}
			else if(talkingInt == 3) {
				_talkingClip = _talking3;
			}
			else if(talkingInt == 4) {
				_talkingClip = _talking4;
			}
			else {
				_talkingClip = _talking5;
			}
			_talking.PlayOneShot(_talkingClip, 1f);
			// Overlapping one-shots start every 0.2 seconds until the loop condition fails.
			yield return new WaitForSeconds(0.2f);
		}
	}

	/// <summary>
	/// Tweens on this component's own object rather than the fade hosts, and only lowers the volume
	/// without pausing.
	/// </summary>
	public void fadeOutMusic(float fadeTime) {
		if(_currentMusic) {
			Hashtable hash = iTween.Hash("audiosource", _currentMusic, "volume", 0f, "time", fadeTime);
			iTween.AudioTo(gameObject, hash);
		}
	}

	public void fadeOutGameOverMusic(float fadeTime) {
		Hashtable hash = iTween.Hash("audiosource", _gameOverMusic, "volume", 0f, "time", fadeTime);
		iTween.AudioTo(gameObject, hash);
	}

	/// <summary>
	/// Requires _currentMusic to be assigned; plays only when the music setting is on.
	/// </summary>
	public void startMusic() {
		if(MusicButton.musicIsOn()) {
			_currentMusic.Play();
		}
	}

	public void startShopMusic() {
		if(_currentMusic != _shopMusic) {
			if(_currentMusic) {
				_currentMusic.Pause();
			}
			if(MusicButton.musicIsOn()) {
				_shopMusic.Play();
			}
			_currentMusic = _shopMusic;
		}
	}
	
	public void startTOTMMusic() {
		if(_currentMusic != _music && MusicButton.musicIsOn()) {
			// Seeking to the old track's time keeps the section tracks aligned through the
			// cross-fade.
			_music.time = _currentMusic.time;
			_music.Play();
			fadeOutAudioSource(_currentMusic);
			_currentMusic = _music;
			fadeInAudioSource(_currentMusic);
		}
	}
	
	public void startForestMusic() {
		if(_currentMusic != _forestMusic && MusicButton.musicIsOn()) {
			_forestMusic.time = _currentMusic.time;
			_forestMusic.Play();
			fadeOutAudioSource(_currentMusic);
			_currentMusic = _forestMusic;
			fadeInAudioSource(_currentMusic);
		}
	}
	
	public void startYetiValleyMusic() {
		if(_currentMusic != _yetiValleyMusic && MusicButton.musicIsOn()) {
			_yetiValleyMusic.time = _currentMusic.time;
			_yetiValleyMusic.Play();
			fadeOutAudioSource(_currentMusic);
			_currentMusic = _yetiValleyMusic;
			fadeInAudioSource(_currentMusic);
		}
	}
	
	public void startTotemTrialsMusic() {
		if(_currentMusic != _totemTrialsMusic && MusicButton.musicIsOn()) {
			_totemTrialsMusic.time = _currentMusic.time;
			_totemTrialsMusic.Play();
			fadeOutAudioSource(_currentMusic);
			_currentMusic = _totemTrialsMusic;
			fadeInAudioSource(_currentMusic);
		}
	}

	public void playVictoryMusic() {
		if(MusicButton.musicIsOn()) {
			StartCoroutine(playAndStopVictoryMusic());
		}
	}

	/// <summary>
	/// Fades the current track out, plays the victory clip for its full length, then starts
	/// game-over music at _currentMusic's paused position.
	/// </summary>
	private IEnumerator playAndStopVictoryMusic() {
		fadeOutAudioSource(_currentMusic);
		_victoryMusic.Play();
		fadeInAudioSource(_victoryMusic);
		yield return new WaitForSeconds(_victoryMusic.clip.length);
		_gameOverMusic.time = _currentMusic.time;
		_gameOverMusic.Play();
		fadeInAudioSource(_gameOverMusic);
	}

	public void enterShop() {
		if(MusicButton.musicIsOn()) {
			_shopMusic.Play();
		}
		// The current track is paused whether or not music is on, and exitShop resumes it.
		_currentMusic.Pause();
	}
	
	public void exitShop() {
		if(MusicButton.musicIsOn()) {
			_shopMusic.Stop();
		}
		_currentMusic.Play();
	}
	
	public void playerDied() {
		_gateComboCount = 0;
		if(MusicButton.musicIsOn()) {
			_gameOverMusic.time = _currentMusic.time;
			_gameOverMusic.Play();
			fadeOutAudioSource(_currentMusic);
			fadeInAudioSource(_gameOverMusic);
			// Marks the death cross-fade as in progress; clearFadeVars clears it after FADE_TIME
			// so restart can wait for it.
			_fading = true;
			StartCoroutine(clearFadeVars());
		}
	}

	private IEnumerator clearFadeVars() {
		yield return new WaitForSeconds(FADE_TIME);
		_fading = false;
	}
	
	public void restart() {
		if(MusicButton.musicIsOn()) {
			StartCoroutine(restartMusicAfterDeathFadeCompletes());
		}
	}

	private IEnumerator restartMusicAfterDeathFadeCompletes() {
		// Polls every half fade time until the death fade has finished before swapping back.
		while(_fading) {
			yield return new WaitForSeconds(FADE_TIME*0.5f);
		}
		_currentMusic.time = _gameOverMusic.time;
		_currentMusic.Play();
		fadeOutAudioSource(_gameOverMusic);
		fadeInAudioSource(_currentMusic);
	}

	private void fadeInAudioSource(AudioSource source) {
		Hashtable hash = iTween.Hash("audiosource", source, "volume", 1f, "time", FADE_TIME);
		iTween.AudioTo(_fadeInTweenObj, hash);
		_fadedInSource = source;
	}

	private void fadeOutAudioSource(AudioSource source) {
		Hashtable hash = iTween.Hash("audiosource", source, "volume", 0f, "time", FADE_TIME);
		iTween.AudioTo(_fadeOutTweenObj, hash);
		StartCoroutine(pauseAfterFadeOut(source));
	}

	/// <summary>
	/// Waits out the fade, then pauses so a faded-out track keeps its position.
	/// </summary>
	private IEnumerator pauseAfterFadeOut(AudioSource source) {
		yield return new WaitForSeconds(FADE_TIME);
		if(source != _fadedInSource) {
			source.Pause();
		}
	}
}
