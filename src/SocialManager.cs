/*
 * Shares a message, a link and an optional image through the GameSDK social module, and rewards
 * success. A successful Facebook or Twitter share shows a popup, adds 500 cash, saves today's date
 * and disables that network's button. On Awake, the saved dates disable a button again if it was
 * used today, so it stays off for the rest of that calendar day. Failures only log and show a
 * failure popup. Start subscribes to the module's sharing events and OnDestroy unsubscribes.
 */
using System;
using GameSDK;
using UnityEngine;
using UnityEngine.UI;

public class SocialManager : MonoBehaviour
{
	public static SocialManager Instance { get; private set; }
    public Texture2D imageData;
    bool _isTwitterInited;
    bool _isFacebookInited;

    public Button Twitter;
    public Button Facebook;

    private void Awake()
    {
        Instance=this;
        // A button stays disabled only when today's day, month and year are the saved ones. With
        // nothing saved, all default to 0, and since Day is at least 1 the buttons stay enabled.
        if (DateTime.Now.Day == PlayerPrefs.GetInt("dateTimDayFB",0))
        {
            if (DateTime.Now.Month == PlayerPrefs.GetInt("dateTimMonthFB",0) && DateTime.Now.Year == PlayerPrefs.GetInt("dateTimYearFB",0))
            {
                Facebook.interactable = false;
            }
        }
        if (DateTime.Now.Day == PlayerPrefs.GetInt("dateTimDayTW",0))
        {
            if (DateTime.Now.Month == PlayerPrefs.GetInt("dateTimMonthTW",0) && DateTime.Now.Year == PlayerPrefs.GetInt("dateTimYearTW",0))
            {
                Twitter.interactable = false;
            }
        }
    }

    public SharingInfoPanelPopup twitterSharingInfo;
	public SharingInfoPanelPopup facebookSharingInfo;

	GameSDK.SocialModule _socialModule;
    public string shareMessage = "Help me save Max Sample in his official game - Save Max";
    public string shareUrl = "www.herogame.example";

    private void Start()
    {

        _socialModule = SDKModulesManager.GetSDKModule<SocialModule>();
        _socialModule.CurentLowLevelSocial.SharingSuccessfullEvent += SharingSuccessfullHandler;
        _socialModule.CurentLowLevelSocial.SharingFailedEvent += SharingFailedHandler;

	}

    private void OnDestroy()
    {
		_socialModule.CurentLowLevelSocial.SharingSuccessfullEvent -= SharingSuccessfullHandler;
		_socialModule.CurentLowLevelSocial.SharingFailedEvent -= SharingFailedHandler;
    }

    
    bool _tryShareAfterLogin;

    void Update ()
	{
    }


    public void TryShare(SocialType type, string message = "", string url = "", Texture2D image=null)
	{
        // Non-empty arguments replace the stored values for good, so a later call with empty ones
        // reuses the last message and url.
        if (!String.IsNullOrEmpty(message)) { shareMessage = message;}
        if (!String.IsNullOrEmpty(url)) { shareUrl = url; }
        // The stored texture is destroyed on every call, so an image passed in is owned by this
        // component until the next share.
        if (imageData != null)
            Destroy(imageData);
        imageData = image;
        byte[] imageBytes=null;
        // With no image, SharePost receives null bytes.
        if (imageData != null)
            imageBytes = imageData.EncodeToJPG();
        _socialModule.SharePost(type, shareMessage, shareUrl, imageBytes);
    }
    /// <summary>
    /// Saves today's day, month and year under the network's keys and disables its button. Types
    /// other than FB and TWITTER change nothing.
    /// </summary>
    private void IsToday(SocialType type)
    {
        if (type == SocialType.FB)
        {
            PlayerPrefs.SetInt("dateTimMonthFB", DateTime.Now.Month);
            PlayerPrefs.SetInt("dateTimDayFB", DateTime.Now.Day);
            PlayerPrefs.SetInt("dateTimYearFB", DateTime.Now.Year);
            Facebook.interactable=false;
        }
        if (type == SocialType.TWITTER)
        {
            PlayerPrefs.SetInt("dateTimMonthTW", DateTime.Now.Month);
            PlayerPrefs.SetInt("dateTimDayTW", DateTime.Now.Day);
            PlayerPrefs.SetInt("dateTimYearTW", DateTime.Now.Year);
            Twitter.interactable=false;
        }

    }
	/// <summary>
	/// Only FB and TWITTER are handled; any other type gets no popup and no cash.
	/// </summary>
	void SharingSuccessfullHandler(SocialType type)
	{
		switch (type)
		{
		case SocialType.FB:
                facebookSharingInfo.Show (SharingInfoPanelPopup.SharingInfoType.SUCCESSFULL, SocialType.FB);
                PlayerStatsBehaviour.Instance.AddCash(500);
                IsToday(SocialType.FB);
			break;
		case SocialType.TWITTER:
                twitterSharingInfo.Show (SharingInfoPanelPopup.SharingInfoType.SUCCESSFULL, SocialType.TWITTER);
                PlayerStatsBehaviour.Instance.AddCash(500);
                IsToday(SocialType.TWITTER);
			break;
		}
	}

	/// <summary>
	/// Failures give no reward and save no date, so the button stays usable.
	/// </summary>
	void SharingFailedHandler(SocialType type)
	{
		Debug.Log ("Sharing via " + type.ToString () + " failed");
		switch (type)
		{
		case SocialType.FB:
			facebookSharingInfo.Show (SharingInfoPanelPopup.SharingInfoType.FAILED, SocialType.FB);
			break;
		case SocialType.TWITTER:
			twitterSharingInfo.Show (SharingInfoPanelPopup.SharingInfoType.FAILED, SocialType.TWITTER);
			break;
		}
	}
}
