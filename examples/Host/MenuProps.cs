// The host's part: the rest of the menu scene as its scene file holds it: the menu sounds, the settings sliders with their
// segment buttons, the main menu's buttons (Clicker) and the scene's small helper scripts.
using System.Reflection;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

public static class MenuProps
{
	public static readonly string[] SliderNames = { "Music", "Sound", "SFX", "SENSITIVITY" };

	public static void Build(UIResources res, GameObject mainCamera)
	{
		Builder.Object("EventSystem").AddComponent<EventSystem>();
		var audio = MainAudioManager.Instance ?? Object.FindObjectOfType<MainAudioManager>();
		typeof(MainAudioManager).GetField("_gameMenuClips", BindingFlags.NonPublic | BindingFlags.Instance)
			.SetValue(audio, new[] { new AudioClip { name = "Click" }, new AudioClip { name = "Error" } });
		audio.backSource.loop = true;

		foreach (string name in SliderNames) Slider(res.Options.transform, name);

		var clicker = Builder.Add<Clicker>(res.MainMenuScreenPrefab);
		// The tutorial, from the level choice (it ends there) and from the options (it ends back in them).
		Button tutorial = Builder.Widget<Button>("Tutorial_Btn", res.SelectLevelScreenPrefab.transform);
		tutorial.GetComponentInChildren<Text>(true).text = "TUTORIAL";
		tutorial.onClick.AddListener(clicker.OpenTutorialChangeLevel);
		tutorial = Builder.Widget<Button>("Tutorial_Btn", res.Options.transform);
		tutorial.GetComponentInChildren<Text>(true).text = "TUTORIAL";
		tutorial.onClick.AddListener(clicker.OpenTutorialOptions);
		Button play = Opens(res.MainMenuScreenPrefab, "Play_Btn", "PLAY", UIStateManager.UIState.LevelSelect, res.SelectLevelScreenPrefab);
		var playLabel = Builder.Add<ButtonPressed>(play.transform.GetChild(0).gameObject);
		Pointer(play.gameObject, () => playLabel.ChangeColor(true), () => { playLabel.ChangeColor(false); playLabel.Unholded(); });
		Opens(res.MainMenuScreenPrefab, "Shop_Btn", "SHOP", UIStateManager.UIState.Shop, res.ShopScreenPrefab);
		Opens(res.MainMenuScreenPrefab, "Profile_Btn", "PROFILE", UIStateManager.UIState.Profile, res.ProfileScreenPrefab);
		Opens(res.MainMenuScreenPrefab, "Achievements_Btn", "ACHIEVEMENTS", UIStateManager.UIState.Achievements, res.AchievementsScreenPrefab);
		// The options popup over the main menu, closed by its Close button (back to the main menu) or Escape.
		Button options = Builder.Widget<Button>("Options_Btn", res.MainMenuScreenPrefab.transform);
		options.GetComponentInChildren<Text>(true).text = "OPTIONS";
		options.onClick.AddListener(() =>
		{
			MenuEntry();
			res.Options.SetActive(true);
			UIStateManager.Instance.AH_OptionsPopUp(true);
		});
		Builder.Widget<Button>("Close_Btn", res.Options.transform).onClick.AddListener(() => UIStateManager.Instance.StateMainMenu());
		Button quit = Builder.Widget<Button>("Quit_Btn", res.ExitPopUp.transform);
		quit.GetComponentInChildren<Text>(true).text = "QUIT";
		quit.onClick.AddListener(clicker.Quit);
		var quitPressed = Builder.Add<UniButtonPressed>(quit.gameObject);
		quitPressed.pressedColor = Color.yellow;
		Pointer(quit.gameObject, quitPressed.PressButton, quitPressed.UnpressButton);
		Image badge = Builder.Widget<Image>("New_Badge", res.MainMenuScreenPrefab.transform);
		Builder.Widget<Text>("Text", badge.transform).text = "NEW";
		Builder.Add<Blinker_TimescaleIndep>(badge.gameObject).blinkTime = 0.5f;
		Text fps = Builder.Widget<Text>("FPS", res.canvas);
		Builder.Add<HUDFPS>(fps.gameObject);
		Builder.Add<CanvasAddCam>(res.canvas.gameObject);

		GameObject sky = Builder.Object("Sky");
		Builder.Add<CameraRotate>(sky).speedy = 0.05f;
		GameObject moon = Builder.Object("Moon", sky.transform);
		moon.transform.position = new Vector3(-200, 150, 400);
		Builder.Add<BillboardMoon>(moon).cam = mainCamera;
		Builder.Add<FadeInAudio>("AudioFade").fade = 1;
		var sprinkler = Builder.Add<SprinklerAudio>("Sprinkler");
		sprinkler.fadeSpeed = 1;
		sprinkler.audioStart.clip = new AudioClip { name = "SprinklerStart", length = 0.5f };
		sprinkler.audioLoop.clip = new AudioClip { name = "SprinklerLoop" };
		GameObject sparks = Builder.Object("Sparks");
		Builder.Object("Spark", sparks.transform).AddComponent<ParticleSystem>();
		Builder.Add<DemoReactivator>(sparks);
		Builder.Add<DestroyGo>("Intro_Smoke").Time = 2;
		GameObject props = Builder.Object("Props");
		GameObject crate = Builder.Object("Crate", props.transform);
		crate.AddComponent<MeshRenderer>();
		crate.AddComponent<BoxCollider>();
		crate.transform.position = new Vector3(0, 0, -5);
		var meshes = Builder.Add<DestroyChildrenMeshes>("PropsColliders");
		meshes.props = props;
		meshes.parent_ = meshes.transform;
	}

	/// A button that opens a screen as the scene's inspector calls do: the state change, then its history entry (the screen
	/// left hidden, the one opened shown), so Back and Escape return.
	public static Button Opens(GameObject from, string name, string text, UIStateManager.UIState state, GameObject screen)
	{
		Button button = Builder.Widget<Button>(name, from.transform);
		button.GetComponentInChildren<Text>(true).text = text;
		button.onClick.AddListener(() =>
		{
			if (from == UIResources.Instance.MainMenuScreenPrefab) MenuEntry();
			UIStateManager.Instance.ChangeState(state);
			UIStateManager.Instance.AddToHistory(new[] { from, screen }, new[] { false, true }, state);
		});
		return button;
	}

	/// The main menu's own history entry, as Escape records it there, beneath what a main-menu button opens.
	static void MenuEntry()
	{
		UIResources res = UIResources.Instance;
		UIStateManager.Instance.AddToHistory(new[] { res.MainMenuScreenPrefab, res.PlayerPrefab, res.TopMenuScreenPrefab }, new[] { true, true, true }, UIStateManager.UIState.MainMenu);
	}

	/// The pointer down and up entries of an object's EventTrigger.
	static void Pointer(GameObject go, System.Action down, System.Action up)
	{
		var trigger = go.AddComponent<EventTrigger>();
		trigger.triggers.Add(LevelScene.Entry(EventTriggerType.PointerDown, down));
		trigger.triggers.Add(LevelScene.Entry(EventTriggerType.PointerUp, up));
	}

	/// A stepped slider named after its setting: child 0 its back with a button for each quarter step, children 1 to 4
	/// its segments.
	public static void Slider(Transform options, string name)
	{
		GameObject parent = GameObject.CreateUI(name, options);
		GameObject slider = GameObject.CreateUI("Slider", parent.transform);
		GameObject back = GameObject.CreateUI("Back", slider.transform);
		for (int i = 1; i <= 4; i++) Builder.Widget<Image>("Part" + i, slider.transform);
		var script = Builder.Add<SoundSliders>(slider);
		for (int i = 0; i <= 4; i++)
		{
			float value = i * 0.25f;
			Builder.Widget<Button>("Step" + i, back.transform).onClick.AddListener(() => script.DrawPart(value));
		}
	}
}
