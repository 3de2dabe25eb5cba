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
		Button play = Builder.Widget<Button>("Play_Btn", res.MainMenuScreenPrefab.transform);
		play.GetComponentInChildren<Text>(true).text = "PLAY";
		Builder.Add<ButtonPressed>(play.transform.GetChild(0).gameObject);
		Button shop = Builder.Widget<Button>("Shop_Btn", res.MainMenuScreenPrefab.transform);
		shop.GetComponentInChildren<Text>(true).text = "SHOP";
		shop.onClick.AddListener(() =>
		{
			UIStateManager.Instance.ChangeState(UIStateManager.UIState.Shop);
			UIStateManager.Instance.AddToHistory(new[] { res.MainMenuScreenPrefab, res.ShopScreenPrefab }, new[] { false, true }, UIStateManager.UIState.Shop);
		});
		Button quit = Builder.Widget<Button>("Quit_Btn", res.ExitPopUp.transform);
		quit.GetComponentInChildren<Text>(true).text = "QUIT";
		quit.onClick.AddListener(clicker.Quit);
		Builder.Add<UniButtonPressed>(quit.gameObject).pressedColor = Color.yellow;
		Image badge = Builder.Widget<Image>("New_Badge", res.MainMenuScreenPrefab.transform);
		Builder.Widget<Text>("Text", badge.transform).text = "NEW";
		Builder.Add<Blinker_TimescaleIndep>(badge.gameObject).blinkTime = 0.5f;
		Text fps = Builder.Widget<Text>("FPS", res.canvas);
		Builder.Add<HUDFPS>(fps.gameObject);
		Builder.Add<CanvasAddCam>(res.canvas.gameObject);

		GameObject sky = Builder.Object("Sky");
		Builder.Add<CameraRotate>(sky).speedy = 0.05f;
		Builder.Add<BillboardMoon>(Builder.Object("Moon", sky.transform)).cam = mainCamera;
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
