/*
 * Drives the weapon shop through clicks on the menu prefabs and checks what the screen shows, what
 * the player data holds, what is saved to disk and what the statistics server recorded. ShopUi is
 * the shared helper: each click asserts that the button is visible, invokes its onClick and runs
 * thirty frames, so every assertion sees the screen after it has settled. Each test seeds save
 * files, calls StartToMenu and then Open, which walks the main menu to the weapons tab. Cash,
 * gold, prices and upgrade levels are traced through the purchases, and most tests end by
 * asserting that no exception was raised during the frames.
 */
using System.IO;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

/// What the menu's shops, profile and achievements tests share: clicks as a player makes them and saved files.
public static class ShopUi
{
	/// Clicks a button the player can see, then lets the screen run a second.
	public static void Click(Component c)
	{
		// A hidden button fails here with its name, so a click never reaches a button the player
		// could not press.
		Assert.True(c.gameObject.activeInHierarchy, c.name + " is not shown");
		c.GetComponent<Button>().onClick.Invoke();
		Engine.RunFrames(30);
	}

	/// <summary>
	/// Routes through the transform, which is a Component, into the same visibility check.
	/// </summary>
	public static void Click(GameObject go) { Click(go.transform); }

	/// <summary>
	/// The child is looked up by name directly under the parent, such as "Buy_Btn" or "Close_Btn".
	/// </summary>
	public static void Click(GameObject parent, string child) { Click(parent.transform.Find(child)); }

	/// Clicks a main-menu button (Play_Btn, Shop_Btn, Profile_Btn, Achievements_Btn, Options_Btn).
	public static void Menu(string button) { Click(Res.MainMenuScreenPrefab, button); }

	/// A save file left by an earlier session.
	public static void Save(string dataPath, string file, string json) { File.WriteAllText(Path.Combine(dataPath, file), json); }

	/// <summary>
	/// Prefabs and popups (CashUp, GoldUp, SecondaryPanel, ShopBulletsUp, CashText, GoldText) all
	/// come from this one instance.
	/// </summary>
	public static UIResources Res { get { return UIResources.Instance; } }
}

/// <summary>
/// Each fact starts from the fresh world that World builds, so save files written before
/// StartToMenu are what the game loads.
/// </summary>
public class WeaponShopTests : World
{
	/// <summary>
	/// Goes main menu, then shop hub, then weapons tab; the returned component belongs to the
	/// prefab instance the clicks opened.
	/// </summary>
	static WeaponShopScreen Open()
	{
		ShopUi.Menu("Shop_Btn");
		ShopUi.Click(ShopUi.Res.ShopScreenPrefab, "Weapons_Btn");
		return ShopUi.Res.WeaponShopScreenPrefab.GetComponent<WeaponShopScreen>();
	}

	/// <summary>
	/// Presses the mouse at the screen centre, holds it for one frame, then releases it dx pixels
	/// to the side, so a single drag gesture lasts two frames.
	/// </summary>
	static void Drag(float dx)
	{
		Input.mousePosition = new Vector3(640, 360);
		Input.PressKey(KeyCode.Mouse0);
		Engine.RunFrame(1f / 30);
		Input.mousePosition = new Vector3(640 + dx, 360);
		Input.ReleaseKey(KeyCode.Mouse0);
		Engine.RunFrames(30);
	}

	[Fact]
	public void ShopShowsThePrimaryAndTheButtonsAndDragsBrowseTheNormalWeapons()
	{
		StartToMenu();
		WeaponShopScreen shop = Open();
		Assert.Equal("BLADE 92", shop.NameWeapon.text);
		Assert.True(shop.primaryIsYour.activeSelf);
		Assert.Equal("12 / 62", shop.rateOfFireText.text);
		Assert.Equal("200", shop.rateOfFireBoostBtn.transform.Find("Price").GetComponent<Text>().text);
		Assert.Equal("30 / 50", shop.magazxineSizeText.text);
		Assert.Equal("1 X", shop.Multiplier.text);
		Assert.True(shop.btnSecondaryLocked.gameObject.activeSelf);

		// Next moves from the first normal weapon to the second one, whose multiplier text reads
		// 1.5 X.
		ShopUi.Click(shop.NextWeaponButton);
		Assert.Equal("5BK-MS", shop.NameWeapon.text);
		Assert.Equal("1.5 X", shop.Multiplier.text);
		ShopUi.Click(shop.PrevWeaponButton);
		Assert.Equal("BLADE 92", shop.NameWeapon.text);
		// Prev from the first weapon wraps round to the last one, GXR-160.
		ShopUi.Click(shop.PrevWeaponButton);
		Assert.Equal("GXR-160", shop.NameWeapon.text);
		// A 200 pixel drag to the left acts like Next, so it wraps forward from GXR-160 to BLADE
		// 92.
		Drag(-200);
		Assert.Equal("BLADE 92", shop.NameWeapon.text);
		Drag(200);
		Assert.Equal("GXR-160", shop.NameWeapon.text);
		// A 20 pixel drag is too short to change the weapon.
		Drag(20);
		Assert.Equal("GXR-160", shop.NameWeapon.text);
		Assert.Empty(Engine.Exceptions);
	}

	[Fact]
	public void AWeaponIsBoughtWithCashOrShowsTheBucksPopupAndIsEquipped()
	{
		StartToMenu();
		WeaponShopScreen shop = Open();
		ShopUi.Click(shop.NextWeaponButton);
		Assert.True(shop.UnlockPanel.activeSelf);
		Assert.Equal("1000", shop.PriceBuyWeapon.text);
		// With too little cash the buy opens the CashUp popup, leaves the unlock panel open and
		// sends nothing to the server.
		ShopUi.Click(shop.UnlockPanel, "Buy_Btn");
		Assert.True(ShopUi.Res.CashUp.activeSelf);
		Assert.True(shop.UnlockPanel.activeSelf);
		Assert.DoesNotContain(Recorded(), l => l.StartsWith("RegisterPurchase"));

		ShopUi.Click(ShopUi.Res.CashUp, "Close_Btn");
		Assert.False(ShopUi.Res.CashUp.activeSelf);
		PlayerStatsBehaviour.Instance.AddCash(1200);
		ShopUi.Click(shop.UnlockPanel, "Buy_Btn");
		// The 1200 added less the 1000 price leaves the 200 shown, so the fresh profile had no
		// cash before.
		Assert.Equal("200", ShopUi.Res.CashText.text);
		Assert.False(shop.UnlockPanel.activeSelf);
		Assert.True(shop.primaryIsYour.activeSelf);
		// The shop stores the model id W9_CBJ-MS for the weapon it displays as 5BK-MS, and buying
		// it equips it as the primary.
		Assert.Equal("W9_CBJ-MS", PlayerDataManager.Instance.Primary);
		Assert.Equal(1, PlayerDataManager.Instance.NASTY);
		Assert.Contains(Recorded(), l => l.StartsWith("RegisterPurchase") && l.Contains("ItemLocation=weapons Item=5BK-MS isVirtualItem=true Value=1000 Unit=ingame_cash"));

		ShopUi.Click(shop.PrevWeaponButton);
		// Back on BLADE 92, the unlocked button equips it again, replacing the weapon that was
		// just bought.
		ShopUi.Click(shop.primaryUNLOCKED);
		Assert.Equal("W0_M9A1", PlayerDataManager.Instance.Primary);
		ShopUi.Click(shop.BackButton);
		Assert.Equal(UIStateManager.UIState.MainMenu, UIStateManager.Instance.CurrentState);
		// Leaving the shop writes playerWeaponData.txt, including the bought weapon's entry under
		// key "1".
		Assert.Contains("\"Primary\":\"W0_M9A1\"", Saved("playerWeaponData.txt"));
		Assert.Contains("\"1\":[40,0,1,1,1,1,60,5,5,5,5,0,0]", Saved("playerWeaponData.txt"));
		Assert.Empty(Engine.Exceptions);
	}

	[Fact]
	public void StatsAreUpgradedForTheListedPricesUpToTheirMaximum()
	{
		// The 1650 in Money pays for four rate-of-fire steps, 12 to 62, and leaves 250; the
		// magazine step from 30 to 40 then costs 150 and leaves 100.
		ShopUi.Save(DataPath, "playerGameData.txt", "{\"Money\":1650,\"Energy\":60}");
		StartToMenu();
		WeaponShopScreen shop = Open();
		for (int i = 0; i < 4; i++) ShopUi.Click(shop.rateOfFireBoostBtn);
		Assert.Equal("250", ShopUi.Res.CashText.text);
		Assert.Equal("62 / 62", shop.rateOfFireText.text);
		// At the maximum the boost button is hidden and the upgraded marker shows instead.
		Assert.False(shop.rateOfFireBoostBtn.gameObject.activeSelf);
		Assert.True(shop.rateOfFireUpgraded.gameObject.activeSelf);
		ShopUi.Click(shop.magazxineSizeBoostBtn);
		Assert.Equal("40 / 50", shop.magazxineSizeText.text);
		ShopUi.Click(shop.magazxineSizeBoostBtn);
		// With 100 left the next magazine step is refused: the CashUp popup opens and both the
		// value and the money stay unchanged.
		Assert.True(ShopUi.Res.CashUp.activeSelf);
		Assert.Equal("40 / 50", shop.magazxineSizeText.text);
		Assert.Equal(100, PlayerDataManager.Instance.Money);
		Assert.Empty(Engine.Exceptions);
	}

	[Fact]
	public void TheLastUpgradeMarksTheWeaponFullyUpgraded()
	{
		ShopUi.Save(DataPath, "playerGameData.txt", "{\"Money\":650,\"Energy\":60}");
		// The saved stats leave only the damage and magazine upgrades short of their maximum.
		ShopUi.Save(DataPath, "playerWeaponData.txt", "{\"WeaponsShopStats\":{\"0\":[40,0,5,5,5,4,50,5,5,5,5,0,0]},\"Primary\":\"W0_M9A1\"}");
		StartToMenu();
		WeaponShopScreen shop = Open();
		Assert.Equal("500", shop.damageBoostBtn.transform.Find("Price").GetComponent<Text>().text);
		ShopUi.Click(shop.damageBoostBtn);
		// 650 pays the 500 damage step and leaves 150; FullyDIRTYDIANA stays 0 until the magazine
		// step, the final one, spends that 150.
		Assert.Equal(0, PlayerDataManager.Instance.FullyDIRTYDIANA);
		ShopUi.Click(shop.magazxineSizeBoostBtn);
		Assert.Equal(1, PlayerDataManager.Instance.FullyDIRTYDIANA);
		Assert.Equal(0, PlayerDataManager.Instance.Money);
	}

	[Fact]
	public void WeaponsUnlockFreeFromTheirLevel()
	{
		// With this saved data the player loads at level 2, which is enough for 5BK-MS to equip
		// without buying but not enough for PHANTOM R5.
		ShopUi.Save(DataPath, "playerGameData.txt", "{\"Energy\":60,\"AvarageGameTime\":\"00:06:40\"}");
		StartToMenu();
		WeaponShopScreen shop = Open();
		Assert.Equal(2, PlayerDataManager.Instance.Level);
		ShopUi.Click(shop.NextWeaponButton);
		Assert.False(shop.UnlockPanel.activeSelf);
		ShopUi.Click(shop.primaryUNLOCKED);
		Assert.Equal("W9_CBJ-MS", PlayerDataManager.Instance.Primary);
		ShopUi.Click(shop.NextWeaponButton);
		Assert.Equal("PHANTOM R5", shop.NameWeapon.text);
		Assert.True(shop.UnlockPanel.activeSelf);
		Assert.False(shop.primaryUNLOCKED.activeSelf);
	}

	[Fact]
	public void TheSecondarySlotUnlocksForTwentyGold()
	{
		// The 19 gold in the saved profile is one short of the unlock price of 20.
		ShopUi.Save(DataPath, "playerProfileData.txt", "{\"Gold\":19}");
		StartToMenu();
		WeaponShopScreen shop = Open();
		ShopUi.Click(shop.btnSecondaryLocked);
		ShopUi.Click(ShopUi.Res.SecondaryPanel, "Gold_Btn");
		Assert.True(ShopUi.Res.GoldUp.activeSelf);
		// A weaponCount of 0 shows the slot is still locked after the refused payment.
		Assert.Equal(0, PlayerDataManager.Instance.weaponCount);
		ShopUi.Click(ShopUi.Res.GoldUp, "Close_Btn");
		Assert.False(ShopUi.Res.GoldUp.activeSelf);

		PlayerStatsBehaviour.Instance.AddGold(1);
		ShopUi.Click(ShopUi.Res.SecondaryPanel, "Gold_Btn");
		// Paying the 20 gold sets weaponCount to 2, spends the gold down to 0 and moves the shop
		// to the first special weapon, RAIL GUN.
		Assert.Equal(2, PlayerDataManager.Instance.weaponCount);
		Assert.Equal("0", ShopUi.Res.GoldText.text);
		Assert.Equal("RAIL GUN", shop.NameWeapon.text);
		Assert.True(shop.btnSecondaryUNLOCKED.gameObject.activeSelf);
		Assert.Contains(Recorded(), l => l.Contains("ItemLocation=WEAPONS Item=UNLOCK SPECIAL isVirtualItem=true Value=20 Unit=gold"));
		// The unlock takes the popup away; Escape then walks back through the shop hub to the main menu.
		Assert.False(ShopUi.Res.SecondaryPanel.activeInHierarchy);
		Assert.True(shop.gameObject.activeInHierarchy);
		// Each Escape is given two frames to be handled.
		Input.PressKey(KeyCode.Escape);
		Engine.RunFrames(2);
		Assert.True(ShopUi.Res.ShopScreenPrefab.activeSelf);
		Input.PressKey(KeyCode.Escape);
		Engine.RunFrames(2);
		Assert.True(ShopUi.Res.MainMenuScreenPrefab.activeSelf);
		Assert.Empty(Engine.Exceptions);
	}

	[Fact]
	public void TheSecondarySlotBoughtWithMoneyUnlocksOnlyWhenPaid()
	{
		StartToMenu();
		WeaponShopScreen shop = Open();
		ShopUi.Click(shop.btnSecondaryLocked);
		ShopUi.Click(ShopUi.Res.SecondaryPanel, "Dollar_Btn");
		Assert.Equal(0, PlayerDataManager.Instance.weaponCount);
		// Without PayForTests the dollar payment does not complete, so nothing is unlocked and no
		// purchase is recorded.
		Assert.DoesNotContain(Recorded(), l => l.StartsWith("RegisterPurchase"));
		// Closed, the popup's history entry is undone: the next Escape leaves the shop.
		ShopUi.Click(ShopUi.Res.SecondaryPanel, "Close_Btn");
		Assert.False(ShopUi.Res.SecondaryPanel.activeSelf);
		Input.PressKey(KeyCode.Escape);
		Engine.RunFrames(2);
		// A single Escape closes the weapon shop, so the closed popup left no entry for it to
		// close first.
		Assert.False(shop.gameObject.activeSelf);

		ShopUi.Click(ShopUi.Res.ShopScreenPrefab, "Weapons_Btn");
		ShopUi.Click(shop.btnSecondaryLocked);
		// PayForTests lets the in-app purchase succeed, so the same click now unlocks the slot and
		// records the 0.99 dollar purchase.
		InAppPurchasesManager.Instance.PayForTests = true;
		ShopUi.Click(ShopUi.Res.SecondaryPanel, "Dollar_Btn");
		Assert.Equal(2, PlayerDataManager.Instance.weaponCount);
		Assert.Contains(Recorded(), l => l.Contains("ItemLocation=WEAPONS Item=UNLOCK SPECIAL isVirtualItem=true Value=0.99 Unit=dollar"));
	}

	[Fact]
	public void ASpecialWeaponIsBoughtWithGoldAndItsAmmoByPacks()
	{
		// 100 gold covers the slot unlock (20) and the RAIL GUN (20), leaves 60, and the first
		// 50-round pack brings it down to 10.
		ShopUi.Save(DataPath, "playerProfileData.txt", "{\"Gold\":100}");
		StartToMenu();
		WeaponShopScreen shop = Open();
		ShopUi.Click(shop.btnSecondaryLocked);
		ShopUi.Click(ShopUi.Res.SecondaryPanel, "Gold_Btn");
		Assert.Equal("RAIL GUN", shop.NameWeapon.text);
		Assert.Equal("20", shop.PriceBuyWeapon.text);
		ShopUi.Click(shop.UnlockPanel, "Buy_Btn");
		// The secondary is stored as row 10, column 1 of MenuScene.Weapons, the same index that
		// WeaponTests uses for Rail_Gun_Rifle.
		Assert.Equal(MenuScene.Weapons[10, 1], PlayerDataManager.Instance.Secondary);
		Assert.True(shop.secondaryIsYour.activeSelf);
		Assert.Contains(Recorded(), l => l.Contains("ItemLocation=weapons Item=RAIL GUN isVirtualItem=true Value=20 Unit=gold"));
		// The two slot buttons switch the displayed weapon between the equipped primary and the
		// equipped secondary.
		ShopUi.Click(shop.btnPrimaryUNLOCKED);
		Assert.Equal("BLADE 92", shop.NameWeapon.text);
		ShopUi.Click(shop.btnSecondaryUNLOCKED);
		Assert.Equal("RAIL GUN", shop.NameWeapon.text);

		ShopUi.Click(shop.lightningAmmoBoostBtn);
		Assert.Equal(new[] { "75", "250", "350" }, shop.ShopCostText.Select(t => t.text));
		ShopUi.Click(ShopUi.Res.ShopBulletsUp, "Ammo50_Btn");
		Assert.Equal("250", shop.lightningAmmoText.text);
		Assert.Equal("10", ShopUi.Res.GoldText.text);
		// The 10 gold left cannot pay for a second pack: GoldUp opens and the ammo stays at 250.
		ShopUi.Click(ShopUi.Res.ShopBulletsUp, "Ammo50_Btn");
		Assert.True(ShopUi.Res.GoldUp.activeSelf);
		Assert.Equal("250", shop.lightningAmmoText.text);
		Assert.Empty(Engine.Exceptions);
	}
}
