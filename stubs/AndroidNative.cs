// Stand-in for the Android plug-in: Google Play games sign-in, achievements and leaderboards,
// AdMob banners and the share intent. Nothing leaves the program: each call is recorded as plain
// state and printed.
using System;
using System.Collections.Generic;
using UnityEngine;

// One shared instance per class, made on first use.
public class SA_Singleton<T> where T : SA_Singleton<T>, new()
{
	static T _instance;

	public static T instance
	{
		get
		{
			if (_instance == null)
				_instance = new T();
			return _instance;
		}
	}

	protected static void ClearInstance()
	{
		_instance = null;
	}
}

public enum GP_ConnectionResultCode
{
	SUCCESS,
	SERVICE_MISSING,
	SERVICE_DISABLED,
	SIGN_IN_REQUIRED,
	NETWORK_ERROR,
	INTERNAL_ERROR,
	CANCELED
}

public class GooglePlayConnectionResult
{
	public GP_ConnectionResultCode code;

	public GooglePlayConnectionResult(GP_ConnectionResultCode code)
	{
		this.code = code;
	}

	public bool IsSuccess
	{
		get { return code == GP_ConnectionResultCode.SUCCESS; }
	}
}

// Sign-in: connect() answers at once with ResultCode.
public class GooglePlayConnection : SA_Singleton<GooglePlayConnection>
{
	public static event Action<GooglePlayConnectionResult> ActionConnectionResultReceived;

	// Host/test: the answer the next connect() gets (SUCCESS unless set).
	public static GP_ConnectionResultCode ResultCode = GP_ConnectionResultCode.SUCCESS;

	public void connect()
	{
		Debug.Log("Google Play: connect -> " + ResultCode);
		Action<GooglePlayConnectionResult> handlers = ActionConnectionResultReceived;
		if (handlers != null)
			handlers(new GooglePlayConnectionResult(ResultCode));
	}

	internal static void Reset()
	{
		ActionConnectionResultReceived = null;
		ResultCode = GP_ConnectionResultCode.SUCCESS;
		ClearInstance();
	}
}

// Achievements and leaderboards.
public class GooglePlayManager : SA_Singleton<GooglePlayManager>
{
	// Unlocked achievement ids, in unlock order, each once.
	public readonly List<string> UnlockedAchievements = new List<string>();
	// Best (highest) score submitted per leaderboard id.
	public readonly Dictionary<string, long> BestScores = new Dictionary<string, long>();

	public void UnlockAchievementById(string achievementId)
	{
		Debug.Log("Google Play: achievement unlocked " + achievementId);
		if (!UnlockedAchievements.Contains(achievementId))
			UnlockedAchievements.Add(achievementId);
	}

	public void SubmitScore(string leaderboardId, long score)
	{
		Debug.Log("Google Play: score " + score + " submitted to " + leaderboardId);
		long best;
		if (!BestScores.TryGetValue(leaderboardId, out best) || score > best)
			BestScores[leaderboardId] = score;
	}

	public void ShowAchievementsUI()
	{
		Debug.Log("Google Play: achievements [" + string.Join(", ", UnlockedAchievements) + "]");
	}

	public void ShowLeaderBoardsUI()
	{
		List<string> entries = new List<string>();
		foreach (KeyValuePair<string, long> entry in BestScores)
			entries.Add(entry.Key + " " + entry.Value);
		Debug.Log("Google Play: leaderboards [" + string.Join(", ", entries) + "]");
	}

	internal static void Reset()
	{
		ClearInstance();
	}
}

public enum GADBannerSize
{
	BANNER,
	SMART_BANNER,
	MEDIUM_RECTANGLE,
	FULL_BANNER,
	LEADERBOARD
}

// A banner: whether it shows is plain state.
public class GoogleMobileAdBanner
{
	public readonly TextAnchor anchor;
	public readonly GADBannerSize size;
	// Shows as soon as an ad is loaded (by Refresh).
	public bool ShowOnLoad = true;

	bool showing;
	int refreshes;

	public GoogleMobileAdBanner(TextAnchor anchor, GADBannerSize size)
	{
		this.anchor = anchor;
		this.size = size;
	}

	public bool IsShowing
	{
		get { return showing; }
	}

	public int RefreshCount
	{
		get { return refreshes; }
	}

	public void Show()
	{
		showing = true;
		Debug.Log("AdMob: banner shown");
	}

	public void Hide()
	{
		showing = false;
		Debug.Log("AdMob: banner hidden");
	}

	// Loads a new ad.
	public void Refresh()
	{
		refreshes++;
		Debug.Log("AdMob: banner refreshed");
		if (ShowOnLoad && !showing)
			Show();
	}
}

public class AndroidAdMobController : SA_Singleton<AndroidAdMobController>
{
	// The ad unit id given to Init (null before).
	public string AdUnitId;
	// Every banner made, oldest first.
	public readonly List<GoogleMobileAdBanner> Banners = new List<GoogleMobileAdBanner>();

	public void Init(string adUnitId)
	{
		AdUnitId = adUnitId;
		Debug.Log("AdMob: init " + adUnitId);
	}

	public GoogleMobileAdBanner CreateAdBanner(TextAnchor anchor, GADBannerSize size)
	{
		GoogleMobileAdBanner banner = new GoogleMobileAdBanner(anchor, size);
		Banners.Add(banner);
		Debug.Log("AdMob: banner " + size + " at " + anchor);
		return banner;
	}

	internal static void Reset()
	{
		ClearInstance();
	}
}

// The share intent: what would be shared is recorded in Shares.
public class AndroidSocialGate
{
	public class Share
	{
		public string caption;
		public string message;
		public string packageNamePattern;
	}

	// Every share so far, oldest first.
	public static readonly List<Share> Shares = new List<Share>();

	public static void StartShareIntent(string caption, string message, string packageNamePattern)
	{
		Share share = new Share();
		share.caption = caption;
		share.message = message;
		share.packageNamePattern = packageNamePattern;
		Shares.Add(share);
		Debug.Log("Share (" + packageNamePattern + "): " + caption + ": " + message);
	}

	internal static void Reset()
	{
		Shares.Clear();
	}
}
