/*
 * Covers what the game does at start about the daily bonus: the crate pick and its countdown, the
 * case with no bonus, a reset when the device clock runs ahead of the server, and the trial-end
 * lock. Each test first writes both save files with SaveProfile, setting the last bonus a given
 * number of hours back. It then starts the scenes and runs frames until the UI state machine
 * reaches the expected state, capping the wait in frames. A bonus is due after more than a day
 * online; 23 hours online, or being offline, leaves the saved time and the gold as they were.
 */
using System;
using System.IO;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class DailyBonusTests : World
{
	/// <summary>
	/// Looked up on the PlayerStats object at every read, so it always refers to the current
	/// scene's component.
	/// </summary>
	DaylyOffer Offer { get { return GameObject.Find("PlayerStats").GetComponent<DaylyOffer>(); } }

	/// Saves a player with 1234 cash, the gold and the time of the last daily bonus; returns that time.
	DateTime SaveProfile(int gold, double hoursSinceBonus)
	{
		// The time is written in the round-trip "o" format and returned, so a later equality check
		// against LastDailyBonus is exact.
		DateTime last = DateTime.Now.AddHours(-hoursSinceBonus);
		File.WriteAllText(Path.Combine(DataPath, "playerGameData.txt"), "{\"Money\":1234,\"Energy\":40}");
		File.WriteAllText(Path.Combine(DataPath, "playerProfileData.txt"), "{\"playerName\":\"DAN\",\"Gold\":" + gold
			+ ",\"FirstStartGame\":true,\"LastDailyBonus\":\"" + last.ToString("o") + "\"}");
		return last;
	}

	static bool Showing(UIStateManager.UIState state)
	{
		// The state only counts once the UI instance exists and its canvas is active, so a state
		// set before the canvas appears does not pass.
		return UIStateManager.Instance != null && UIStateManager.Instance.CurrentState == state && UIResources.Instance.canvas.gameObject.activeSelf;
	}

	[Fact]
	public void ADayLaterACrateGivesItsGoldAndTheSpecialWeaponsTheirAmmo()
	{
		SaveProfile(56, 1);
		StartToMenu();
		PlayerDataManager.Instance.WeaponsShopStats[10][12] = 0; // the rail gun is bought, its ammo used up
		PlayerDataManager.Instance.WeaponsShopStats[10][1] = 0;
		// Setting the bonus 25 hours back makes it due, and the Quit that follows lets the next
		// Scenes.Start read that time.
		PlayerDataManager.Instance.LastDailyBonus = DateTime.Now.AddHours(-25);
		Quit();

		Scenes.Start();
		Assert.True(Engine.RunUntil(() => Showing(UIStateManager.UIState.DailyBonus), 3000));
		DaylyOffer offer = Offer;
		int left = int.Parse(offer.Countdown.text);
		Engine.RunFrames(30);
		// Thirty frames take the countdown down by exactly one.
		Assert.Equal(left - 1, int.Parse(offer.Countdown.text));
		Assert.True(offer.Boxes.activeInHierarchy);

		Transform crate = offer.Boxes.transform.Find("3");
		// Presses the mouse over the crate named "3", whose won amount shows in EndCountGold[2],
		// the third slot counting from zero.
		Input.mousePosition = Camera.main.WorldToScreenPoint(crate.position);
		Input.PressKey(KeyCode.Mouse0);
		Engine.RunFrame(0.05f);
		int won = int.Parse(offer.bonusPanelText.text);
		Assert.InRange(won, 1, 49);
		Assert.Equal(offer.EndCountGold[2].transform.GetChild(0).GetComponent<Text>().text, won.ToString());
		// The gold rises by the crate's amount plus a second prize, each between 1 and 49; for
		// example, won 10 and prize 7 give 73.
		int prize = PlayerDataManager.Instance.Gold - 56 - won; // the gold prize's extra gold
		Assert.InRange(prize, 1, 49);
		Assert.Equal((56 + won + prize).ToString(), UIResources.Instance.GoldText.text);
		Assert.Contains("\"Gold\":" + (56 + won + prize), Saved("playerProfileData.txt"));
		// The emptied ammo at index 10 is refilled to 25, while index 11's stays 0.
		Assert.Equal(25, PlayerDataManager.Instance.WeaponsShopStats[10][1]);
		Assert.Equal(0, PlayerDataManager.Instance.WeaponsShopStats[11][1]);
		Assert.False(crate.gameObject.activeSelf);
		Assert.True(offer.bonusPanel.activeSelf);

		// Closing the bonus panel goes straight to the menu and hides the crates.
		offer.bonusPanel.transform.Find("Close_Btn").GetComponent<Button>().onClick.Invoke();
		Assert.True(Program.MenuShown());
		Assert.False(offer.Boxes.activeSelf);
		Assert.Empty(Engine.Exceptions);
	}

	[Fact]
	public void WithNoPickTheCountdownEndsInTheMenuWithNoGold()
	{
		SaveProfile(56, 25);
		Scenes.Start();
		Assert.True(Engine.RunUntil(() => Showing(UIStateManager.UIState.DailyBonus), 3000));
		// With no pick, the countdown runs out within 400 frames, stopping at "1", and the
		// component disables itself.
		Assert.True(Engine.RunUntil(Program.MenuShown, 400));
		Assert.Equal("1", Offer.Countdown.text);
		Assert.False(Offer.Boxes.activeSelf);
		Assert.False(Offer.enabled);
		Assert.Equal(56, PlayerDataManager.Instance.Gold);
	}

	[Theory]
	[InlineData(true, 23)]
	[InlineData(false, 25)]
	public void WithinTheSpanOrOfflineTheMenuOpensWithNoBonus(bool online, double hoursSinceBonus)
	{
		// Row one is online but within the day; row two is a full day on but offline. Both leave
		// the saved time and the gold unchanged.
		DateTime last = SaveProfile(56, hoursSinceBonus);
		Online(online);
		if (online) StartToMenu(); else Offline.StartToMenu();
		Assert.False(Offer.Boxes.activeSelf);
		Assert.Equal(last, PlayerDataManager.Instance.LastDailyBonus);
		Assert.Equal(56, PlayerDataManager.Instance.Gold);
	}

	[Fact]
	public void AClockAheadOfTheServerResetsThePlayerAndTheResetHoldsAfterRestart()
	{
		SaveProfile(56, 25);
		// The server clock is set 25 hours behind, so the device's saved bonus time lies ahead of
		// the server's.
		ActivityServer.ClockOffset = TimeSpan.FromHours(-25);
		Scenes.Start();
		// The Cheat state zeroes the cash, leaves five popups queued and deletes the profile file.
		Assert.True(Engine.RunUntil(() => Showing(UIStateManager.UIState.Cheat), 3000));
		Assert.True(UIResources.Instance.Cheat.activeSelf);
		Assert.Equal("0", UIResources.Instance.CashText.text);
		Assert.Equal(5, PlayerDataManager.Instance.PopUpList.Count);
		Assert.False(File.Exists(Path.Combine(DataPath, "playerProfileData.txt")));
		DaylyOffer offer = Offer;
		Assert.True(Engine.RunUntil(() => offer.CheatPanel.activeSelf, 200));
		offer.CheatPanel.transform.Find("Main_menu_Bth").GetComponent<Button>().onClick.Invoke();
		Assert.True(Program.MenuShown());
		Assert.Empty(Engine.Exceptions);

		// With the clocks agreeing again, a restart loads the reset defaults: no money or gold,
		// the default name, full energy and the first primary weapon.
		ActivityServer.ClockOffset = TimeSpan.Zero;
		Quit();
		StartToMenu();
		Assert.Equal(0, PlayerDataManager.Instance.Money);
		Assert.Equal(0, PlayerDataManager.Instance.Gold);
		Assert.Equal("NICKNAME112", PlayerDataManager.Instance.PlayerName);
		Assert.Equal(60, PlayerDataManager.Instance.Energy);
		Assert.Equal(MenuScene.Weapons[0, 1], PlayerDataManager.Instance.Primary);
	}

	[Fact]
	public void TheTrialEndLockShowsItsScreenAndItsButtonQuits()
	{
		SaveProfile(56, 1);
		StartToMenu();
		DaylyOffer offer = Offer;
		// Called with both flags true, it enters the Cheat state showing the trial-end text and an
		// EXIT button that quits the application.
		offer.StartTimeBonus(true, true);
		Assert.True(Showing(UIStateManager.UIState.Cheat));
		Assert.True(Engine.RunUntil(() => offer.CheatPanel.activeSelf, 200));
		Assert.Equal("TEST VERSION HAS ENDED", offer.CheatPanel.transform.Find("Text").GetComponent<Text>().text);
		Button exit = offer.CheatPanel.transform.Find("Main_menu_Bth").GetComponent<Button>();
		Assert.Equal("EXIT", exit.GetComponentInChildren<Text>().text);
		exit.onClick.Invoke();
		Assert.True(Application.quitRequested);
	}
}
