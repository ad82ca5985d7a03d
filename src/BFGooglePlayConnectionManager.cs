/*
 * Tracks Google Play sign-in state in static fields and uses PlayerPrefs to remember, across
 * sessions, that the player cancelled the sign-in prompt. connect subscribes the result handler
 * and starts a connection unless a cancel was stored. The handler then sets isConnected, which
 * other code reads before unlocking achievements.
 */
using UnityEngine;

public class BFGooglePlayConnectionManager : MonoBehaviour
{
	private static bool _isConnected;
	
	private static bool _promptingForLogin;

	public static bool isConnected
	{
		get
		{
			return _isConnected;
		}
	}
	
	private static string kCanceledConnectionKey = "canceledConnectionKey";
	
	public static bool canceledConnection
	{
		get
		{
			// A missing key reads as 0, so a fresh install counts as not cancelled.
			return PlayerPrefs.GetInt(kCanceledConnectionKey) == 1;
		}
	}

	public static void connect()
	{
		Debug.Log("STARTING CONNECT FUNCTION!");
		
		// Subscribed even when the stored cancel means no connection is attempted below; each call
		// adds one more subscription.
		GooglePlayConnection.ActionConnectionResultReceived += ActionConnectionResultReceived;
		
		if (canceledConnection)
		{
			Debug.Log("USER CANCELED LOGIN. DON'T ACTUALLY ATTEMPT CONNECTION");
		}
		else
		{
			SA_Singleton<GooglePlayConnection>.instance.connect();
		}
		
		
	}
	
	private static void ActionConnectionResultReceived(GooglePlayConnectionResult result)
	{
		Debug.Log("CONNECTION RESULT RECEIVED!");
		
		if (result.IsSuccess)
		{
			Debug.Log("DEVLOG: Google Play Connected!");
			
			_isConnected = true;
			_promptingForLogin = false;
			// A successful connection clears any stored cancel.
			PlayerPrefs.SetInt(kCanceledConnectionKey, 0);
		}
		else
		{
			_isConnected = false;
			
			// Two-step detection: a SIGN_IN_REQUIRED result sets _promptingForLogin below, and if
			// the next failing result is CANCELED the key is set to 1. After that, connect stops
			// attempting connections.
			if (_promptingForLogin)
			{
				_promptingForLogin = false;
			
				if (result.code == GP_ConnectionResultCode.CANCELED)
				{
					Debug.Log("DEVLOG: USER CANCELLED LOG IN PROMPT. DON'T BOTHER THEM AGAIN");
					PlayerPrefs.SetInt(kCanceledConnectionKey, 1);
				}
			}
			
			if (result.code == GP_ConnectionResultCode.SIGN_IN_REQUIRED)
			{
				_promptingForLogin = true;
			}
			else if (result.code == GP_ConnectionResultCode.CANCELED)
			{
				Debug.Log("DEVLOG: GENERIC LOG IN CANCELLATION");
			}
			
			Debug.Log("DEVLOG: Google Play Connection failed with code: " + result.code.ToString());
		}
	}
}
