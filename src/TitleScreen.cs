/*
 * Start bobs the title 15 units in a ping-pong iTween loop and plays nature audio. On the first
 * left mouse press, Update swaps the nature audio for music and fades both direction buttons to
 * full alpha over 2 seconds. It then calls waitForNextUp before ski on the player. _startedGame
 * keeps this to one press.
 */
using UnityEngine;

public class TitleScreen : MonoBehaviour
{
	public GameObject _titleObj;	
	
	private Player _player;
	private AudioPlayer _audioPlayer;
	private PlayerAudio _playerAudio;

	private GameObject _leftDirectionButton;
	private GameObject _rightDirectionButton;
	private static float BUTTON_FADE_TIME = 2f;


	private bool _startedGame;
	
	void Start ()
	{
		_player = GameObject.Find("Player").GetComponent<Player>();
		_leftDirectionButton = GameObject.Find("LeftDirectionButton");
		_rightDirectionButton = GameObject.Find("RightDirectionButton");
		_audioPlayer = GameObject.Find("AudioPlayer").GetComponent<AudioPlayer>();
		// PlayerAudio is searched for in the children of the object named "PlayerAudio".
		_playerAudio = GameObject.Find("PlayerAudio").GetComponentInChildren<PlayerAudio>();
			
		_startedGame = false;
		
		var moveDown = iTween.Hash("y",15f, "time",1f, "easeType", "easeInOutQuad", "looptype", "pingpong");
		iTween.MoveBy(_titleObj, moveDown);	
		_playerAudio.playNatureAudio();
	}
	
	void Update ()
	{
		if(!_startedGame && Input.GetKeyDown(KeyCode.Mouse0))
		{
			_startedGame = true;
			_playerAudio.stopNatureAudio();
			_audioPlayer.startMusic();
			_leftDirectionButton.GetComponent<SpriteAlphaFader>().fadeAlpha(1, BUTTON_FADE_TIME);
			_rightDirectionButton.GetComponent<SpriteAlphaFader>().fadeAlpha(1, BUTTON_FADE_TIME);
			_player.waitForNextUp();
			_player.ski();	
		}
	}
}
