/*
 * Stores a music on/off flag in PlayerPrefs and shows it on the button label. When toggled, it
 * passes the new state to the scene's AudioPlayer.
 */
using UnityEngine;

public class MusicButton : BaseButton
{
	private static string MUSIC_ON_KEY = "musicOnKey";
	private static string HAVE_DEFAULTED_MUSIC_ON_KEY = "defaultMusicOnKey";
	
	private AudioPlayer _audioPlayer;
	
	protected override void Start()
	{
		base.Start();
		
		updateButtonText();
		_audioPlayer = GameObject.Find("AudioPlayer").GetComponent<AudioPlayer>();
	}
	
	public override void pushedButton()
	{
		// Reading musicIsOn again after the write gives the AudioPlayer the new value.
		setMusicOn(!musicIsOn());
		updateButtonText();
		
		_audioPlayer.setMusicState(musicIsOn());
	}
	
	public static void setMusicOn(bool on)
	{
		int onInt = 0;
		if (on)
		{
			onInt = 1;
		}
		
		PlayerPrefs.SetInt(MUSIC_ON_KEY, onInt);
	}
	
	public static bool musicIsOn()
	{
		bool on = false;
		
		// default to music being on
		if (PlayerPrefs.GetInt(HAVE_DEFAULTED_MUSIC_ON_KEY) == 0)
		{
			PlayerPrefs.SetInt(HAVE_DEFAULTED_MUSIC_ON_KEY, 1);
			setMusicOn(true);
		}
		
		int onInt = PlayerPrefs.GetInt(MUSIC_ON_KEY);
		
		if (onInt == 1)
		{
			on = true;
		}
		
		return on;
	}
	
	private void updateButtonText()
	{
		string text = "Music: ";
		if (musicIsOn())
		{
			text = text + "On";	
		}
		else
		{
			text = text + "Off";
		}
		
		_textMesh.text = text;
	}
}
