/*
 * Plays the tutorial scene through its UI. Tutorial, Part and Say look up the Tutorial object and
 * its parts again on each read, so they work once the scene has loaded. Click presses a button and
 * runs one frame. OpenTutorial waits up to 20 frames for level 3 and the intro pages, and Drag
 * presses the intro scrollbar, sets its value and releases it. One test walks every guided step
 * from the level choice and back; the other skips from the options and returns there.
 */
using System.Linq;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;
using Xunit;

/// The tutorial (scene 3), opened from the menu's tutorial buttons.
public class TutorialTests : LevelWorld
{
	static Transform Tutorial { get { return GameObject.Find("Tutorial").transform; } }
	static GameObject Part(string path) { return Tutorial.Find(path).gameObject; }
	static string Say { get { return Part("TextPanel/Text").GetComponent<Text>().text; } }

	static void Click(string path)
	{
		Part(path).GetComponent<Button>().onClick.Invoke();
		Engine.RunFrame(0.05f);
	}

	/// From the menu screen's Tutorial button until the intro pages show, paused.
	static void OpenTutorial(GameObject screen)
	{
		screen.transform.Find("Tutorial_Btn").GetComponent<Button>().onClick.Invoke();
		Assert.True(Engine.RunUntil(() => Application.loadedLevel == 3 && GameObject.Find("Tutorial") != null && Part("Intro").activeSelf, 20, 0.05f));
		Engine.RunFrames(2, 0.05f);
	}

	/// Drags the intro pages to value and lets go, then a second for the snap.
	static Scrollbar Drag(float value)
	{
		var trigger = Part("Intro").GetComponent<EventTrigger>();
		trigger.Raise(EventTriggerType.PointerDown, null);
		Part("Intro").GetComponent<Scrollbar>().value = value;
		trigger.Raise(EventTriggerType.PointerUp, null);
		Engine.RunFrames(20, 0.05f);
		return Part("Intro").GetComponent<Scrollbar>();
	}

	[Fact]
	public void FromTheLevelChoiceTheTutorialShowsItsStepsWithTimeHeldAndEndsInTheLevelChoice()
	{
		StartToMenu();
		ShopUi.Menu("Play_Btn");
		OpenTutorial(UIResources.Instance.SelectLevelScreenPrefab);
		// On opening, time is frozen, and the HUD, the CONTROL-FREAK object and the fire control
		// are hidden.
		Assert.Equal("Level3", Application.loadedLevelName);
		Assert.Equal(0, Time.timeScale);
		Assert.False(Hud.gameObject.activeSelf);
		Assert.False(GameObject.Find("CONTROL-FREAK") != null);
		Assert.False(Hud.transform.Find("TouchControls/Fire").gameObject.activeSelf);

		// The intro pages snap to the nearest page when let go (the first too, and a drag after it holds); PLAY shows on the
		// last, SKIP until it.
		Assert.Equal(1, Drag(0.9f).value);
		// 0.9 snaps to 1, 0.7 snaps to 0.75, and 0.12 snaps to the last page at 0.001. On that
		// page Skip gives way to Play, whose image is almost opaque at alpha 0.995.
		Assert.Equal(0.75f, Drag(0.7f).value, 3);
		Assert.True(Part("Intro/Skip_Btn").activeSelf);
		Assert.False(Part("Intro/Play_Btn").activeSelf);
		Assert.Equal(0.001f, Drag(0.12f).value, 3);
		Assert.False(Part("Intro/Skip_Btn").activeSelf);
		Assert.True(Part("Intro/Play_Btn").activeSelf);
		Assert.Equal(0.995f, Part("Intro/Play_Btn").GetComponent<Image>().color.a, 3);

		// PLAY: time runs while the zombies spawn, then stops for the guided steps.
		Click("Intro/Play_Btn");
		// PLAY starts time and enables the human's behaviour while zombies spawn. Within 200
		// frames time must stop again, which disables the behaviour and shows the first step with
		// three blinking markers.
		Assert.Equal(1, Time.timeScale);
		Assert.Equal("PLEASE WAIT\nWHILE ZOMBIES ARE SPAWNING...", Say);
		var dan = UIGameResources.Instance.Human.GetComponent<HumanBehaviour>();
		Assert.True(dan.enabled);
		Assert.True(Engine.RunUntil(() => Time.timeScale == 0, 200, 0.05f));
		Assert.False(dan.enabled);
		Assert.StartsWith("THIS IS DAN.", Say);
		Assert.True(Hud.gameObject.activeSelf);
		Assert.True(Hud.transform.Find("TouchControls/Fire").gameObject.activeSelf);
		var markers = Object.FindObjectsOfType<lookAtPlayer>();
		Assert.Equal(3, markers.Length);
		Assert.True(markers.All(m => m.blinking));

		// The next step stops the markers blinking and points at the beacons. Over six frames of
		// 0.15 s the beacon switches between the Beacon and BeaconLit materials. The finger moves
		// off 0 but stays within -32.75 to 12.75, and the arrow pulses within 0.82 to 1.48.
		Click("First_Next_Btn");
		Assert.StartsWith("HE MUST ACTIVATE ALL 3 BEACONS", Say);
		Assert.False(markers.Any(m => m.blinking));
		Assert.True(Part("PointerBeacons").activeSelf);
		var beacon = GameObject.FindGameObjectsWithTag("BeaconMesh")[0].GetComponent<MeshRenderer>();
		var looks = Enumerable.Range(0, 6).Select(i => { Engine.RunFrame(0.15f); return beacon.material.name; }).Distinct().OrderBy(n => n);
		Assert.Equal(new[] { "Beacon", "BeaconLit" }, looks);
		var finger = (RectTransform)Part("PointerBeacons/Finger").transform;
		Assert.NotEqual(0, finger.anchoredPosition.y);
		Assert.InRange(finger.anchoredPosition.y, -20 - 85 * 0.15f, 85 * 0.15f);
		float pulse = Part("PointerBeacons/Arrow").transform.localScale.y;
		Assert.NotEqual(1, pulse);
		Assert.InRange(pulse, 1 - 0.18f, 1.3f + 0.18f);

		// Prev goes back to the first step, which then needs First_Next_Btn again before Next_Btn
		// can continue.
		Click("Prev_Btn");
		Assert.StartsWith("THIS IS DAN.", Say);
		Click("First_Next_Btn");
		Click("Next_Btn");
		Assert.StartsWith("DESTROY BONUS CRATES", Say);
		Assert.True(Part("PointerCrate").activeSelf);
		Click("Next_Btn");
		Assert.StartsWith("ZEUS", Say);
		// On the ZEUS step the Goat grows to 1.15 after 0.3 s and its pointer shows. Four steps
		// later it is back at 1, and within three 0.3 s frames the energy image blinks down to
		// alpha 0.5.
		Engine.RunFrame(0.3f);
		Assert.Equal(1.15f, Hud.Goat.transform.localScale.x, 2);
		Assert.True(Part("PointerZeus").activeSelf);
		for (int step = 5; step <= 8; step++) Click("Next_Btn");
		Assert.StartsWith("RUNNING MAKES DAN TIRED", Say);
		Assert.Equal(1, Hud.Goat.transform.localScale.x, 2);
		Assert.True(Enumerable.Range(0, 3).Any(i => { Engine.RunFrame(0.3f); return Hud.Energy.GetComponent<Image>().color.a == 0.5f; }));
		// Steps 9 to 12 lead to the hand screen. The next step shows the fire and zoom pointers,
		// and the last shows the end panel with time still stopped.
		for (int step = 9; step <= 12; step++) Click("Next_Btn");
		Assert.True(Part("HandScreen").activeSelf);
		Click("Next_Btn");
		Assert.StartsWith("AND FIRE AND AIM", Say);
		Assert.True(Part("PointerFire").activeSelf && Part("PointerZoom").activeSelf);
		Click("Next_Btn");
		Assert.True(Part("EndPanel").activeSelf);
		Assert.False(Part("TextPanel").activeSelf);
		Assert.Equal(0, Time.timeScale);

		// Continue restarts time and returns to level 0 with the level choice showing. The
		// ChangeLevel state must be set, CangeLevel cleared, and LevelsTime[0] still 0.
		Click("EndPanel/Continue_Btn");
		Assert.Equal(1, Time.timeScale);
		Assert.True(Engine.RunUntil(() => Application.loadedLevel == 0 && UIResources.Instance.SelectLevelScreenPrefab.activeInHierarchy, 300, 0.05f));
		Assert.Equal(UIStateManager.UIState.ChangeLevel, UIStateManager.Instance.CurrentState);
		Assert.False(GameStateManager.Instance.CangeLevel);
		Assert.Equal(0, PlayerDataManager.Instance.LevelsTime[0]);
		Assert.Empty(Engine.Exceptions);
	}

	[Fact]
	public void FromTheOptionsTheSkippedTutorialEndsInTheOptions()
	{
		StartToMenu();
		ShopUi.Menu("Options_Btn");
		// On a 2:1 phone the intro pages take the widest listed screen's padding.
		Screen.width = 1440;
		try { OpenTutorial(UIResources.Instance.Options); }
		finally { Screen.width = 1280; }
		Assert.Empty(Engine.Exceptions);
		// At a width of 1440 the pages' top padding is 0. The width is put back to 1280 even if
		// opening the tutorial throws.
		Assert.Equal(0, Part("Intro/Pages").GetComponent<VerticalLayoutGroup>().padding.top);
		Assert.True(GameStateManager.Instance.Options);
		// Skipping from the options restarts time and returns to level 0, with both the options
		// and the main menu showing and the Options flag cleared.
		Click("Intro/Skip_Btn");
		Assert.Equal(1, Time.timeScale);
		Assert.True(Engine.RunUntil(() => Application.loadedLevel == 0 && UIResources.Instance.Options.activeInHierarchy, 300, 0.05f));
		Assert.True(UIResources.Instance.MainMenuScreenPrefab.activeInHierarchy);
		Assert.False(GameStateManager.Instance.Options);
		Assert.Empty(Engine.Exceptions);
	}
}
