/*
 * Checks the statistics sent to the server. Online, four calls go out in order: device
 * registration, a purchase, a round and deregistration. Offline, the purchase and round data are
 * held in local files at quit and sent on the next online start with their original times.
 * Offline.StartToMenu starts without a connection and taps Resume on the splash's INTERNET panel.
 * Round builds a round's statistics from the current profile and weapons, and SentTime reads a
 * time back out of a recorded call.
 */
using System;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Threading;
using System.Xml;
using Newtonsoft.Json;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

/// Starts with no connection: the splash offers to go on offline and the player taps Resume.
static class Offline
{
	public static void StartToMenu()
	{
		Scenes.Start();
		Transform splash = UIResources.Instance.SplashScreen.transform;
		Assert.True(Engine.RunUntil(() => splash.gameObject.activeSelf && !splash.Find("Loading").gameObject.activeSelf, 3000));
		splash.Find("INTERNET/Back/Resume_Btn").GetComponent<Button>().onClick.Invoke();
		Assert.True(Engine.RunUntil(Program.MenuShown, 3000), "the main menu did not show");
	}
}

public class StatisticsTests : World
{
	/// A round's statistics, built the way GameOverScreen builds them at game over.
	static GameplayData Round()
	{
		// Energy and cash total are taken from the profile, so after the 5000 cash purchase on a
		// fresh profile they are 60 and 5000, as the first test expects.
		var pdm = PlayerDataManager.Instance;
		var data = new GameplayData { gameStartEnergy = pdm.Energy, gameLength = 95, cashEarned = 300, cashTotal = pdm.Money, killEasy = 7, killDan = true, beacons = 2 };
		data.primWeapon = WeaponConfig.Instance._Weapons[pdm.NumPrimaryWeapon].name;
		data.secWeapon = WeaponConfig.Instance._Weapons[pdm.NumSecondaryWeapon].name;
		return data;
	}

	/// The time a recorded server call was sent with, from its "name=value" parameter.
	static DateTime SentTime(string line, string name)
	{
		// Recorded calls are space-separated name=value pairs. For the name DeviceTime, the text
		// after "DeviceTime=" is parsed as an XML date in local time, and First throws if no pair
		// has that name.
		string value = line.Split(' ').First(p => p.StartsWith(name + "=")).Substring(name.Length + 1);
		return XmlConvert.ToDateTime(value, XmlDateTimeSerializationMode.Local);
	}

	static void BuyCashWithMoney()
	{
		InAppPurchasesManager.Instance.PayForTests = true;
		// Buys with BuyCashLVL1Button, the 5000 cash pack at 0.99, and then runs five frames for
		// the purchase to go through.
		UIResources.Instance.BuyCashLVL1Button.GetComponent<Button>().onClick.Invoke();
		Engine.RunFrames(5);
	}

	[Fact]
	public void DevicePurchaseAndRoundGoToTheServerAndQuitDeregisters()
	{
		CultureInfo culture = Thread.CurrentThread.CurrentCulture;
		// Starting under the German culture must make the registration send country=DE. The
		// culture is restored even if the start throws.
		Thread.CurrentThread.CurrentCulture = new CultureInfo("de-DE");
		try { StartToMenu(); } finally { Thread.CurrentThread.CurrentCulture = culture; }
		BuyCashWithMoney();
		Monitor.Instance.RegisterGamePlay(Round());
		Engine.RunFrames(5);
		Quit();

		string[] log = Recorded();
		Assert.StartsWith("RegisterDevice DeviceUID=" + SystemInfo.deviceUniqueIdentifier, log[0]);
		// The device part of the first line is compared only up to GPUType; the GPUType value
		// itself is not checked.
		Assert.EndsWith(" DeviceModel=" + SystemInfo.deviceModel + " DeviceType=Desktop GPUName=" + SystemInfo.graphicsDeviceName, log[0].Substring(0, log[0].IndexOf(" GPUType")));
		Assert.EndsWith(" country=DE", log[0]);
		Assert.Contains(" ItemLocation=shop Item=ingame_cash_5000 isVirtualItem=true Value=0.99 Unit=dollar", log[1]);
		Assert.Contains(" GameStartEnergy=60 GameLength=95 CashEarned=300 CashTotal=5000 PrimWeapon=" + MenuScene.Weapons[0, 0], log[2]);
		Assert.Contains(" KillEasy=7 KillMid=0 KillHard=0 KillDan=true Beacons=2", log[2]);
		Assert.StartsWith("DeRegisterDevice DeviceUID=" + SystemInfo.deviceUniqueIdentifier, log[3]);
		// Exactly four calls are expected: register, purchase, round and deregister.
		Assert.Equal(4, log.Length);
		Assert.Empty(Engine.Exceptions);
	}

	[Fact]
	public void OfflineDataIsKeptInFilesAtQuitAndSentOnTheNextOnlineStart()
	{
		Online(false);
		Offline.StartToMenu();
		BuyCashWithMoney();
		Monitor.Instance.RegisterGamePlay(Round());
		Engine.RunFrames(5);
		Assert.Equal("5000", UIResources.Instance.CashText.text);
		Quit();
		// Offline nothing is sent. Instead, the purchase and the round go as JSON into the two
		// local statistics files, each with its own dateTime.
		Assert.Empty(Recorded());
		Assert.Contains("\"itemName\":\"ingame_cash_5000\"", Saved("purchaseStatistcsLocal.txt"));
		Assert.Contains("\"gameLength\":95", Saved("gameplayStatistcsLocal.txt"));
		Assert.Contains("\"deviceIdentifier\":\"" + SystemInfo.deviceUniqueIdentifier + "\"", Saved("gameplayStatistcsLocal.txt"));
		DateTime bought = JsonConvert.DeserializeObject<PurchaseData>(Saved("purchaseStatistcsLocal.txt")).dateTime;
		DateTime played = JsonConvert.DeserializeObject<GameplayData>(Saved("gameplayStatistcsLocal.txt")).dateTime;

		Online(true);
		StartToMenu();
		Engine.RunFrames(10);
		string[] log = Recorded();
		Assert.StartsWith("RegisterDevice ", log[0]);
		string purchase = Assert.Single(log, l => l.StartsWith("RegisterPurchase ") && l.Contains(" Item=ingame_cash_5000 "));
		string round = Assert.Single(log, l => l.StartsWith("RegisterGamePlay ") && l.Contains(" GameLength=95 "));
		// The resent calls must carry the times stored offline, and both local files must be
		// deleted once they are sent.
		Assert.Equal(bought, SentTime(purchase, "DeviceTime"));
		Assert.Equal(played, SentTime(round, "GameStartTime"));
		Assert.False(File.Exists(Path.Combine(DataPath, "purchaseStatistcsLocal.txt")));
		Assert.False(File.Exists(Path.Combine(DataPath, "gameplayStatistcsLocal.txt")));
		Assert.Empty(Engine.Exceptions);
	}
}
