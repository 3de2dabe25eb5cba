/*
 * Starts the game from its data files and checks what reaches the menu and what gets saved. The
 * tests write files under DataPath or change PlayerDataManager values, then call StartToMenu or
 * Quit. Quit writes the four player files and deregisters the device, and a second StartToMenu in
 * the same test reads back what the first run left. Other tests cover an empty file leaving the
 * defaults, the two lock flags seeded for each weapon on first start, and average game time that
 * leaves out a pause.
 */
using System;
using System.IO;
using System.Threading;
using System.Linq;
using UnityEngine;
using Xunit;

public class StartTests : LevelWorld
{
	[Fact]
	public void StartReachesTheMainMenuWithTheSavedProfileAndRegistersTheDevice()
	{
		File.WriteAllText(Path.Combine(DataPath, "playerGameData.txt"), "{\"Money\":1234,\"Energy\":40}");
		File.WriteAllText(Path.Combine(DataPath, "playerProfileData.txt"), "{\"playerName\":\"DAN\",\"Gold\":56,\"LastDailyBonus\":\"" + System.DateTime.Now.ToString("o") + "\"}");
		// A Null Device with 512 MB must end at quality level 0. The cash read from the file must
		// also appear in the screen text dump as TopMenu/CashText.
		SystemInfo.graphicsDeviceName = "Null Device";
		SystemInfo.graphicsMemorySize = 512;
		StartToMenu();
		Assert.Equal("1234", UIResources.Instance.CashText.text);
		Assert.Equal("56", UIResources.Instance.GoldText.text);
		Assert.False(UIResources.Instance.SplashScreen.activeSelf);
		Assert.Equal(0, QualitySettings.GetQualityLevel());
		Assert.Contains(Program.ScreenTexts(), l => l == "TopMenu/CashText: 1234");
		Assert.Single(Recorded(), l => l.StartsWith("RegisterDevice DeviceUID=" + SystemInfo.deviceUniqueIdentifier));
		Assert.Empty(Engine.Exceptions);
	}

	[Fact]
	public void QuitSavesTheFourFilesAndTheNextStartReadsThemBack()
	{
		StartToMenu();
		PlayerDataManager.Instance.Money = 700;
		PlayerDataManager.Instance.Gold = 9;
		PlayerDataManager.Instance.PlayerName = "ZED";
		PlayerDataManager.Instance.Primary = "Dragunov-SVU";
		Quit();
		// Each of the four files must be non-empty after Quit, and the last recorded server call
		// must be the deregistration.
		foreach (string f in new[] { "playerProfileData.txt", "playerWeaponData.txt", "playerGameData.txt", "playerAchieveData.txt" })
			Assert.NotEqual("", Saved(f));
		Assert.Contains("DeRegisterDevice", Recorded().Last());

		StartToMenu();
		Assert.Equal("700", UIResources.Instance.CashText.text);
		Assert.Equal(9, PlayerDataManager.Instance.Gold);
		Assert.Equal("ZED", PlayerDataManager.Instance.PlayerName);
		Assert.Equal("Dragunov-SVU", PlayerDataManager.Instance.Primary);
	}

	[Fact]
	public void MissingOrEmptyFilesLeaveTheDefaults()
	{
		// An empty game-data file must give Money 0, Energy 60 and W0_M9A1 as the primary weapon.
		File.WriteAllText(Path.Combine(DataPath, "playerGameData.txt"), "");
		StartToMenu();
		Assert.Equal(0, PlayerDataManager.Instance.Money);
		Assert.Equal(60, PlayerDataManager.Instance.Energy);
		Assert.Equal("W0_M9A1", PlayerDataManager.Instance.Primary);
	}

	[Fact]
	public void TheFirstStartSeedsEachWeaponsTwoLocksFromItsOwnSettings()
	{
		// Scenes.Start is called directly so that weapon 3's StatusByLocked can be cleared before
		// the menu shows. Each weapon's stats then end in two lock values from index 11: weapon 3
		// gives 1,0, weapon 4 gives 1,1 and weapon 0 gives 0,0.
		Scenes.Start();
		WeaponConfig.Instance._Weapons[3].StatusByLocked = false; // no level lock, still to be bought
		Assert.True(Engine.RunUntil(Program.MenuShown, 3000), "the main menu did not show");
		Assert.Equal(new[] { 1, 0 }, PlayerDataManager.Instance.WeaponsShopStats[3].Skip(11));
		Assert.Equal(new[] { 1, 1 }, PlayerDataManager.Instance.WeaponsShopStats[4].Skip(11));
		Assert.Equal(new[] { 0, 0 }, PlayerDataManager.Instance.WeaponsShopStats[0].Skip(11));
	}

	[Fact]
	public void LeavingAPausedGameForTheMenuCountsThePlayTimeWithoutThePause()
	{
		StartToMenu();
		DateTime played = DateTime.Now;
		OpenLevel(1);
		Engine.RunFrames(5, 0.05f);
		Hud.pauseButton.onClick.Invoke();
		// unpaused is the wall time up to the pause. The second slept while paused must not count,
		// so the average game time has to fall between one tick and that span.
		TimeSpan unpaused = DateTime.Now - played;
		Thread.Sleep(1000);
		Hud.pausePopUp.GetComponent<PausePopup>().MainMenuButton.onClick.Invoke();
		Assert.True(Engine.RunUntil(Program.MenuShown, 3000));
		Assert.InRange(PlayerDataManager.Instance.AvarageGameTime, TimeSpan.FromTicks(1), unpaused);
	}
}
