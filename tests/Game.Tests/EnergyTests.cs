/*
 * Energy in the menu: MenuPlayer writes the two save files for a player and reads the bar, its
 * width and the refill timer. It also taps buttons in either the top menu or the energy popup.
 * EnergyTests checks that energy comes back 10 for each full quarter hour up to a cap of 60, and
 * that the bar reads round(energy × 1.67)%. It checks that a game takes 10 energy once, and that a
 * refill can be bought with gold or money. The device clock is moved by shifting LastEnergyBonus,
 * and the game then applies it after a batch of frames.
 */
using System;
using System.IO;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

/// A player in the menu: saved with energy and gold, its energy bar and timer, and a tap on a menu button.
public abstract class MenuPlayer : World
{
	/// Saves a player with the energy and gold, whose energy last came back the given minutes ago (no daily bonus due).
	protected void SavePlayer(int energy, int gold, double minutesSinceEnergy)
	{
		// Money is always written as 100; only the energy and the gold vary.
		File.WriteAllText(Path.Combine(DataPath, "playerGameData.txt"), "{\"Money\":100,\"Energy\":" + energy + "}");
		File.WriteAllText(Path.Combine(DataPath, "playerProfileData.txt"), "{\"Gold\":" + gold + ",\"FirstStartGame\":true,\"LastDailyBonus\":\""
			+ DateTime.Now.AddHours(-1).ToString("o") + "\",\"LastEnergyBonus\":\"" + DateTime.Now.AddMinutes(-minutesSinceEnergy).ToString("o") + "\"}");
	}

	/// <summary>
	/// Reads the percent label inside the bar.
	/// </summary>
	protected static string Bar() { return UIResources.Instance.EnergyBar.transform.Find("Score").GetComponent<Text>().text; }
	/// <summary>
	/// The coloured fill's width; at 40 energy it is 40.
	/// </summary>
	protected static float BarWidth() { return ((RectTransform)UIResources.Instance.EnergyBar.transform.Find("Energy_color")).sizeDelta.x; }
	protected static string Timer() { return UIResources.Instance.EnergyTimer.text; }
	protected static int Energy { get { return PlayerDataManager.Instance.Energy; } }

	protected static void Click(string path)
	{
		// Searches the top menu first, then the energy popup; if neither has the path, t is null
		// and the next line throws a NullReferenceException.
		Transform t = UIResources.Instance.TopMenuScreenPrefab.transform.Find(path) ?? UIResources.Instance.EnergyPopUp.transform.Find(path);
		Assert.True(t.gameObject.activeInHierarchy, path);
		t.GetComponent<Button>().onClick.Invoke();
		// Two frames let the click's effects reach the UI before the test checks it.
		Engine.RunFrames(2);
	}

}

public class EnergyTests : MenuPlayer
{
	[Fact]
	public void EnergyComesBackTenEachQuarterHourWithItsTimerAndAGameTakesTenOnce()
	{
		// Worked example: 16 minutes give one step (30 → 40), with one minute already into the
		// next, so under 14:00 remains and the bar reads round(40 × 1.67) = 67%.
		SavePlayer(30, 0, 16);
		StartToMenu();
		Assert.Equal(40, Energy);
		Assert.Equal("67%", Bar());
		Assert.Equal(40, BarWidth());
		Assert.Matches("^13:[0-5][0-9]$", Timer()); // the minute over the quarter hour is kept
		// Moving the last refill three minutes earlier cuts the timer from 13 to 10 minutes,
		// without reaching a step.
		PlayerDataManager.Instance.LastEnergyBonus -= TimeSpan.FromMinutes(3); // three minutes on the device clock
		Engine.RunFrames(70);
		Assert.Matches("^10:[0-5][0-9]$", Timer());
		Assert.Equal(40, Energy);

		// Just over 15 minutes adds one step: 50 energy, round(83.5) = 84%, and the timer starts a
		// new quarter.
		PlayerDataManager.Instance.LastEnergyBonus = DateTime.Now.AddMinutes(-15).AddSeconds(-1);
		Engine.RunFrames(70);
		Assert.Equal(50, Energy);
		Assert.Equal("84%", Bar());
		Assert.Matches("^1[45]:[0-9]{2}$", Timer());

		// The second call in the same game takes nothing, so 50 ends at 40.
		PlayerStatsBehaviour.Instance.CheckToRemoveEnergy();
		PlayerStatsBehaviour.Instance.CheckToRemoveEnergy();
		Assert.Equal(40, Energy);
		Assert.Empty(Engine.Exceptions);
	}

	[Fact]
	public void ANewPlayersTimerCountsFromTheFirstStart()
	{
		DateTime start = DateTime.Now;
		StartToMenu(); // no saved profile: the daily bonus shows, its countdown ends in the menu
		PlayerStatsBehaviour.Instance.CheckToRemoveEnergy(); // a game's first shot
		Engine.RunFrames(70);
		// The first shot took 10 (60 → 50), and the timer is now counting toward its refill.
		Assert.Equal(50, Energy);
		Assert.Matches("^14:[0-5][0-9]$", Timer());
		Assert.InRange(PlayerDataManager.Instance.LastEnergyBonus, start, DateTime.Now);
	}

	[Theory]
	[InlineData(true, 50, 46, 60, "FULL")]
	[InlineData(false, 30, 46, 30, "")]
	public void EnergyStopsAtTheCapAndWaitsForTheServersTime(bool online, int energy, double minutes, int expected, string timer)
	{
		SavePlayer(energy, 0, minutes);
		Online(online);
		if (online) StartToMenu(); else Offline.StartToMenu();
		Engine.RunFrames(60);
		Assert.Equal(expected, Energy);
		Assert.Equal(timer, Timer());
		// At 60 this is round(100.2) = 100%; at 30 it is round(50.1) = 50%.
		Assert.Equal(Mathf.Round(expected * 1.67f) + "%", Bar());
	}

	[Theory]
	[InlineData(15, 60, 5)]
	[InlineData(9, 20, 9)]
	public void EnergyIsBoughtWithGoldWhenThereIsEnough(int gold, int energy, int goldLeft)
	{
		SavePlayer(20, gold, 1);
		StartToMenu();
		Click("Energy_Btn");
		Assert.True(UIResources.Instance.EnergyNotFull.activeSelf);
		Assert.False(UIResources.Instance.EnergyFull.activeSelf);
		Click("EnergyNotFull/Gold_Btn");
		Assert.Equal(energy, Energy);
		Assert.Equal(goldLeft, PlayerDataManager.Instance.Gold);
		Assert.Equal(goldLeft.ToString(), UIResources.Instance.GoldText.text);
		Assert.Equal(energy == 60, UIResources.Instance.EnergyFull.activeSelf);
		Assert.Equal(energy == 60, UIResources.Instance.EnergyPopUp.activeSelf);
		Assert.Equal(energy != 60, UIResources.Instance.GoldUp.activeSelf);
		Assert.Empty(Engine.Exceptions);
	}

	[Fact]
	public void EnergyBoughtWithMoneyComesOnlyWhenPaid()
	{
		SavePlayer(20, 0, 1);
		StartToMenu();
		Click("Energy_Btn");
		// Without payment the product is requested but no energy is added and no purchase is
		// recorded.
		Click("EnergyNotFull/BuyEnergyButton");
		Assert.Equal(20, Energy);
		Assert.Equal("com.talrozo.savedan.fullenergy", InAppPurchasesManager.Instance.Requested[0]);
		Assert.DoesNotContain(Recorded(), l => l.StartsWith("RegisterPurchase"));

		// PayForTests completes the payment, so the second tap fills the energy to 60 and records
		// the 0.99 purchase.
		InAppPurchasesManager.Instance.PayForTests = true;
		Click("EnergyNotFull/BuyEnergyButton");
		Assert.Equal(60, Energy);
		Assert.Equal("100%", Bar());
		Assert.True(UIResources.Instance.EnergyFull.activeSelf);
		Assert.Contains(Recorded(), l => l.Contains(" ItemLocation=ENERGY+ BAR Item=BUY FULL ENERGY isVirtualItem=true Value=0.99 Unit=dollar"));
		Assert.Empty(Engine.Exceptions);
	}
}
