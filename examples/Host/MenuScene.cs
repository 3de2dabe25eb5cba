// The host's part: the objects the menu scene (level 0) holds, as the scene file would lay them out.
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Build lays out the menu scene in a fixed order. Managers comes first, so PlayerStats and
/// PlayerDataManager exist before they are found by name here and in MenuShops and MenuBonuses.
/// Cameras, the guy with his weapon rotator, the canvas with its screens, and the splash and helper
/// objects follow. MenuProps, MenuShops and MenuBonuses then receive the finished UIResources.
/// </summary>
public static class MenuScene
{
	/// The weapons of WeaponConfig: shop name, model name (the name saved as primary or secondary), special ammo type.
	public static readonly string[,] Weapons =
	{
		{ "BLADE 92", "W0_M9A1", "NONE" }, { "5BK-MS", "W9_CBJ-MS", "NONE" }, { "PHANTOM R5", "W5_Remington R5RGP", "NONE" },
		{ "VITALY SVD", "Dragunov-SVU", "NONE" }, { "WILD BOAR", "W10_VEPR", "NONE" }, { "RX 47", "AK_47", "NONE" },
		{ "MFR-21", "TAR_21", "NONE" }, { "KRS TOR", "Vector", "NONE" }, { "BEAST", "W8_PP19 Bizon", "NONE" }, { "GXR-160", "ARX 160", "NONE" },
		{ "RAIL GUN", "Rail_Gun_Rifle", "Lighting" }, { "POKER CHIP GUN", "Poker_Chips_GUN", "Poker_chips" }, { "HOLY WATER LAUNCHER", "Soda_Can_Launcher", "Soda" },
		{ "FLAME THROWER", "Flame_Launcher", "Flame" }, { "FISHING POLE", "fishingPole_swing", "Hooks" }, { "ROCKET LAUNCHER", "rocket_Launcher_recoil", "Rocket" },
	};

	public static void Build()
	{
		GameObject[] guns = Managers();
		GameObject camera = Builder.Object("Main Camera");
		camera.tag = "MainCamera";
		camera.AddComponent<Camera>();
		camera.AddComponent<AudioListener>();
		GameObject uiCamera = Builder.Object("UICamera");
		uiCamera.tag = "UICamera";
		uiCamera.AddComponent<Camera>().enabled = false;

		GameObject guyAndCam = Builder.Object("GuyAndCam");
		Builder.Object("Stage", guyAndCam.transform);
		GameObject guy = Builder.Object("Guy", guyAndCam.transform);
		Builder.Object("Lights", guyAndCam.transform);
		GameObject weaponsRot = Builder.Object("WeaponsRot", guyAndCam.transform);
		var weaponList = Builder.Add<WeaponList>(weaponsRot);
		Builder.Add<RotationWeapon>(weaponsRot);
		// Guns enter WeaponList in the same order as the Weapons rows and the WeaponConfig
		// entries, so index i in weapons and in config._Weapons names the same gun.
		foreach (GameObject gun in guns)
		{
			gun.transform.SetParent(weaponsRot.transform, false);
			gun.SetActive(false); // hidden until the weapon shop shows one
			weaponList.weapons.Add(gun);
		}
		// He runs in from the side (Point1) to his spot in front of the camera (Point0); a tap on his body plays his next move.
		guy.transform.localPosition = new Vector3(4, -1, 8);
		// With center (0,1,0) and size (1,2,1), the box spans local y 0 to 2, standing on his feet
		// and covering his height.
		var body = guy.AddComponent<BoxCollider>();
		body.center = new Vector3(0, 1, 0);
		body.size = new Vector3(1, 2, 1);
		var guyScript = Builder.Add<GuyMainMenu>(guy);
		Builder.Path(guy.transform, "Poker/Chips").AddComponent<MeshRenderer>();
		Builder.Path(guy.transform, "Gun/Model").AddComponent<MeshRenderer>();
		// These lookups depend on the children named in the Builder.Path calls above, so they must
		// come after them.
		guyScript.Poker = guy.transform.Find("Poker").gameObject;
		guyScript.Gun = guy.transform.Find("Gun").gameObject;
		// The order of Add sets the indexes: Points[0] is Point0 at (0,-1,6) and Points[1] is
		// Point1 at (3,-1,7).
		guyScript.Points.Add(Builder.Object("Point0", guyAndCam.transform).transform);
		guyScript.Points[0].localPosition = new Vector3(0, -1, 6);
		guyScript.Points.Add(Builder.Object("Point1", guyAndCam.transform).transform);
		guyScript.Points[1].localPosition = new Vector3(3, -1, 7);

		GameObject canvas = GameObject.CreateUI("Canvas");
		canvas.AddComponent<Canvas>();
		GameObject screens = GameObject.CreateUI("UIScreens", canvas.transform);
		screens.tag = "UIScreens";
		var res = Builder.Add<UIResources>("UIResources");
		res.canvas = (RectTransform)canvas.transform;
		res.Camera = uiCamera;
		res.PlayerPrefab = guy;
		res.RotWeapon = weaponsRot;

		res.MainMenuScreenPrefab = Builder.Object("MainMenu", screens.transform);
		res.TopMenuScreenPrefab = Builder.Object("TopMenu", screens.transform);
		res.PlayerStatsPrefab = GameObject.Find("PlayerStats");
		res.SelectLevelScreenPrefab = Builder.Add<LevelSelectScreen>("SelectLevel", screens.transform).gameObject;
		res.ReturnToGameScreenPrefab = Builder.Add<ReturnToGameScreen>("ReturnToGame", screens.transform).gameObject;
		res.ShopScreenPrefab = Builder.Add<ShopScreen>("Shop", screens.transform).gameObject;
		res.WeaponShopScreenPrefab = Builder.Add<WeaponShopScreen>("WeaponShop", screens.transform).gameObject;
		res.ProfileScreenPrefab = Builder.Add<ProfileScreen>("Profile", screens.transform).gameObject;
		res.AchievementsScreenPrefab = Builder.Add<AchievementsScreen>("Achievements", screens.transform).gameObject;
		res.LeaderboardsScreenPrefab = Builder.Object("Leaderboards", screens.transform);
		res.SettingsScreenPrefab = Builder.Add<SettingsScreen>("Settings", screens.transform).gameObject;
		res.InvestScreenPrefab = Builder.Object("Invest", screens.transform);
		res.DailyBonusPrefab = Builder.Object("DailyBonus", screens.transform);
		res.Cheat = Builder.Object("Cheat", screens.transform);
		res.ShopGold = Builder.Object("ShopGold", screens.transform);
		res.ShopCash = Builder.Object("ShopCash", screens.transform);
		res.ShopSpecial = Builder.Object("ShopSpecial", screens.transform);
		res.ExitPopUp = Builder.Object("ExitPopUp", screens.transform);
		res.Options = Builder.Object("Options", screens.transform);
		// This covers only the children created so far; anything parented under UIScreens later
		// keeps its own active state.
		foreach (Transform screen in screens.transform) screen.gameObject.SetActive(false);
		res.MainMenuScreenPrefab.SetActive(true);
		res.TopMenuScreenPrefab.SetActive(true);
		res.CashText = Builder.Widget<Text>("CashText", res.TopMenuScreenPrefab.transform);
		res.GoldText = Builder.Widget<Text>("GoldText", res.TopMenuScreenPrefab.transform);
		Builder.Widget<Text>("Score", res.EnergyBar.transform);
		GameObject.CreateUI("Energy_color", res.EnergyBar.transform);
		LevelScene.MenuParts(res);
		canvas.SetActive(false);

		GameObject splash = GameObject.CreateUI("SplashScreen");
		Builder.Path(splash.transform, "INTERNET/Back/Resume_Btn").AddComponent<Button>();
		Builder.Object("Loading", splash.transform);
		Builder.Path(splash.transform, "Video/Image(2)").AddComponent<Image>();
		splash.SetActive(false);
		res.SplashScreen = splash;
		GameObject profile = Builder.Object("Profile");
		profile.AddComponent<ProfileController>().enabled = false;
		var video = Builder.Add<VideoManager>("VideoManager");
		video.splashScreen = splash;
		video.profile = profile;
		Builder.Add<ObbFileLoaderSystem>("ObbFileLoaderSystem");
		Builder.Add<ShadowsController>("ShadowsController");
		// The main camera is passed on for the moon's billboard in MenuProps.
		MenuProps.Build(res, camera);
		MenuShops.Build(res);
		MenuBonuses.Build(res);
	}

	static GameObject[] Managers()
	{
		// The table has 16 rows, so there are 16 gun objects and 16 WeaponConfig entries.
		int count = Weapons.GetLength(0);
		var guns = new GameObject[count];
		Builder.Add<PlayerDataManager>("PlayerDataManager");
		Builder.Add<GameManager>("GameManager");
		Builder.Add<GameStateManager>("GameStateManager");
		Builder.Add<UIStateManager>("UIStateManager");
		Builder.Add<Monitor>("Monitor");
		Builder.Add<AdsManager>("AdsManager");
		Builder.Add<MainAudioManager>("MainAudioManager");
		var config = Builder.Add<WeaponConfig>("WeaponConfig");
		for (int i = 0; i < count; i++)
		{
			// Rows 10 to 15 (RAIL GUN through ROCKET LAUNCHER) are the guns with a special ammo
			// type; they are priced in gold and marked BONUS.
			bool special = i >= 10;
			guns[i] = Builder.Object(Weapons[i, 0]);
			Builder.Object(Weapons[i, 1], guns[i].transform).AddComponent<MeshRenderer>();
			// Enum.Parse throws if the third column is not exactly a BulletType member name, case
			// included.
			var bullets = (WeaponConfig.WeaponsConfig.BulletType)System.Enum.Parse(typeof(WeaponConfig.WeaponsConfig.BulletType), Weapons[i, 2]);
			// Stats cycle with i % 5. For example, i = 3 gives 60 and 80, a price of 3000 MONEY,
			// NORMAL, and 6 as the last argument; i = 12 gives 50 and 70, a price of 20 GOLD,
			// BONUS, and 100. Row 0 costs 0 and passes false for both i != 0 flags.
			config._Weapons.Add(new WeaponConfig.WeaponsConfig(30 + 10 * (i % 5), 0, 1, 1, 1, 1, 50 + 10 * (i % 5), 5, 5, 5, 5, new List<int> { 100, 200, 300, 400, 500 }, 150,
				i == 0 ? 0 : special ? 20 : 1000 * i, special ? WeaponConfig.WeaponsConfig.PurchaseType.GOLD : WeaponConfig.WeaponsConfig.PurchaseType.MONEY,
				special ? WeaponConfig.WeaponsConfig.WeaponType.BONUS : WeaponConfig.WeaponsConfig.WeaponType.NORMAL, guns[i], new Sprite { name = Weapons[i, 0] },
				i != 0, bullets, i != 0, special ? 100 : i * 2)
			{ name = Weapons[i, 0] });
		}
		// PlayerStats is created after WeaponConfig is filled, and DaylyOffer and GetRealDateTime
		// share its object.
		GameObject stats = Builder.Object("PlayerStats");
		Builder.Add<PlayerStatsBehaviour>(stats);
		DailyBonus(Builder.Add<DaylyOffer>(stats));
		Builder.Add<GetRealDateTime>(stats);
		return guns;
	}

	/// The daily bonus: four crates named 1 to 4 (tagged Box) over four gold slots, the bonus prizes and the cheat panel.
	static void DailyBonus(DaylyOffer offer)
	{
		offer.hoursToBonus = 24;
		offer.TimeForDBonus = 10;
		offer.TimeForCheat = 5;
		offer.DestroyBox = Engine.BuildAsset(() => new GameObject("BrokenBox"));
		Transform root = offer.transform;
		offer.Boxes.SetActive(false);
		offer.Models.SetActive(false);
		offer.bonusPanel.SetActive(false);
		offer.CheatPanel.SetActive(false);
		Builder.Widget<Button>("Main_menu_Bth", offer.CheatPanel.transform);
		Builder.Widget<Text>("Text", offer.CheatPanel.transform);
		Builder.Widget<Text>("Text1", offer.CheatPanel.transform);
		Builder.Widget<Button>("Close_Btn", offer.bonusPanel.transform).onClick.AddListener(offer.Close);
		// Tier i caps box i + 1, and the previous tier is its floor. This gives 1–5, 5–10, 10–20
		// and 20–50, so adjacent ranges share a boundary.
		int[] tiers = { 5, 10, 20, 50 };
		for (int i = 0; i < 4; i++)
		{
			// Crates are named "1" to "4" and tagged Box.
			GameObject box = Builder.Object((i + 1).ToString(), offer.Boxes.transform);
			box.tag = "Box";
			box.AddComponent<MeshFilter>();
			box.AddComponent<BoxCollider>();
			// The x positions run -3, -1, 1, 3 at z = 10, the same points added to GoldPos, so
			// each gold model's position matches its crate.
			box.transform.position = new Vector3(-3 + 2 * i, 0, 10);
			offer.GoldCounts.Add(new DaylyOffer.ColdRand { goldMin = i == 0 ? 1 : tiers[i - 1], goldMax = tiers[i] });
			// GoldCounts, CountGold, EndCountGold, goldObj and GoldPos each gain one entry per
			// pass, so index i in each of them refers to crate i + 1.
			offer.CountGold.Add(Builder.Widget<Text>("Count" + i, offer.dailyBonusPanel.transform).gameObject);
			GameObject slot = Builder.Widget<Image>("Slot" + i, offer.dailyBonusPanel.transform).gameObject;
			Builder.Widget<Text>("Gold", slot.transform);
			offer.EndCountGold.Add(slot);
			GameObject gold = Builder.Object("Gold" + i, offer.Models.transform);
			Builder.Object("Coins", gold.transform).AddComponent<MeshRenderer>();
			gold.SetActive(false);
			offer.goldObj.Add(gold);
			offer.GoldPos.Add(new Vector3(-3 + 2 * i, 0, 10));
		}
		GameObject prize = Builder.Object("GoldPrize", offer.Models.transform);
		prize.AddComponent<BonusData>().bonusName = BonusData.BonusType.Gold;
		prize.SetActive(false);
		// The private _Bonuses list is set by name through reflection. If the field is renamed,
		// GetField returns null and the SetValue call throws NullReferenceException. The list
		// holds a single entry: the gold prize with 100.
		typeof(DaylyOffer).GetField("_Bonuses", System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Instance)
			.SetValue(offer, new List<DaylyOffer.BonusConfig> { new DaylyOffer.BonusConfig(100, prize) });
	}
}
