/*
 * Tests the profile screen opened from the main menu: the statistics read from saved game data,
 * the luck and accuracy boosts paid with money, and the name popup. Open goes through the menu's
 * Profile button and returns the screen's component.
 */
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class ProfileTests : World
{
	static ProfileScreen Open()
	{
		ShopUi.Menu("Profile_Btn");
		return ShopUi.Res.ProfileScreenPrefab.GetComponent<ProfileScreen>();
	}

	/// <summary>
	/// Reads the boost button's Price child.
	/// </summary>
	static string Price(Button boost) { return boost.transform.Find("Price").GetComponent<Text>().text; }

	[Fact]
	public void TheProfileShowsTheStatisticsAndTheLevelBar()
	{
		// The fire rate is rounds fired per minute of average game time: 400 / (500 s / 60) =
		// 48.0. Headshots per round are 10 / 4 games = 2.5.
		ShopUi.Save(DataPath, "playerGameData.txt", "{\"Energy\":60,\"AvarageGameTime\":\"00:08:20\",\"RoundsFired\":400,\"RoundsHit\":120,\"Kills\":77,\"CounterOfPlayedGame\":4,\"headshot\":10}");
		StartToMenu();
		ProfileScreen profile = Open();
		Assert.Equal("NICKNAME112", profile.PlayerNameText.text);
		Assert.Equal(new[] { "400", "120", "48.0/MIN", "00:08:20", "77", "2.5" },
			new[] { profile.RoundsFiredText, profile.RoundsHitText, profile.FireRateText, profile.AvarageTimeText, profile.KillsCountText, profile.HeadshotsRoundText }.Select(t => t.text));
		Assert.Equal("2", profile.levelNumberText.text);
		Assert.Equal("70/180", profile.levelText.text);
		Color[] colors = PlayerDataManager.Instance.sliderColors;
		// The first three parts use colours 0 to 2, and the fourth uses colour 8.
		Assert.Equal(new[] { colors[0], colors[1], colors[2], colors[8] }, Enumerable.Range(1, 4).Select(i => profile.levelSlider.Find("Part" + i).GetComponent<Image>().color));
		Assert.Equal("0 / 100", profile.luckText.text);
		Assert.Equal("500", Price(profile.staminaBoostBtn));
		Assert.Empty(Engine.Exceptions);
	}

	[Fact]
	public void EachBoostCostsItsPriceAndAddsAStepUpToTheMaximum()
	{
		ShopUi.Save(DataPath, "playerGameData.txt", "{\"Energy\":60,\"Money\":51600}");
		StartToMenu();
		ProfileScreen profile = Open();
		// The eight prices total 51500, so 51600 money leaves the 100 that is checked afterwards.
		string[] prices = { "500", "1000", "2K", "3K", "5K", "8K", "12K", "20K" };
		for (int i = 0; i < prices.Length; i++)
		{
			Assert.Equal(prices[i], Price(profile.luckBoostBtn));
			ShopUi.Click(profile.luckBoostBtn);
			// Each step adds 12.5, rounded for display: after three steps 37.5 shows as 38, and
			// after eight it shows 100.
			Assert.Equal(Mathf.RoundToInt((i + 1) * 12.5f) + " / 100", profile.luckText.text);
		}
		Assert.False(profile.luckBoostBtn.gameObject.activeSelf);
		Assert.True(profile.luckUpgraded.gameObject.activeSelf);
		Assert.Equal("100", ShopUi.Res.CashText.text);

		// With only 100 left, this 500 boost opens the cash popup and leaves both money and
		// accuracy unchanged.
		ShopUi.Click(profile.accuracyBoostBtn);
		Assert.True(ShopUi.Res.CashUp.activeSelf);
		ShopUi.Click(ShopUi.Res.CashUp, "Close_Btn");
		Assert.Equal("0 / 100", profile.accuracyText.text);
		Assert.Equal(100, PlayerDataManager.Instance.Money);
		ShopUi.Click(profile.BackButton);
		// Leaving the screen saves the profile with luck at 100.0.
		Assert.Contains("\"Luck\":100.0", Saved("playerProfileData.txt"));
	}

	[Fact]
	public void TheNamePopupTakesANonEmptyNameAndTheNameIsSaved()
	{
		StartToMenu();
		ProfileScreen profile = Open();
		ShopUi.Click(profile.editedButton);
		GameObject popup = ShopUi.Res.PressNamePopUp;
		Assert.True(popup.activeSelf);
		var field = popup.GetComponentInChildren<InputField>();
		var nick = popup.GetComponent<PressNickName>();
		// OK stays disabled while the field is empty.
		Assert.False(nick.oK.interactable);
		field.text = "Dan";
		Assert.True(nick.oK.interactable);
		field.text = "";
		Assert.False(nick.oK.interactable);
		field.text = "Zed";
		ShopUi.Click(nick.oK);
		Assert.False(popup.activeSelf);
		// The name is shown in upper case but saved as typed.
		Assert.Equal("ZED", profile.PlayerNameText.text);
		ShopUi.Click(profile.BackButton);
		Assert.Contains("\"playerName\":\"Zed\"", Saved("playerProfileData.txt"));
		Assert.Empty(Engine.Exceptions);
	}
}
