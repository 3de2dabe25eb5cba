// The host's part: what the menu scene's shops, profile and achievements screens hold beyond the fields Builder wires:
// the buttons' inspector calls, the boost buttons' "Price" texts, the sliders' "Part1".."Part8" segments, the popups,
// the special offers and the achievement row prefab, and PlayerDataManager's inspector lists.
using System.Linq;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

public static class MenuShops
{
	/// The gold page's packs and the cash page's packs (the amounts the handlers know).
	public static readonly int[] GoldPacks = { 10, 50, 100, 500, 1000, 2000 };
	public static readonly int[] CashPacks = { 5000, 25000, 50000, 100000, 250000, 500000, 1000000 };
	/// The special page's offers: name, gold (else cash), amount; the first three show, the rest wait in reserve.
	public static readonly (string name, bool gold, int amount)[] SpecialOffers =
		{ ("GoldChest", true, 2000), ("CashVault", false, 1000000), ("GoldSack", true, 1000), ("CashBag", false, 500000), ("GoldPile", true, 500) };
	/// The special ammo packs' gold prices.
	public static readonly int[] AmmoPacks = { 10, 50, 70 };
	/// The magazine boost button's bullets.
	public const int MagazineStep = 10;

	public static void Build(UIResources res)
	{
		var data = GameObject.Find("PlayerDataManager").GetComponent<PlayerDataManager>();
		data.sliderColors = Enumerable.Range(0, 8).Select(i => new Color(0.2f, 0.5f + i * 0.06f, 0.2f)).Concat(new[] { Color.gray, Color.black }).ToArray();
		data.LevelsList = new System.Collections.Generic.List<int> { 60, 120, 180, 240, 300, 400, 500, 600, 800, 1000, 1200, 1500, 1800, 2100, 2400, 3000, 3600, 4200, 4800, 6000 };
		data.UpgradeProfilePrices = new System.Collections.Generic.List<int> { 500, 1000, 2000, 3000, 5000, 8000, 12000, 20000 };
		var stats = GameObject.Find("PlayerStats").GetComponent<PlayerStatsBehaviour>();
		foreach (GameObject popup in new[] { res.GoldUp, res.CashUp, res.SecondaryPanel, res.ShopBulletsUp, res.PressNamePopUp }) popup.SetActive(false);
		// The popups are on the screens' canvas, so leaving a screen hides them too.
		foreach (GameObject popup in new[] { res.GoldUp, res.CashUp, res.ShopBulletsUp, res.PressNamePopUp })
			popup.transform.SetParent(res.MainMenuScreenPrefab.transform.parent, false);
		// "More gold" and "more cash" are closed by their Close button; the secondary-slot and special ammo popups' Close undoes
		// the history entry their opening recorded.
		foreach (GameObject popup in new[] { res.GoldUp, res.CashUp })
			Label(Builder.Widget<Button>("Close_Btn", popup.transform), "CLOSE").onClick.AddListener(() => popup.SetActive(false));
		foreach (GameObject popup in new[] { res.SecondaryPanel, res.ShopBulletsUp })
			Label(Builder.Widget<Button>("Close_Btn", popup.transform), "CLOSE").onClick.AddListener(() => UIStateManager.Instance.BackInHistory());
		WeaponShop(res);
		Shops(res, stats);
		Profile(res);
		Achievements(res);
	}

	static void WeaponShop(UIResources res)
	{
		MenuProps.Opens(res.ShopScreenPrefab, "Weapons_Btn", "WEAPONS", UIStateManager.UIState.WeaponShop, res.WeaponShopScreenPrefab);
		var shop = res.WeaponShopScreenPrefab.GetComponent<WeaponShopScreen>();
		shop.backs = res.CashUp;
		shop.gold = res.GoldUp;
		shop.SliderBtn.AddComponent<Scrollbar>();
		Label(shop.btnPrimaryUNLOCKED, "PRIMARY").onClick.AddListener(shop.ClickPrimaryBtn);
		Label(shop.btnSecondaryUNLOCKED, "SECONDARY").onClick.AddListener(shop.ClickSecondaryBtn);
		Label(shop.btnSecondaryLocked, "SECONDARY").onClick.AddListener(() => { res.SecondaryPanel.SetActive(true); UIStateManager.Instance.AH_Secondary(true); });
		// The secondary-slot popup is under the locked slot's button, so the unlock that hides the button takes it away too.
		res.SecondaryPanel.transform.SetParent(shop.btnSecondaryLocked.transform, false);
		Builder.Widget<Button>("Gold_Btn", res.SecondaryPanel.transform).onClick.AddListener(shop.BuySecondaryCash);
		Builder.Widget<Button>("Dollar_Btn", res.SecondaryPanel.transform).onClick.AddListener(shop.BuySecondaryDolars);
		Label(shop.primaryUNLOCKED.AddComponent<Button>(), "SET AS PRIMARY").onClick.AddListener(shop.SetPrimaryBtn);
		Label(shop.secondaryUNLOCKED.AddComponent<Button>(), "SET AS SECONDARY").onClick.AddListener(shop.SetSecondaryBtn);

		// The unlock panel: the price, the buy button and the currency icon (child 2).
		shop.UnlockPanel.AddComponent<Image>();
		shop.PriceBuyWeapon.transform.SetParent(shop.UnlockPanel.transform, false);
		Builder.Widget<Button>("Buy_Btn", shop.UnlockPanel.transform).onClick.AddListener(shop.BuyWeapon);
		Builder.Widget<Image>("Currency", shop.UnlockPanel.transform);

		foreach (Component c in new Component[] { shop.magazxineSizeText, shop.magazxineSizeSliderYellow, shop.magazxineSizeSliderGrey, shop.magazxineSizeUpgraded, shop.magazxineSizeBoostBtn })
			c.transform.SetParent(shop.panelMagazxineSize.transform, false);
		shop.lightningAmmoText.transform.SetParent(shop.panelLightningAmmo.transform, false);
		shop.lightningAmmoBoostBtn.transform.SetParent(shop.panelLightningAmmo.transform, false);
		shop.Multiplier.transform.SetParent(shop.MultiplierPanel.transform, false);
		foreach (Transform slider in new[] { shop.rateOfFireSlider, shop.reloadTimeSlider, shop.recoilSlider, shop.damageSlider }) Parts(slider);
		Price(shop.rateOfFireBoostBtn).onClick.AddListener(shop.BoostRateOfFire);
		Price(shop.reloadTimeBoostBtn).onClick.AddListener(shop.BoostReloadTime);
		Price(shop.recoilBoostBtn).onClick.AddListener(shop.BoostRecoil);
		Price(shop.damageBoostBtn).onClick.AddListener(shop.BoostDamage);
		Price(shop.magazxineSizeBoostBtn).onClick.AddListener(() => shop.BoostMagazxineSize(MagazineStep));
		Price(shop.lightningAmmoBoostBtn).onClick.AddListener(() => { res.ShopBulletsUp.SetActive(true); UIStateManager.Instance.AH_BulletsUpPopup(true); });
		foreach (string bullets in System.Enum.GetNames(typeof(WeaponConfig.WeaponsConfig.BulletType)).Skip(1))
			shop.lightningAmmoIcon.Add(Builder.Widget<Image>(bullets + "_icon", shop.panelLightningAmmo.transform));

		// The special ammo popup: a pack button for each gold price, its text showing the ammo it gives.
		res.ShopBulletsUp.AddComponent<ShopBullets>().weaponShop = shop;
		foreach (int gold in AmmoPacks)
		{
			Button pack = Builder.Widget<Button>("Ammo" + gold + "_Btn", res.ShopBulletsUp.transform);
			pack.onClick.AddListener(() => shop.BoostMagazxineSize(gold));
			shop.ShopCostText.Add(pack.GetComponentInChildren<Text>(true));
		}

		// The guns stand in front of the camera; the one shown takes the drag (layer 13, the screen's mask).
		foreach (GameObject gun in res.RotWeapon.GetComponent<WeaponList>().weapons)
		{
			gun.transform.localPosition = new Vector3(0, 0, 8.45f);
			gun.AddComponent<BoxCollider>().size = new Vector3(4, 2, 1);
			gun.layer = 13;
		}
		var rot = res.RotWeapon.GetComponent<RotationWeapon>();
		rot.rotationNextWeapon = true;
		rot.AngleRot = 31;
	}

	static void Shops(UIResources res, PlayerStatsBehaviour stats)
	{
		foreach (int gold in GoldPacks)
			Label(Builder.Widget<Button>("Gold" + gold + "_Btn", res.ShopGold.transform), gold.ToString()).onClick.AddListener(() => stats.BuyGoldShopButtonClicked(gold));
		foreach (int cash in CashPacks)
			Label(Builder.Widget<Button>("Cash" + cash + "_Btn", res.ShopCash.transform), cash.ToString()).onClick.AddListener(() => stats.BuyCashShopButtonClicked(cash));
		// The store packs PlayerStatsBehaviour wires: 10, 100 and 500 gold, 5000, 50000 and 250000 cash.
		var packs = new[] { (res.BuyGoldLVL1Button, res.ShopGold, "10 GOLD"), (res.BuyGoldLVL2Button, res.ShopGold, "100 GOLD"), (res.BuyGoldLVL3Button, res.ShopGold, "500 GOLD"),
			(res.BuyCashLVL1Button, res.ShopCash, "5000 BUCKS"), (res.BuyCashLVL2Button, res.ShopCash, "50000 BUCKS"), (res.BuyCashLVL3Button, res.ShopCash, "250000 BUCKS") };
		foreach (var (button, page, text) in packs)
		{
			button.transform.SetParent(page.transform, false);
			Label(button.GetComponent<Button>(), text);
		}
		GameObject offers = Builder.Object("Offers", res.ShopSpecial.transform);
		offers.AddComponent<SpecialBonusesManager>();
		foreach (var o in SpecialOffers)
		{
			GameObject offer = Builder.Object(o.name, offers.transform);
			var timer = offer.AddComponent<TimerForSpecialsInShop>();
			timer.HoursBonusEnd = 24;
			timer.TimerText = Builder.Widget<Text>("Timer", offer.transform);
			Button buy = Label(Builder.Widget<Button>("Buy_Btn", offer.transform), o.amount + (o.gold ? " GOLD" : " BUCKS"));
			if (o.gold) buy.onClick.AddListener(() => stats.BuyGoldShopButtonClicked(o.amount));
			else buy.onClick.AddListener(() => stats.BuyCashShopButtonClicked(o.amount));
		}
	}

	static void Profile(UIResources res)
	{
		var profile = res.ProfileScreenPrefab.GetComponent<ProfileScreen>();
		profile.bucks = res.CashUp;
		foreach (Transform slider in new[] { profile.levelSlider, profile.luckSlider, profile.staminaSlider, profile.accuracySlider }) Parts(slider);
		Price(profile.luckBoostBtn).onClick.AddListener(profile.BoostLuck);
		Price(profile.staminaBoostBtn).onClick.AddListener(profile.BoostStamina);
		Price(profile.accuracyBoostBtn).onClick.AddListener(profile.BoostAccuracy);

		// The name popup: the input field shows what is typed in the popup's text, which is then checked.
		var nick = Builder.Add<PressNickName>(res.PressNamePopUp);
		Label(nick.oK, "OK").interactable = false;
		var field = Builder.Widget<InputField>("NameField", res.PressNamePopUp.transform);
		field.textComponent = nick.nickName;
		field.onValueChanged.AddListener(v => nick.CheckGoodName());
	}

	static void Achievements(UIResources res)
	{
		var screen = res.AchievementsScreenPrefab.GetComponent<AchievementsScreen>();
		GameObject row = Engine.BuildAsset(AchievementRow);
		var tabs = new[]
		{
			(screen.AmmunitionPanel, AchieveManager.AchieveCategory.SPECIAL_WEAPONS), (screen.BoxPanel, AchieveManager.AchieveCategory.BONUS_CRATES),
			(screen.RadarPanel, AchieveManager.AchieveCategory.BEACONS), (screen.GirlPanel, AchieveManager.AchieveCategory.HOW_I_KILLED_ZOMBIES),
			(screen.WatchPanel, AchieveManager.AchieveCategory.GAME_TIME), (screen.WeaponPanel, AchieveManager.AchieveCategory.WEAPONS),
		};
		foreach (var (panel, category) in tabs)
		{
			Builder.Object("See_Achieved", panel.transform);
			var list = panel.AddComponent<AchievementSlider>();
			list.itemPrefab = row;
			list.category = category;
			panel.SetActive(category == AchieveManager.AchieveCategory.SPECIAL_WEAPONS);
			GameObject badge = Builder.Object(category + "_Badge", screen.transform);
			Builder.Widget<Text>("Count", badge.transform);
			screen.AchivePanelScrolls.Add(badge);
		}
		foreach (GameObject dis in new[] { screen.AmmunitionButtonDis, screen.BoxButtonDis, screen.RadarButtonDis, screen.GirlButtonDis, screen.WatchButtonDis, screen.WeaponButtonDis })
			dis.SetActive(false);
	}

	/// The row prefab of an achievement step: its texts, rewards, slider and the "Claim" trigger (hidden until the step closes).
	static GameObject AchievementRow()
	{
		GameObject row = GameObject.CreateUI("AchievementRow");
		var item = Builder.Add<AchievementItem>(row);
		row.AddComponent<EventTrigger>();
		Builder.Widget<Text>("Count", item.Gold.transform);
		item.BucksImg.AddComponent<Image>();
		Parts(item.achievementSlider);
		item.GetLootBtn.onClick.AddListener(item.GetLootClick);
		GameObject claim = Builder.Object("Claim", row.transform);
		claim.AddComponent<EventTrigger>();
		claim.SetActive(false);
		return row;
	}

	static Button Label(Button button, string text)
	{
		Text label = button.GetComponentInChildren<Text>(true) ?? Builder.Widget<Text>("Text", button.transform);
		label.text = text;
		return button;
	}

	static Button Price(Button button)
	{
		Builder.Widget<Text>("Price", button.transform);
		return button;
	}

	static void Parts(Transform slider)
	{
		for (int i = 1; i <= 8; i++) Builder.Widget<Image>("Part" + i, slider);
	}
}
