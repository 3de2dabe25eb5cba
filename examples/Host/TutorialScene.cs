// The host's part: what scene 3, the tutorial, holds besides a level's objects: TutorialStates with its panels (the intro
// pages that TutorialScroll snaps, the step text, Next, Prev and Continue), the pointers (an arrow and a finger each) and the
// two hands it shows, the touch-control rig it hides, the bonus crate it blinks, and on the beacons the mesh and marker
// that blink. Dan (the human) stops thinking once the guided steps begin (ComponentDesabler).
using System.Linq;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

public static class TutorialScene
{
	/// The pointers of TutorialStates.ArrowAndFinger, in its order.
	public static readonly string[] Pointers = { "Beacons", "Crate", "Energy", "Health", "Radar", "Zeus", "Smushball", "SlowTime", "Fire", "Zoom", "Weapon" };
	/// The seconds of game time before the guided steps (TutorialStates' two waits).
	public const float Wait = 7.3f;

	public static void Build()
	{
		var res = Object.FindObjectOfType<UIGameResources>();
		Builder.Object("CONTROL-FREAK");
		GameObject crate = Builder.Object("BonusCrate");
		crate.tag = "PowerUpMesh";
		crate.transform.position = new Vector3(0, 0, 18);
		crate.AddComponent<MeshRenderer>();
		foreach (GameObject beacon in GameObject.Find("SignalBeacons").GetComponent<SignalBeaconsSpowner>().prefSignalBeacon)
		{
			GameObject mesh = Builder.Object("Mesh", beacon.transform);
			mesh.tag = "BeaconMesh";
			mesh.AddComponent<MeshRenderer>();
			GameObject marker = Builder.Object("Marker", beacon.transform);
			marker.transform.localPosition = new Vector3(0, 4, 0);
			marker.AddComponent<SpriteRenderer>();
			marker.AddComponent<lookAtPlayer>();
		}
		res.Guy.AddComponent<ComponentDesabler>().secondsToDisable = Wait;

		GameScreen hud = res.GameScreen;
		Transform controls = hud.transform.Find("TouchControls");
		GameObject tutorial = GameObject.CreateUI("Tutorial", hud.transform.parent.parent);
		var states = tutorial.AddComponent<TutorialStates>();
		states.goatBTN = hud.Goat;
		states.smushBTN = hud.Cat;
		states.slowBTN = hud.Bullet;
		states.radar = res.Radar.gameObject;
		states.energy = hud.Energy;
		states.health = hud.Health;
		states.weapon = controls.Find("Reload_Btn").gameObject;
		states.fireBTN = controls.Find("Fire").gameObject;
		states.zoomBTN = controls.Find("Zoom").gameObject;
		states.signalBeacon.Add(new Material { name = "Beacon" });
		states.signalBeacon.Add(new Material { name = "BeaconLit" });
		states.beaconColor = Color.white;
		states.beaconColor1 = Color.red;

		states.buttons = new[] { Intro(tutorial.transform, states), null, null, null, null, null }.ToList();
		states.buttons[1] = Button(tutorial.transform, "First_Next_Btn", "NEXT", states.NexState);
		GameObject text = GameObject.CreateUI("TextPanel", tutorial.transform);
		Builder.Widget<Text>("Text", text.transform);
		states.buttons[2] = text;
		states.buttons[3] = Button(tutorial.transform, "Next_Btn", "NEXT", states.NexState);
		states.buttons[4] = Button(tutorial.transform, "Prev_Btn", "PREV", states.PrevState);
		GameObject end = GameObject.CreateUI("EndPanel", tutorial.transform);
		Builder.Widget<Text>("Text", end.transform).text = "YOU ARE READY. GOOD LUCK!";
		Button(end.transform, "Continue_Btn", "CONTINUE", states.ContinueBTN);
		states.buttons[5] = end;

		states.hand = Builder.Widget<Image>("Hand", tutorial.transform).gameObject;
		((RectTransform)states.hand.transform).anchoredPosition = new Vector2(-560, -260);
		states.handScreen = Builder.Widget<Image>("HandScreen", tutorial.transform).gameObject;
		((RectTransform)states.handScreen.transform).anchoredPosition = new Vector2(-300, 0);
		foreach (string name in Pointers)
		{
			GameObject pair = GameObject.CreateUI("Pointer" + name, tutorial.transform);
			Builder.Widget<Image>("Arrow", pair.transform).gameObject.AddComponent<moveCursorTutor>().isArrow = true;
			Builder.Widget<Image>("Finger", pair.transform).gameObject.AddComponent<moveCursorTutor>();
			states.ArrowAndFinger.Add(pair);
		}
		foreach (Transform child in tutorial.transform) child.gameObject.SetActive(false);
	}

	/// The intro pages on a scrollbar (1 the first page, 0 the last): dragged and let go they snap to a page; SKIP shows until
	/// the last page, PLAY (the tutorial's start) on it.
	static GameObject Intro(Transform parent, TutorialStates states)
	{
		GameObject intro = GameObject.CreateUI("Intro", parent);
		var scrollbar = intro.AddComponent<Scrollbar>();
		scrollbar.value = 1;
		var scroll = intro.AddComponent<TutorialScroll>();
		scroll.pages = Builder.Widget<VerticalLayoutGroup>("Pages", intro.transform);
		string[] pages = { "SAVE DAN", "ACTIVATE THE BEACONS", "BREAK THE BONUS CRATES", "USE THE POWER-UPS", "SHOOT THE ZOMBIES" };
		for (int i = 0; i < pages.Length; i++) Builder.Widget<Text>("Page" + i, scroll.pages.transform).text = pages[i];
		scroll.skipButton = Button(intro.transform, "Skip_Btn", "SKIP", states.ContinueBTN);
		scroll.skipButtonText = scroll.skipButton.GetComponentInChildren<Text>();
		scroll.playButton = Button(intro.transform, "Play_Btn", "PLAY", states.StartTutor);
		scroll.playButtonText = scroll.playButton.GetComponentInChildren<Text>();
		scroll.playButton.SetActive(false);
		scrollbar.onValueChanged.AddListener(value => scroll.CheckValues());
		var drag = intro.AddComponent<EventTrigger>();
		foreach (bool down in new[] { true, false })
		{
			var entry = new EventTrigger.Entry { eventID = down ? EventTriggerType.PointerDown : EventTriggerType.PointerUp };
			entry.callback.AddListener(data => scroll.ChangeState(down));
			drag.triggers.Add(entry);
		}
		return intro;
	}

	// ---- Played by hand (the host's "tutorial") ----

	/// From the main menu: PLAY, the level choice's Tutorial button, the intro pages dragged to the last, PLAY, then every step
	/// with its Next button (printing its text and the time scale), and Continue back to the level choice.
	public static void Play()
	{
		UIResources.Instance.MainMenuScreenPrefab.transform.Find("Play_Btn").GetComponent<Button>().onClick.Invoke();
		UIResources.Instance.SelectLevelScreenPrefab.transform.Find("Tutorial_Btn").GetComponent<Button>().onClick.Invoke();
		if (!Engine.RunUntil(() => Application.loadedLevel == 3 && GameObject.Find("Tutorial") != null, 100))
		{
			System.Console.Error.WriteLine("The tutorial did not start.");
			return;
		}
		Engine.RunFrames(3);
		Transform tutorial = GameObject.Find("Tutorial").transform;
		var pages = tutorial.Find("Intro").GetComponent<Scrollbar>();
		tutorial.Find("Intro").GetComponent<EventTrigger>().Raise(EventTriggerType.PointerDown, null);
		pages.value = 0.1f;
		tutorial.Find("Intro").GetComponent<EventTrigger>().Raise(EventTriggerType.PointerUp, null);
		Engine.RunFrames(30);
		System.Console.WriteLine(string.Format("Intro pages at {0:0.000}: SKIP {1}, PLAY {2}, time scale {3}", pages.value,
			tutorial.Find("Intro/Skip_Btn").gameObject.activeSelf, tutorial.Find("Intro/Play_Btn").gameObject.activeSelf, Time.timeScale));
		tutorial.Find("Intro/Play_Btn").GetComponent<Button>().onClick.Invoke();
		Engine.RunUntil(() => Time.timeScale == 0, 300);
		Text say = tutorial.Find("TextPanel/Text").GetComponent<Text>();
		for (int step = 1; step <= 14; step++)
		{
			Engine.RunFrames(10);
			string pointers = string.Join(" ", Pointers.Where(p => tutorial.Find("Pointer" + p).gameObject.activeSelf).ToArray());
			System.Console.WriteLine(string.Format("Step {0,2}: {1} [{2}] time scale {3}", step,
				say.gameObject.activeInHierarchy ? say.text.Replace('\n', ' ') : "(end panel)", pointers, Time.timeScale));
			Transform next = tutorial.Find(step == 1 ? "First_Next_Btn" : step == 14 ? "EndPanel/Continue_Btn" : "Next_Btn");
			next.GetComponent<Button>().onClick.Invoke();
		}
		Engine.RunUntil(() => Application.loadedLevel == 0 && UIResources.Instance.canvas.gameObject.activeSelf, 300);
		System.Console.WriteLine("Back in scene " + Application.loadedLevelName + ", screen " + UIStateManager.Instance.CurrentState);
	}

	static GameObject Button(Transform parent, string name, string label, UnityEngine.Events.UnityAction click)
	{
		Button button = Builder.Widget<Button>(name, parent);
		button.GetComponentInChildren<Text>(true).text = label;
		button.onClick.AddListener(click);
		return button.gameObject;
	}
}
