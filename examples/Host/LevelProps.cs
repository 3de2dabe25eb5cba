// The host's part: a level's smaller props, as its scene file would hold them: the sky's moon, the arrow and health bar
// over the human on the HUD (with the level's UIResources, which gives them the canvas and takes the cash and gold texts),
// a barricade that moves zombies out of it and shows its health, a zombie lying by the tower, and the wave editor's panel.
using UnityEngine;
using UnityEngine.UI;

public static class LevelProps
{
	public static void Build(UIGameResources res)
	{
		Transform camera = res.Player.GetComponentInChildren<Camera>().transform;
		GameObject sky = Builder.Object("Sky");
		GameObject moon = Builder.Object("Moon", sky.transform);
		moon.transform.position = new Vector3(-200, 150, 400);
		moon.AddComponent<BillboardMoon>().cam = camera.gameObject;

		GameScreen hud = res.GameScreen;
		var canvas = (RectTransform)hud.transform.parent.parent;
		canvas.sizeDelta = new Vector2(Screen.width, Screen.height);
		var ui = new GameObject("UIResources").AddComponent<UIResources>();
		ui.canvas = canvas;
		ui.CashText = res.Money.GetComponent<Text>();
		ui.GoldText = res.Gold.GetComponent<Text>();
		GameObject pointer = GameObject.CreateUI("HumanArrow", hud.transform);
		var arrow = pointer.AddComponent<Arrow>();
		arrow.arrow = Builder.Widget<Image>("Arrow", pointer.transform).transform;
		arrow.arrowLeft = Builder.Widget<Image>("ArrowLeft", pointer.transform).gameObject;
		arrow.arrowRight = Builder.Widget<Image>("ArrowRight", pointer.transform).gameObject;
		arrow.HelthBarTrans = res.HealthBar.transform;
		foreach (Transform child in pointer.transform) child.gameObject.SetActive(false);
		res.HealthBar.SetActive(false);

		// Behind the player's tower, off the zombies' ways: a zombie that gets into it is moved on along its forward.
		GameObject barricade = Builder.Object("Barricade");
		barricade.transform.position = new Vector3(25, 0, -15);
		barricade.AddComponent<BoxCollider>().size = new Vector3(6, 2, 3);
		barricade.AddComponent<Rigidbody>().isKinematic = true;
		barricade.AddComponent<MoveZombieToFreeZone>();
		barricade.AddComponent<HealthBar>();
		GameObject bar = Builder.Object("HelthBar", barricade.transform);
		bar.transform.localPosition = new Vector3(0, 2.5f, 0);
		bar.AddComponent<MeshRenderer>();
		barricade.AddComponent<DamageReceiver>().Health = 100;

		// A zombie lying low by the tower (it never gets up): shot dead it leaves the wave's count, and goes once out of view.
		GameObject lying = Builder.Object("LyingZombie");
		lying.transform.position = new Vector3(8, 0, -4);
		lying.AddComponent<BoxCollider>().size = new Vector3(0.6f, 0.4f, 1.8f);
		lying.AddComponent<MeshRenderer>();
		lying.AddComponent<AudioSource>();
		lying.AddComponent<AudioSource>();
		lying.AddComponent<DamageToZombie>().MaxHealth = LevelScene.ZombieHealth[0];
		lying.AddComponent<ZobmieDeath>();

		// The wave editor, a developer's panel: hidden in play.
		WaveEditor.Build(res, canvas);
		res.ZombieWaveCreator.SetActive(false);
	}
}
