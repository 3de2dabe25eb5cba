/*
 * Runs a single persistent Unity Ads manager that initialises the SDK with a platform-specific
 * game id. It shows rewarded videos and runs a stored callback only when the viewer finishes the
 * ad. The static PauseByAds flag is raised while an ad is showing and lowered in the result
 * handler.
 */
using UnityEngine;
using System;
using UnityEngine.Advertisements;

public class AdsManager : MonoBehaviour {

	public const string IOS_APP_ID = "YOUR_IOS_GAME_ID";
	public const string ANDROID_APP_ID = "YOUR_ANDROID_GAME_ID";

	private Action _callback;
	private bool _isWatched;

	public static bool PauseByAds = false;

	#region public fields

	public GameObject chartboostPref;

	#endregion
	public static AdsManager Instance { get; private set;}

	private bool _isUnityAds = true;

	// Use this for initialization
	void Awake () 
	{	
		// Any later copy destroys itself, so the first instance stays the singleton across scene
		// loads.
		if(Instance != null)
		{
			Destroy(gameObject);
			return;
		}
		
		Instance = this;
		GameObject.DontDestroyOnLoad(gameObject);

		if (Advertisement.isSupported)
		{
			Debug.Log("Advertisement is Supported");
			Advertisement.Initialize(Application.platform == RuntimePlatform.IPhonePlayer ? IOS_APP_ID : ANDROID_APP_ID);
		}
	}

	public void ShowRewardedAd(Action callback)
	{
		// Returns before storing the callback, so a failed request leaves any earlier callback in
		// place.
		if((!Advertisement.isSupported) && _isUnityAds)
			return;

		_callback = callback;

		if (Advertisement.isSupported)
		{
			// When no rewardedVideo is ready, the callback stays stored but no ad starts and
			// PauseByAds is not raised.
			if(Advertisement.IsReady("rewardedVideo"))
			{
				PauseByAds = true;
				var options = new ShowOptions { resultCallback = HandleShowResult };
				Advertisement.Show("rewardedVideo", options);
			}
		}
	}
	
	void HandleShowResult (ShowResult result)
	{
		switch (result)
		{
		case ShowResult.Finished:
			Debug.Log ("The ad was successfully shown.");
			if(_callback != null)
			{
				_callback();
				_callback = null;
			}
			break;
		case ShowResult.Skipped:
			Debug.Log ("The ad was skipped before reaching the end.");
			break;
		case ShowResult.Failed:
			Debug.Log ("The ad failed to be shown.");
			break;
		}
		// PauseByAds is cleared for every result, including skipped and failed ads.
		PauseByAds = false;
	}
}
