// The host's part: the objects a level scene (level 1 and up) holds, as its scene file would lay them out: the HUD with its
// screens and popups, the player on his tower with his weapons and touch controls, the human's prefab (GuySpawns makes him),
// the zombie waves with their prefabs and spawn points, the beacons' points, the power-up boxes and the level's managers.
// The menu's level buttons and loading screen are made here too (LevelScene.MenuParts), so one file holds the level's way in.
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

public static class LevelScene
{
	/// The levels the level choice offers (menu number = scene index: 1 "NEVADA", 4 "NEW YORK").
	public static readonly int[] MenuLevels = { 1, 4 };
	/// Layers of the touch zones the UI camera looks at: the aiming area (MobileController) and the reload button (SwipeNextWeapon).
	public const int AimLayer = 8, SwipeLayer = 9;
	/// Screen points on the aiming area and on the reload button.
	public static readonly Vector2 AimPoint = new Vector2(900, 400), SwipePoint = new Vector2(140, 110);
	/// The zombies' health by type (easy, medium, hard).
	public static readonly float[] ZombieHealth = { 2, 4, 8 };
	/// What the kit's special weapons send, by weapon: the rail gun's laser, the flame thrower's flame, the soda launcher's can
	/// (their hit volumes, as prefabs of the level last built).
	public static readonly Dictionary<string, GameObject> Shots = new Dictionary<string, GameObject>();

	public static void Build(int index, string name)
	{
		var res = new GameObject("UIGameResources").AddComponent<UIGameResources>();
		Transform player = Player(res);
		Hud(res, player);
		World(res, player, index);
		LevelParts.Add(res);
		LevelProps.Build(res);
	}

	// ---- The player: on a tower, his camera with the weapons below it ----

	static Transform Player(UIGameResources res)
	{
		GameObject player = Builder.Object("Player");
		player.tag = "Player";
		player.transform.position = new Vector3(0, 6, -10);
		player.AddComponent<vp_FPPlayerEventHandler>();
		player.AddComponent<vp_FPWeaponHandler>();
		player.AddComponent<vp_PlayerInventory>();
		player.AddComponent<vp_FPController>();
		player.AddComponent<vp_FPInput>();
		var crosshair = player.AddComponent<vp_SimpleCrosshair>();
		crosshair.m_ImageCrosshair = new Sprite { name = "Crosshair" };
		crosshair.m_ImageCrosshairCircle = Enumerable.Range(0, 6).Select(i => new Sprite { name = "CrosshairCircle" + i }).ToArray();
		var weapons = player.AddComponent<WeaponController>();
		weapons.Weapons = new List<vp_UnitBankType>();
		weapons.type = new List<vp_UnitType>();

		GameObject camera = Builder.Object("FPSCamera", player.transform);
		camera.tag = "MainCamera";
		camera.transform.localPosition = new Vector3(0, 1.6f, 0);
		camera.AddComponent<Camera>();
		camera.AddComponent<AudioListener>();
		camera.AddComponent<vp_FPCamera>().RenderingFieldOfView = 40;
		GameObject weaponCamera = Builder.Object("WeaponCamera", camera.transform);
		weaponCamera.tag = "WeaponCamera";
		weaponCamera.AddComponent<Camera>();
		res.WeaponCamera = weaponCamera;

		for (int i = 0; i < MenuScene.Weapons.GetLength(0); i++)
		{
			string model = MenuScene.Weapons[i, 1];
			GameObject gun = Builder.Object(model, camera.transform);
			gun.AddComponent<AudioSource>();
			var weapon = gun.AddComponent<vp_FPWeapon>();
			weapon.FireRate = 0.25f;
			bool sniper = model == "Dragunov-SVU" || model == "Rail_Gun_Rifle";
			var scope = gun.AddComponent<SniperScript>();
			scope.FieldOfViewSetting = sniper ? 15 : 30;
			if (sniper) scope.SniperCrosshair = new Sprite { name = "SniperCrosshair" };
			weapons.Weapons.Add(new vp_UnitBankType { name = model });
			weapons.type.Add(new vp_UnitType { name = model });
		}
		res.Player = player.transform;
		return player.transform;
	}

	// ---- The HUD: the game and game-over screens under "UIScreens", the popups under "UIPopups", the loading screen ----

	static void Hud(UIGameResources res, Transform player)
	{
		GameObject uiCamera = Builder.Object("UICamera");
		uiCamera.tag = "UICamera";
		uiCamera.AddComponent<Camera>();
		uiCamera.transform.position = new Vector3(0, -50, 0);
		// What a touch lands on, seen from the UI camera (1280x720 screen, 10 units in front of it).
		Zone("AimZone", uiCamera.transform, AimLayer, new Vector3(3, 0, 10), new Vector3(14, 12, 0.1f));
		Zone("ReloadZone", uiCamera.transform, SwipeLayer, new Vector3(-8, -4, 10), new Vector3(3, 3, 0.1f));

		GameObject canvas = GameObject.CreateUI("GameCanvas");
		canvas.AddComponent<Canvas>();
		GameObject screens = GameObject.CreateUI("UIScreens", canvas.transform);
		screens.tag = "UIScreens";
		GameObject popups = GameObject.CreateUI("UIPopups", canvas.transform);
		popups.tag = "UIPopups";

		GameObject pause = Pause(popups.transform);
		GameObject goat = BuyPopup("GoatPopUp", popups.transform), cat = BuyPopup("CatPopUp", popups.transform), bullet = BuyPopup("BulletPopUp", popups.transform);
		res.buyGoatButton = goat.transform.Find("Back/BuyNow_Btn").gameObject;
		res.buyCatButton = cat.transform.Find("Back/BuyNow_Btn").gameObject;
		res.buyTimeButton = bullet.transform.Find("Back/BuyNow_Btn").gameObject;
		res.RateUs = Builder.Object("RateUs", popups.transform);

		GameObject game = GameObject.CreateUI("GameScreen", screens.transform);
		var screen = game.AddComponent<GameScreen>();
		screen.pausePopUp = pause;
		screen.GoatPopUp = goat;
		screen.CatPopUp = cat;
		screen.BulletPopUp = bullet;
		screen.fatalityTextPrefab = FatalityTexts(res, game.transform);
		screen.pauseButton = Builder.Widget<Button>("Pause_Btn", game.transform);
		screen.pauseButton.GetComponentInChildren<Text>(true).text = "PAUSE";
		screen.pauseButton.onClick.AddListener(() => { UIStateManager.Instance.ClearHistory(); pause.GetComponent<PausePopup>().PauseBtnClick(true); });
		Builder.Wire(screen);
		foreach (GameObject button in new[] { screen.Goat, screen.Cat, screen.Bullet })
		{
			button.AddComponent<Button>();
			button.AddComponent<Image>();
			Builder.Widget<Text>("Count", button.transform);
			Builder.Object("Plus", button.transform).SetActive(false);
		}
		foreach (GameObject image in new[] { screen.Health, screen.Energy, screen.AddAmmoImage.gameObject, screen.GoatImg, screen.CatImg, screen.BulletImg, screen.Glow })
			image.AddComponent<Image>();
		screen.AddAmmoImage.localScale = Vector3.zero;
		foreach (GameObject hidden in new[] { screen.GoatImg, screen.CatImg, screen.BulletImg, screen.Glow, screen.headShotSprite }) hidden.SetActive(false);
		res.GameScreen = screen;

		res.Crosshair = Builder.Widget<Image>("Crosshair", game.transform).gameObject;
		res.Crosshair.SetActive(false);
		res.cross = Builder.Widget<Image>("Cross", game.transform).gameObject;
		player.GetComponent<vp_SimpleCrosshair>().Image = res.cross.GetComponent<Image>();
		res.NumberBulet = GameObject.CreateUI("NumberBulet", game.transform);
		Builder.Widget<Text>("Count", res.NumberBulet.transform);
		Builder.Object("Bullets", res.NumberBulet.transform);
		TouchControls(screen, player);
		res.Radar = Builder.Add<Radar>(GameObject.CreateUI("Radar", game.transform));
		res.BloodScreen = Builder.Add<BloodScreen>(GameObject.CreateUI("BloodScreen", game.transform));
		res.ZombieCounter = Builder.Widget<Text>("ZombieCounter", game.transform).gameObject;
		res.ZombieCounter.AddComponent<ZombieCounter>();
		res.SignalsCounter = Builder.Widget<Text>("SignalsCounter", game.transform).gameObject;
		res.SignalsCounter.AddComponent<ZombieCounter>().signal = true;
		foreach (string name in new[] { "Money", "Gold", "TextPowerUp", "HealthBar" })
			typeof(UIGameResources).GetField(name).SetValue(res, Builder.Widget<Text>(name, game.transform).gameObject);

		GameObject over = GameObject.CreateUI("GameOver", screens.transform);
		Builder.Add<GameOverScreen>(over);
		// Its picture of the screen, taken as it shows, goes with the screen's shares.
		Builder.Add<SaveScreenAndDoSmt>(over);
		res.GameOverScreenPrefab = over;
		foreach (Transform child in screens.transform) child.gameObject.SetActive(false);

		var lucky = GameObject.CreateUI("Adrenaline", popups.transform).AddComponent<WhatALuckyPopup>();
		lucky.Pause = pause;
		lucky.reloadButton = game.transform.Find("TouchControls/Reload_Btn").gameObject;
		Builder.Wire(lucky);
		res.AdrenalineScreen = lucky.gameObject;
		foreach (Transform child in popups.transform) child.gameObject.SetActive(false);

		res.LoadScreen = LoadScreen(canvas.transform);
		res.Cenzure = GameObject.CreateUI("Cenzure", canvas.transform);
		Builder.Object("Sound", res.Cenzure.transform).AddComponent<AudioSource>().clip = new AudioClip { name = "ZombieKillsHero", length = 2 };
		res.Cenzure.SetActive(false);
		res.CenzureQuad = Builder.Object("CenzureQuad", canvas.transform);
	}

	static void Zone(string name, Transform parent, int layer, Vector3 position, Vector3 size)
	{
		GameObject zone = Builder.Object(name, parent);
		zone.layer = layer;
		zone.transform.localPosition = position;
		zone.AddComponent<BoxCollider>().size = size;
	}

	/// The pause popup, first under "UIPopups" (Escape in a game opens it): Resume, Main menu, Options, and its Options child
	/// with the menu's sliders and a Back button.
	static GameObject Pause(Transform popups)
	{
		GameObject pause = GameObject.CreateUI("Pause", popups);
		var popup = pause.AddComponent<PausePopup>();
		popup.PausePopUp = pause;
		popup.OptionsPopUp = GameObject.CreateUI("Options", pause.transform);
		foreach (string name in MenuProps.SliderNames) MenuProps.Slider(popup.OptionsPopUp.transform, name);
		Button back = Builder.Widget<Button>("Back_Btn", popup.OptionsPopUp.transform);
		back.GetComponentInChildren<Text>(true).text = "BACK";
		back.onClick.AddListener(() => UIStateManager.Instance.BackInHistory());
		popup.OptionsPopUp.SetActive(false);
		popup.ResumeButton = Builder.Widget<Button>("Resume_Btn", pause.transform);
		popup.ResumeButton.GetComponentInChildren<Text>(true).text = "RESUME";
		popup.MainMenuButton = Builder.Widget<Button>("MainMenu_Btn", pause.transform);
		popup.MainMenuButton.GetComponentInChildren<Text>(true).text = "MAIN MENU";
		Button options = Builder.Widget<Button>("Options_Btn", pause.transform);
		options.GetComponentInChildren<Text>(true).text = "OPTIONS";
		options.onClick.AddListener(() => popup.OptionsPopUp.SetActive(true));
		options.onClick.AddListener(() => popup.OptionsBtnClick(true));
		return pause;
	}

	/// A power-up's purchase popup: Back/Close_Btn, Back/BuyNow_Btn with its price Text, Back/TextND.
	static GameObject BuyPopup(string name, Transform popups)
	{
		GameObject popup = GameObject.CreateUI(name, popups);
		GameObject back = GameObject.CreateUI("Back", popup.transform);
		Builder.Widget<Button>("Close_Btn", back.transform);
		Builder.Widget<Button>("BuyNow_Btn", back.transform);
		Builder.Widget<Text>("TextND", back.transform);
		return popup;
	}

	/// The streak and medal texts with the kill-streak timer (double within 1.5 s, triple within 2.5 s, bloody mess within 4 s).
	static GameObject FatalityTexts(UIGameResources res, Transform game)
	{
		GameObject texts = GameObject.CreateUI("FatalityText", game);
		Builder.Widget<Text>("Text", texts.transform);
		res.FatalityTextPrefab = texts.AddComponent<FatalityTextEvents>();
		var timer = Builder.Add<FatalityTimer>(texts);
		timer.killsNumber = 3;
		timer.timeD = 1.5f;
		timer.timeT = 2.5f;
		timer.timeB = 4;
		timer.HookerOnFireChanse = 10;
		return texts;
	}

	/// The fire button (held: EventTrigger down and up), the zoom button, the reload button that also takes the weapon
	/// swipe, and the aiming by touch. TouchControll wants the fire button as child 0 and hides child 1 for some weapons.
	static void TouchControls(GameScreen screen, Transform player)
	{
		GameObject controls = GameObject.CreateUI("TouchControls", screen.transform);
		var touch = controls.AddComponent<TouchControll>();
		Set(touch, "FPPlayer", player.GetComponent<vp_FPPlayerEventHandler>());
		Sprite fire = new Sprite { name = "Fire" }, firePressed = new Sprite { name = "FirePressed" }, zoomPressed = new Sprite { name = "ZoomPressed" };
		Image fireImage = Builder.Widget<Image>("Fire", controls.transform);
		fireImage.sprite = fire;
		var trigger = fireImage.gameObject.AddComponent<EventTrigger>();
		trigger.triggers.Add(Entry(EventTriggerType.PointerDown, () => touch.FirePress(firePressed)));
		trigger.triggers.Add(Entry(EventTriggerType.PointerUp, () => touch.FireUnPress(fire)));
		Button zoom = Builder.Widget<Button>("Zoom", controls.transform);
		zoom.image = zoom.GetComponent<Image>();
		zoom.image.sprite = new Sprite { name = "Zoom" };
		zoom.onClick.AddListener(() => touch.ZoomClick(zoomPressed));
		Button reload = Builder.Widget<Button>("Reload_Btn", controls.transform);
		reload.onClick.AddListener(screen.Reload);
		reload.gameObject.AddComponent<SwipeNextWeapon>().mask = 1 << SwipeLayer;

		var aim = controls.AddComponent<MobileController>();
		Set(aim, "FPPlayer", player.GetComponent<vp_FPPlayerEventHandler>());
		Set(aim, "FPCamera", player.GetComponentInChildren<vp_FPCamera>());
		aim._input = player.GetComponent<vp_FPInput>();
		aim.mask = 1 << AimLayer;
	}

	/// Sets a private serialized field, as the inspector does.
	static void Set(object target, string field, object value)
	{
		target.GetType().GetField(field, BindingFlags.NonPublic | BindingFlags.Instance).SetValue(target, value);
	}

	public static EventTrigger.Entry Entry(EventTriggerType type, System.Action action)
	{
		var entry = new EventTrigger.Entry { eventID = type };
		entry.callback.AddListener(data => action());
		return entry;
	}

	/// A loading screen: a tip and its picture (RandLoadScreen), shown while GameStateManager loads a scene.
	static GameObject LoadScreen(Transform parent)
	{
		GameObject load = GameObject.CreateUI("LoadScreen", parent);
		Builder.Add<RandLoadScreen>(load);
		load.SetActive(false);
		return load;
	}

	// ---- The world: spawn points, the zombie waves, the managers and the prefabs ----

	static void World(UIGameResources res, Transform player, int index)
	{
		GameObject guySpawns = Builder.Object("GuySpawns");
		Point(guySpawns.transform, "GuySpawn0", 0, 10);
		Point(guySpawns.transform, "GuySpawn1", 4, 12);
		res.Guy = Engine.BuildAsset(Human);
		// Awake makes the human from res.Guy at one of its points and turns the player to him.
		guySpawns.AddComponent<GaySpowner>().Player = player.gameObject;

		GameObject beaconPoints = Builder.Object("SignalBeaconsSpawn");
		int[,] points = { { -10, 14 }, { 10, 14 }, { -14, 28 }, { 14, 28 }, { 0, 34 }, { 0, 22 } };
		for (int i = 0; i < points.GetLength(0); i++) Point(beaconPoints.transform, "BeaconPoint" + i, points[i, 0], points[i, 1]);
		Builder.Object("Signals");
		var beacons = Builder.Add<SignalBeaconsSpowner>("SignalBeacons");
		beacons.prefSignalBeacon = new[] { Engine.BuildAsset(() => Beacon("SignalBeacon")), Engine.BuildAsset(() => Beacon("SignalBeaconCity")) };

		Builder.Object("Zombies");
		Builder.Object("ZombieMovementManager").AddComponent<ZombieMovementManager>();
		Waves(index);
		Managers(res);
		Shots.Clear();
		Shots["Rail_Gun_Rifle"] = Engine.BuildAsset(() => Laser("Laser", false, 0.5f));
		Shots["Flame_Launcher"] = Engine.BuildAsset(() => Laser("Flame", true, 0.8f));
		Shots["Soda_Can_Launcher"] = Engine.BuildAsset(SodaCan);
	}

	static GameObject Point(Transform parent, string name, float x, float z)
	{
		GameObject point = Builder.Object(name, parent);
		point.transform.localPosition = new Vector3(x, 0, z);
		return point;
	}

	/// "ZombieSpawns": WaveManager with the level's waves and the global ZombieSpawner, its spawn points as children (level 4's
	/// points are doors: child 0 opens with its Animator, child 1 is the dust).
	static void Waves(int index)
	{
		GameObject[] zombies = { Engine.BuildAsset(() => Zombie(ZombieType.EASY)), Engine.BuildAsset(() => Zombie(ZombieType.MEDIUM)), Engine.BuildAsset(() => Zombie(ZombieType.HARD)) };
		GameObject spawns = Builder.Object("ZombieSpawns");
		for (int i = 0; i < 8; i++)
		{
			float angle = i * Mathf.PI / 4;
			GameObject point = Point(spawns.transform, "ZombieSpawn" + i, 25 * Mathf.Sin(angle) - 5, 20 + 25 * Mathf.Cos(angle) - 5);
			if (index != 4) continue;
			Builder.Object("Door", point.transform).AddComponent<Animator>();
			Builder.Object("Dust", point.transform).SetActive(false);
		}
		spawns.AddComponent<ZombieSpawner>().guy = false;
		var waves = spawns.AddComponent<WaveManager>();
		// A roll at or above chanceGuySpown spawns around the human; level 4's zombies all come out of its doors.
		waves.chanceGuySpown = index == 4 ? 101 : 70;
		waves.MaxNumOfZombie = 12;
		var list = new List<WaveManager.BonusesConfig>
		{
			Wave(3, 10, zombies, 1, 0, 0),
			Wave(5, 15, zombies, 3, 1, 0),
			Wave(6, 15, zombies, 2, 2, 1),
		};
		Set(waves, "_Waves", list);
	}

	/// A wave of count zombies over time seconds, each prefab with its chance weight.
	static WaveManager.BonusesConfig Wave(int count, float time, GameObject[] zombies, params int[] chances)
	{
		var wave = new WaveManager.BonusesConfig(count, time);
		var kinds = zombies.Select((z, i) => new WaveManager.BonusesConfig.ZombiesConfig(z, chances[i])).ToList();
		Set(wave, "_Zombies", kinds);
		return wave;
	}

	/// The level's sounds, power-ups (boxes, goat, kitten places, slow motion), popup switcher and pickups.
	static void Managers(UIGameResources res)
	{
		var audio = Builder.Object("GameAudioManager").AddComponent<GameAudioManager>();
		audio._audioSources = new[] { "Zombie", "Human", "Dying", "Goat", "Warning" }.Select(n => Builder.Object(n, audio.transform).AddComponent<AudioSource>()).ToArray();
		audio._zombieAttackClips = Clips("ZombieAttack", 2);
		audio._zombieApearSpeakSound = Clips("ZombieSpeak", 2);
		audio._zombieClips = Clips("Zombie", 3);
		audio._zombieDyingClips = Clips("ZombieDying", 2);
		audio._maleGruntHurt = Clips("Grunt", 2);
		audio._humanClips = Clips("Human", 2);
		audio._dyingClips = Clips("Dying", 1);
		audio._goatHitClips = Clips("GoatHit", 1);
		audio._pussycatClips = Clips("Pussycat", 1);
		audio._powerUpClips = new[] { "AddAmmo", "PowerUp", "Goat" }.Select(n => new AudioClip { name = n }).ToArray();
		audio._gameClip = Clips("LevelMusic", 2);

		var powerUps = Builder.Object("PowerUpsManager").AddComponent<PowerUpsManager>();
		powerUps.CreatureDeath = Engine.BuildAsset(() => new GameObject("CreatureDeath"));
		powerUps.KittenPos = new List<Vector3> { new Vector3(-1, 0, 8), new Vector3(1, 0, 8) };
		GameObject boxes = Builder.Object("PowerUpBoxes");
		for (int i = 0; i < 3; i++)
		{
			GameObject box = Builder.Object("PowerUpBox" + i, boxes.transform);
			box.transform.position = new Vector3(-6 + 6 * i, 0, 18);
			box.AddComponent<MeshRenderer>();
			box.AddComponent<BoxCollider>();
			box.AddComponent<DestroyPowerUpBox>().Materials = new[] { "Kitten", "Goat", "BulletTime" }.Select(n => new Material { name = n }).ToList();
			box.SetActive(false);
			res.PowerUpBox.Add(box);
		}
		res.Goat = Goat();
		GameObject goatPoint = Builder.Object("GoatPoint");
		goatPoint.tag = "Point";
		goatPoint.transform.position = new Vector3(30, 0, 0);

		Builder.Object("UIPopupManager").AddComponent<UIPopupManager>();
		res.PickupSlomo = Builder.Object("PickupSlomo");
		res.PickupSlomo.AddComponent<vp_SlomoPickup>();
		res.PickupAmmo = Point(null, "PickupAmmo", 0, 12);
		res.PickupPistolAmmoLoot = Engine.BuildAsset(() => new GameObject("PistolAmmoLoot"));
	}

	static AudioClip[] Clips(string name, int count)
	{
		return Enumerable.Range(0, count).Select(i => new AudioClip { name = name + i }).ToArray();
	}

	/// The goat power-up, waiting hidden: its model (child 0) with the Animator, the agent it runs with once landed.
	static GameObject Goat()
	{
		GameObject goat = Builder.Object("Goat");
		Builder.Object("GoatModel", goat.transform).AddComponent<Animator>();
		goat.AddComponent<BoxCollider>();
		goat.AddComponent<NavMeshAgent>().enabled = false;
		var script = goat.AddComponent<Goat>();
		script.Radius = 4;
		script.Damage = 1;
		script.particles = new[] { Engine.BuildAsset(() => new GameObject("GoatLandDust")), Engine.BuildAsset(() => new GameObject("GoatLandSnow")) };
		goat.SetActive(false);
		return goat;
	}

	// ---- Prefabs ----

	/// The human, "guy_new" (tag "Human", his colliders too): he runs between the beacons on his agent; zombies spawn around him too (his
	/// ZombieSpawner); FreandlyFire takes their hits. Components come in the order his scripts' Start reads them.
	static GameObject Human()
	{
		GameObject guy = new GameObject("guy_new");
		guy.tag = "Human";
		var agent = guy.AddComponent<NavMeshAgent>();
		agent.speed = 5;
		var animator = guy.AddComponent<Animator>();
		AudioSource[] sources = Enumerable.Range(0, 4).Select(i => guy.AddComponent<AudioSource>()).ToArray();
		var human = guy.AddComponent<HumanBehaviour>();
		guy.AddComponent<FreandlyFire>().MaxHealth = 100;
		human._guyAudioSrcs = sources;
		Set(human, "_navAgent", agent);
		Set(human, "_animator", animator);
		human.Mesh = Builder.Object("Mesh", guy.transform);
		human.MeshDead = Builder.Object("MeshDead", guy.transform);
		Set(human, "_animatorDead", human.MeshDead.AddComponent<Animator>());
		human.MeshDead.SetActive(false);
		human.col1 = Collider("Body", guy.transform, new Vector3(0, 0.9f, 0), new Vector3(0.6f, 1.8f, 0.6f));
		human.col2 = Collider("BodyTired", guy.transform, new Vector3(0, 0.7f, 0), new Vector3(0.6f, 1.4f, 0.6f));
		human.col2.enabled = false;
		BoxCollider detector = Collider("Detector", guy.transform, new Vector3(0, 0.9f, 0), new Vector3(1, 1.8f, 1));
		detector.isTrigger = true;
		detector.gameObject.AddComponent<DetectTrigger>();
		foreach (Collider part in new Collider[] { human.col1, human.col2, detector }) part.tag = "Human";
		human.cenzureTrigger = Builder.Object("CenzureTrigger", guy.transform);
		human.cenzureTrigger.AddComponent<SphereCollider>().isTrigger = true;
		human.cenzureTrigger.AddComponent<CenzureTrigger>().zombieKillHeroSound = new AudioClip { name = "ZombieKillsHero", length = 2 };
		human.cenzureTrigger.SetActive(false);
		Set(human, "_humanMinimapMark", Builder.Object("MinimapMark", guy.transform).AddComponent<SpriteRenderer>());
		human.adrenaline = new GameObject("Adrenaline");
		human.DastPart = new GameObject[0];
		Builder.Object("Info Pivot", guy.transform).transform.localPosition = new Vector3(0, 2.2f, 0);
		GameObject kitten = Builder.Object("Kitten", guy.transform);
		kitten.AddComponent<Kitten>();
		kitten.SetActive(false);
		GameObject spawner = Builder.Object("ZombieSpawner", guy.transform);
		foreach (var p in new[] { new Vector2(-12, 6), new Vector2(12, 6), new Vector2(0, 16) }) Point(spawner.transform, "GuyZombieSpawn", p.x, p.y);
		spawner.AddComponent<ZombieSpawner>();
		return guy;
	}

	static BoxCollider Collider(string name, Transform parent, Vector3 center, Vector3 size)
	{
		var box = Builder.Object(name, parent).AddComponent<BoxCollider>();
		box.center = center;
		box.size = size;
		return box;
	}

	/// A zombie of the type: its body (a sphere collider, gone at death), a "head" collider tagged "Zombie" (headshots, the
	/// laser's cut), limbs and body tagged for the laser, its agent, two sounds (dying, spawn voice), the radar mark, the
	/// health bar, the burning mesh (FireMesh) and the effects its death and the laser show.
	static GameObject Zombie(ZombieType type)
	{
		GameObject zombie = new GameObject("Zombie" + type);
		zombie.tag = "Zombie";
		zombie.AddComponent<Animator>();
		var agent = zombie.AddComponent<NavMeshAgent>();
		agent.speed = type == ZombieType.HARD ? 1.2f : 1.6f;
		agent.stoppingDistance = 1.2f;
		var body = zombie.AddComponent<SphereCollider>();
		body.center = new Vector3(0, 1, 0);
		zombie.AddComponent<AudioSource>();
		zombie.AddComponent<AudioSource>();
		var health = zombie.AddComponent<DamageToZombie>();
		health.MaxHealth = ZombieHealth[(int)type];
		health.healthBar = Builder.Object("HealthBar", zombie.transform).transform;
		var radar = zombie.AddComponent<RadarPointForZombie>();
		radar.radarObject = Builder.Object("RadarPoint", zombie.transform);
		var behaviour = zombie.AddComponent<ZombieBehaviour>();
		behaviour.Type = type;
		behaviour.attackDamage = 5;
		behaviour.AllMesh = Builder.Object("AllMesh", zombie.transform);
		behaviour.AllMesh.AddComponent<SkinnedMeshRenderer>();
		behaviour._Body = Part(zombie, "Body", "ZombieBody", new Vector3(0, 1.1f, 0));
		behaviour.head = Part(zombie, "head", "Zombie", new Vector3(0, 1.75f, 0));
		behaviour.rHand = Part(zombie, "RightHand", "ZombieHandR", new Vector3(0.35f, 1.1f, 0));
		behaviour.lHand = Part(zombie, "LeftHand", "ZombieHandL", new Vector3(-0.35f, 1.1f, 0));
		behaviour.rLeg = Part(zombie, "RightLeg", "ZombieLegR", new Vector3(0.15f, 0.4f, 0));
		behaviour.lLeg = Part(zombie, "LeftLeg", "ZombieLegL", new Vector3(-0.15f, 0.4f, 0));
		behaviour.MeshFire = Builder.Object("MeshFire", zombie.transform);
		behaviour.MeshFire.AddComponent<FireMesh>();
		Builder.Object("ZombieOnTheGroundFire (1)", behaviour.MeshFire.transform).SetActive(false);
		behaviour.MeshFire.SetActive(false);
		behaviour.MeshExplosion = Hidden(zombie, "MeshExplosion");
		behaviour.SpownPart = Hidden(zombie, "SpawnDust");
		behaviour.Rig = Builder.Object("Rig", zombie.transform);
		behaviour.HeadParticle = Smoke(zombie, "HeadSmoke");
		behaviour.BodyParticle = Smoke(zombie, "BodySmoke");
		behaviour.leftHandParticle = Smoke(zombie, "LeftHandSmoke");
		behaviour.rightHandParticle = Smoke(zombie, "RightHandSmoke");
		behaviour.leftLegParticle = Smoke(zombie, "LeftLegSmoke");
		behaviour.rightLegParticle = Smoke(zombie, "RightLegSmoke");
		behaviour._newMaterial = new Material { name = "Purified" };
		behaviour.textureInLevel2 = new Texture2D(2, 2) { name = "ZombieCity" };
		return zombie;
	}

	static GameObject Part(GameObject zombie, string name, string tag, Vector3 position)
	{
		GameObject part = Builder.Object(name, zombie.transform);
		part.tag = tag;
		part.transform.localPosition = position;
		part.AddComponent<BoxCollider>().size = Vector3.one * 0.3f;
		return part;
	}

	static GameObject Hidden(GameObject parent, string name)
	{
		GameObject go = Builder.Object(name, parent.transform);
		go.SetActive(false);
		return go;
	}

	static ParticleSystem Smoke(GameObject zombie, string name)
	{
		var smoke = Hidden(zombie, name).AddComponent<ParticleSystem>();
		smoke.emissionRate = 20;
		return smoke;
	}

	/// The laser (it cuts off the zombie parts it meets) or the flame (it sets them on fire) for time seconds: a trigger with
	/// the beam (child 0) and the fire's particles (child 1).
	static GameObject Laser(string name, bool flame, float time)
	{
		GameObject shot = new GameObject(name);
		var volume = shot.AddComponent<BoxCollider>();
		volume.isTrigger = true;
		volume.size = Vector3.one * 0.4f;
		var laser = shot.AddComponent<LaserTime>();
		laser.flame = flame;
		laser.timeLaser = time;
		laser.collider = volume;
		laser.flameclip = new AudioClip { name = name };
		laser.Plasma = Builder.Object("Plasma", shot.transform);
		Builder.Object("Particles", shot.transform).AddComponent<ParticleSystem>();
		return shot;
	}

	/// A can of holy water: it purifies the zombie it lands on and bursts.
	static GameObject SodaCan()
	{
		GameObject can = new GameObject("Soda_geo");
		var volume = can.AddComponent<BoxCollider>();
		volume.isTrigger = true;
		volume.size = Vector3.one * 0.3f;
		can.AddComponent<SodaBullet>().expParticle = new GameObject("SodaBurst");
		return can;
	}

	/// A signal beacon (tag "Signal"): the human activates it by standing at it.
	static GameObject Beacon(string name)
	{
		GameObject beacon = new GameObject(name);
		beacon.tag = "Signal";
		beacon.AddComponent<BoxCollider>().isTrigger = true;
		beacon.AddComponent<ActivateSignals>();
		return beacon;
	}

	// ---- In the menu scene: the level buttons and the loading screen ----

	/// The level choice's buttons (TimerForButton: the level's best time, a click starts it) and the menu's loading screen.
	public static void MenuParts(UIResources res)
	{
		foreach (int level in MenuLevels)
		{
			Button button = Builder.Widget<Button>("Level" + level + "_Btn", res.SelectLevelScreenPrefab.transform);
			button.GetComponentInChildren<Text>(true).text = "LEVEL " + level;
			var timer = button.gameObject.AddComponent<TimerForButton>();
			timer.id = level;
			timer._text = Builder.Widget<Text>("Time", button.transform);
			button.onClick.AddListener(timer.ButtonClicked);
		}
		Builder.Add<RandLoadScreen>(res.LoadScreen);
		res.LoadScreen.SetActive(false);
	}

	// ---- Played by hand (the host's "play N") ----

	/// From the main menu: opens the level choice with PLAY, clicks level's button, and once the HUD shows plays seconds of real
	/// time with the fire button held (unless idle), aiming at the nearest zombie's head (at the sky when there is none);
	/// prints the HUD's texts every 10 s, and the game-over screen's texts when the human's death ends the game.
	public static void Play(int level, float seconds, bool idle = false)
	{
		UIResources.Instance.MainMenuScreenPrefab.transform.Find("Play_Btn").GetComponent<Button>().onClick.Invoke();
		UIResources.Instance.SelectLevelScreenPrefab.transform.Find("Level" + level + "_Btn").GetComponent<Button>().onClick.Invoke();
		Engine.RunFrame(1f / 30);
		foreach (Text tip in UIResources.Instance.LoadScreen.GetComponentsInChildren<Text>()) System.Console.WriteLine("Loading: " + tip.text.Trim().Replace('\n', ' '));
		if (!Engine.RunUntil(() => Application.loadedLevel == level && UIGameResources.Instance.GameScreen.gameObject.activeInHierarchy, 100))
		{
			System.Console.Error.WriteLine("The level did not start.");
			return;
		}
		System.Console.WriteLine("Level " + Application.loadedLevelName + ", screen " + UIStateManager.Instance.CurrentState);
		var fire = UIGameResources.Instance.GameScreen.transform.Find("TouchControls/Fire").gameObject;
		if (!idle) fire.GetComponent<EventTrigger>().Raise(EventTriggerType.PointerDown, null);
		var clock = System.Diagnostics.Stopwatch.StartNew();
		for (int frame = 1; frame <= seconds * 30; frame++)
		{
			ZombieBehaviour target = Object.FindObjectsOfType<ZombieBehaviour>().Where(z => !z.dead)
				.OrderBy(z => Vector3.Distance(z.transform.position, UIGameResources.Instance.Player.position)).FirstOrDefault();
			Transform eye = Camera.main.transform;
			AimAt(target != null ? target.head.transform.position : eye.position + UIGameResources.Instance.Player.forward * 10 + Vector3.up * 10);
			Engine.RunFrame(1f / 30);
			if (LevelParts.Over(frame / 30f)) break;
			if (frame % 300 == 0)
				System.Console.WriteLine(string.Format("{0,3} s: ", frame / 30) + string.Join(", ", Program.ScreenTexts().Where(t => t.StartsWith("GameScreen/")).Select(t => t.Substring(11)).ToArray()));
			int wait = (int)(frame * 1000 / 30f - clock.ElapsedMilliseconds);
			if (wait > 0) System.Threading.Thread.Sleep(wait);
		}
		fire.GetComponent<EventTrigger>().Raise(EventTriggerType.PointerUp, null);
		System.Console.WriteLine("Kills " + (PlayerDataManager.Instance.Kills - PlayerStatsBehaviour.Instance.kills) + ", cash reward " + PlayerStatsBehaviour.Instance.cashReward
			+ ", energy " + PlayerDataManager.Instance.Energy + ", zombies now " + UIGameResources.Instance.ZombiesSpawns.GetComponent<WaveManager>().countAllZombie);
	}

	/// Turns the player's view to a point, as the player's aiming would.
	public static void AimAt(Vector3 point)
	{
		var camera = Object.FindObjectOfType<vp_FPCamera>();
		Vector3 d = point - camera.transform.position;
		float flat = Mathf.Sqrt(d.x * d.x + d.z * d.z);
		camera.Angle = new Vector2(-Mathf.Atan2(d.y, flat) * Mathf.Rad2Deg, Mathf.Atan2(d.x, d.z) * Mathf.Rad2Deg);
	}
}
