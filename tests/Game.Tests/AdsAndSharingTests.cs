/*
 * Drives the menu's rewarded-ad energy refill and its share buttons through the MenuPlayer
 * helpers: a player is saved, the menu is started, buttons are clicked and frames are run before
 * the state is checked. The ad tests either hold the advertisement open or script its result, so
 * the pause flag and the payout can be checked both during and after the show. The share tests
 * seed each network's last-share day in PlayerPrefs before the start. They then read the post text
 * written into the SocialPosts folder under DataPath, and restart the game to check that the lock
 * was saved.
 */
using System;
using System.IO;
using System.Linq;
using GameSDK;
using UnityEngine;
using UnityEngine.Advertisements;
using UnityEngine.UI;
using Xunit;

public class AdsAndSharingTests : MenuPlayer
{
	[Fact]
	public void AWatchedAdGivesTwentyEnergyAndEscapeWaitsWhileItShows()
	{
		SavePlayer(30, 0, 1);
		StartToMenu();
		// With HoldForTests set, the ad stays on screen until EndShowForTests, so the paused state
		// can be asserted in the middle of the show.
		Advertisement.HoldForTests = true;
		Click("Energy_Btn");
		Click("EnergyNotFull/Watch_Btn");
		Assert.True(Advertisement.isShowing);
		Assert.True(AdsManager.PauseByAds);
		// An Escape pressed while the ad plays must not reach the exit popup; the energy popup
		// stays open.
		Input.PressKey(KeyCode.Escape);
		Engine.RunFrame(0.05f);
		Assert.False(UIResources.Instance.ExitPopUp.activeSelf);
		Assert.True(UIResources.Instance.EnergyPopUp.activeSelf);

		// Ending the show pays the reward: 30 + 20 = 50 energy, and the bar reads round(50 × 1.67)
		// = 84%.
		Advertisement.EndShowForTests();
		Assert.False(AdsManager.PauseByAds);
		Assert.Equal(50, Energy);
		Assert.Equal("84%", Bar());
		Assert.False(UIResources.Instance.EnergyPopUp.activeSelf);
		// With the ad over and the popup closed, Escape opens the exit popup again.
		Input.PressKey(KeyCode.Escape);
		Engine.RunFrame(0.05f);
		Assert.True(UIResources.Instance.ExitPopUp.activeSelf);
		Assert.Empty(Engine.Exceptions);
	}

	[Fact]
	public void ASkippedOrFailedAdPaysNothingAndAFinishedOneStopsAtTheCap()
	{
		SavePlayer(50, 0, 1);
		StartToMenu();
		// The order matters: Skipped and Failed leave 50, then Finished would give 70 but stops at
		// the cap of 60.
		foreach (ShowResult result in new[] { ShowResult.Skipped, ShowResult.Failed, ShowResult.Finished })
		{
			Advertisement.NextResult = result;
			Click("Energy_Btn");
			Click("EnergyNotFull/Watch_Btn");
			Assert.False(AdsManager.PauseByAds);
			Assert.Equal(result == ShowResult.Finished ? 60 : 50, Energy);
		}
		// At the cap, the popup swaps its not-full panel for the full one.
		Assert.True(UIResources.Instance.EnergyFull.activeSelf);
		Assert.False(UIResources.Instance.EnergyNotFull.activeSelf);
	}

	/// <summary>
	/// Found afresh on every read, so after Quit and StartToMenu it returns the new scene's
	/// manager.
	/// </summary>
	static SocialManager Social { get { return UnityEngine.Object.FindObjectOfType<SocialManager>(); } }

	/// <summary>
	/// Opens the options menu, requires the button to be visible and enabled, then fires its click
	/// handlers directly.
	/// </summary>
	static void Share(Button button)
	{
		ShopUi.Menu("Options_Btn");
		Assert.True(button.gameObject.activeInHierarchy && button.interactable);
		button.onClick.Invoke();
	}

	[Fact]
	public void AShareOnAnEarlierDayIsNoLockAndASharePaysOnceAndLocksForTheDay()
	{
		// Keeps the Twitter record's day from matching today's date when today is the last day of
		// the year.
		int day = DateTime.Now.ToString("MMdd") == "1231" ? 30 : 31;
		PlayerPrefs.SetInt("dateTimDayTW", day); // a share on the 30th or 31st of December, a year ago
		PlayerPrefs.SetInt("dateTimMonthTW", 12);
		PlayerPrefs.SetInt("dateTimDayFB", DateTime.Now.Day); // and one on this day a year ago
		PlayerPrefs.SetInt("dateTimMonthFB", DateTime.Now.Month);
		PlayerPrefs.SetInt("dateTimYearFB", DateTime.Now.Year - 1);
		PlayerPrefs.Save();
		StartToMenu();
		Share(Social.Facebook);
		// Only Facebook was shared, so the money rises once, by 500.
		Assert.Equal(500, PlayerDataManager.Instance.Money);
		Assert.Equal("500", UIResources.Instance.CashText.text);
		SharingInfoPanelPopup popup = Social.facebookSharingInfo;
		Assert.True(popup.gameObject.activeSelf);
		Assert.Equal("SHARE TO FACEBOOK SUCCESSFULL", popup.shareTextInfo.text);
		Assert.True(popup.objectsToDisable[0].activeSelf);
		Assert.False(Social.Facebook.interactable);
		Assert.True(Social.Twitter.interactable);
		// Single throws if no Facebook post file was written, or if more than one was.
		string post = Directory.GetFiles(Path.Combine(DataPath, "SocialPosts"), "FB-*.txt").Single();
		Assert.StartsWith(Social.shareMessage + "\n" + Social.shareUrl, File.ReadAllText(post));
		Assert.Empty(Engine.Exceptions);

		// After a restart, the lock and the balance come from the saved state: Facebook stays
		// disabled and nothing is paid a second time.
		Quit();
		StartToMenu();
		Assert.False(Social.Facebook.interactable);
		Assert.True(Social.Twitter.interactable);
		Assert.Equal(500, PlayerDataManager.Instance.Money);
	}

	[Fact]
	public void AFailedShareShowsTheFailureAndPaysNothing()
	{
		StartToMenu();
		// A plain file named SocialPosts stands where the post folder would go, so writing the
		// post fails.
		File.WriteAllText(Path.Combine(DataPath, "SocialPosts"), ""); // the post can't be written
		Share(Social.Twitter);
		Assert.Equal(0, PlayerDataManager.Instance.Money);
		Assert.Equal("SHARE TO TWITTER FAILED", Social.twitterSharingInfo.shareTextInfo.text);
		Assert.False(Social.twitterSharingInfo.objectsToDisable[0].activeSelf);
		Assert.True(Social.Twitter.interactable);
		// The failure panel hides itself within 70 frames.
		Engine.RunFrames(70);
		Assert.False(Social.twitterSharingInfo.gameObject.activeSelf);
	}
}
