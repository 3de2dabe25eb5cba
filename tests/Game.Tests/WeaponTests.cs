/*
 * Plays level 1 with a primary weapon, or with a secondary put in place the way the weapon shop
 * leaves it, and drives fire, reload, zoom, weapon switching and camera turns through keys, the
 * HUD buttons and scripted touches. Each check reads the HUD's ammo text, weapon icon and
 * crosshair sprite, the camera's yaw, pitch and field of view, or the zombies' health. Frames
 * mostly run at a fixed 0.05 seconds, so the frame counts in the tests set the time that passes in
 * the game.
 */
using UnityEngine;
using UnityEngine.UI;
using Xunit;

/// <summary>
/// Uses LevelWorld's level helpers (StartLevel, Zombie, Shoot, Fire, HudText, Hud, Player,
/// ClockOn).
/// </summary>
public class WeaponTests : LevelWorld
{
	/// Equips the secondary weapon (its index in WeaponConfig) with ammo as the weapon shop leaves it, then starts level 1.
	static void StartWithSecondary(string model, int index, int ammo)
	{
		StartToMenu();
		PlayerDataManager.Instance.Secondary = model;
		PlayerDataManager.Instance.NumSecondaryWeapon = index;
		// A weaponCount of 2 matches what the shop sets once the secondary slot is unlocked.
		PlayerDataManager.Instance.weaponCount = 2;
		PlayerDataManager.Instance.WeaponsShopStats[index][1] = ammo;
		OpenLevel(1);
		// One frame lets the level pick up the equipped weapons before the test reads the HUD.
		Engine.RunFrame(0.05f);
	}

	static string Icon() { return Hud.WeaponIcon.sprite.name; }
	static string Crosshair() { return UIGameResources.Instance.cross.GetComponent<Image>().sprite.name; }

	static void Swipe(Vector2 from, Vector2 by)
	{
		// Began, Moved and Ended are fed one frame each, so a swipe takes 0.15 seconds of play.
		foreach (var touch in new[] { new Touch { position = from, phase = TouchPhase.Began }, new Touch { position = from + by, phase = TouchPhase.Moved }, new Touch { position = from + by, phase = TouchPhase.Ended } })
		{
			Input.touches = new[] { touch };
			Engine.RunFrame(0.05f);
		}
		// Clearing the touches keeps the last touch from being replayed on later frames.
		Input.touches = new Touch[0];
	}

	[Fact]
	public void TheFireButtonShootsWhereThePlayerAimsWithTheClipsAmmo()
	{
		StartLevel();
		ZombieBehaviour zombie = Zombie(ZombieType.HARD);
		Shoot(zombie);
		Assert.Equal("29/150", HudText("AmmoText"));
		// One hit takes a HARD zombie from 8 to 7 health, so its health bar is scaled to 7/8, that
		// is 0.875.
		Assert.Equal(7, zombie.GetComponent<DamageToZombie>().CurrentHealth);
		Assert.Equal(7f / 8, zombie.transform.Find("HealthBar").localScale.x, 3);
		Assert.Equal(1, PlayerStatsBehaviour.Instance.hitsCountsP);

		LevelScene.AimAt(Player.position + Vector3.up * 20);
		Engine.RunFrame(0.05f);
		Fire(true);
		Engine.RunFrames(10, 0.05f);
		Fire(false);
		// Ten frames of held fire into empty air cost two rounds and do not add to the hit count.
		Assert.Equal("27/150", HudText("AmmoText"));
		Assert.Equal(1, PlayerStatsBehaviour.Instance.hitsCountsP);

		// The reload button fills the clip from the spare rounds, taking the reload's second.
		Hud.transform.Find("TouchControls/Reload_Btn").GetComponent<Button>().onClick.Invoke();
		// Twenty-five frames at 0.05 seconds are 1.25 seconds; the clip goes from 27 to 30, taking
		// 3 rounds from the 150 spares, which leaves 147.
		Engine.RunFrames(25, 0.05f);
		Assert.Equal("30/147", HudText("AmmoText"));
		Assert.Empty(Engine.Exceptions);
	}

	[Fact]
	public void EAndQOrASwipeOnTheReloadButtonSwitchTheWeaponWithItsIconCrosshairAndAmmo()
	{
		StartWithSecondary("Rail_Gun_Rifle", 10, 20);
		Assert.Equal(MenuScene.Weapons[0, 0], Icon());
		Assert.Equal("Crosshair", Crosshair());
		Assert.Equal("30/150", HudText("AmmoText"));

		Input.PressKey(KeyCode.E);
		Engine.RunFrames(2, 0.05f);
		Assert.Equal("RAIL GUN", Icon());
		Assert.Equal("CrosshairCircle4", Crosshair());
		// With 20 rounds stored the rail gun shows a full clip of 20 and no spare rounds.
		Assert.Equal("20/0", HudText("AmmoText"));
		Assert.Equal("Rail_Gun_Rifle", Player.GetComponent<vp_FPWeaponHandler>().CurrentWeapon.name);

		Input.PressKey(KeyCode.Q);
		Engine.RunFrames(2, 0.05f);
		// A Q pressed two frames after the switch is ignored; only after four more frames does Q
		// switch back.
		Assert.Equal("RAIL GUN", Icon());
		Engine.RunFrames(4, 0.05f);
		Input.PressKey(KeyCode.Q);
		Engine.RunFrames(2, 0.05f);
		Assert.Equal(MenuScene.Weapons[0, 0], Icon());
		Assert.Equal("Crosshair", Crosshair());
		Assert.Equal("30/150", HudText("AmmoText"));

		// A 5 pixel sideways swipe from the swipe point does nothing, while a 40 pixel upward
		// swipe switches the weapon.
		Swipe(LevelScene.SwipePoint, new Vector2(5, 0));
		Assert.Equal(MenuScene.Weapons[0, 0], Icon());
		Swipe(LevelScene.SwipePoint, new Vector2(0, 40));
		Assert.Equal("RAIL GUN", Icon());
		Assert.Empty(Engine.Exceptions);
	}

	[Fact]
	public void EveryTwentySecondsOfPlayAClipOfThePrimaryIsAddedAndKeptWhileTheSecondaryIsHeld()
	{
		StartWithSecondary("Dragunov-SVU", 3, 400);
		ClockOn(20);
		Engine.RunFrames(2, 0.05f);
		Assert.Equal("00:20", HudText("TimeAmountText"));
		// Twenty seconds add one clip of 30 to the primary's spares, taking them from 150 to 180.
		Assert.Equal("30/180", HudText("AmmoText"));

		Input.PressKey(KeyCode.E);
		Engine.RunFrames(2, 0.05f);
		Assert.Equal("60/300", HudText("AmmoText"));
		ClockOn(20);
		Engine.RunFrames(6, 0.05f);
		// The primary's ammo is not shown while the secondary is held, and the clip added during
		// those 20 seconds appears after switching back: 180 plus 30 gives 210.
		Assert.Equal("60/300", HudText("AmmoText"));
		Input.PressKey(KeyCode.Q);
		Engine.RunFrames(2, 0.05f);
		Assert.Equal("00:40", HudText("TimeAmountText"));
		Assert.Equal("30/210", HudText("AmmoText"));
	}

	[Fact]
	public void TheZoomButtonNarrowsTheViewAndATouchOnTheAimingAreaTurnsTheCamera()
	{
		StartWithSecondary("Dragunov-SVU", 3, 400);
		var camera = Player.GetComponentInChildren<vp_FPCamera>();
		Button zoom = Hud.transform.Find("TouchControls/Zoom").GetComponent<Button>();
		Assert.Equal(40, Camera.main.fieldOfView);
		zoom.onClick.Invoke();
		Engine.RunFrames(2, 0.05f);
		Assert.Equal(30, Camera.main.fieldOfView);
		Assert.Equal("ZoomPressed", zoom.image.sprite.name);

		// A 27 pixel drag turns by half of 27 / 2.7 times the sensitivity (0.49), less while zoomed (0.7 across, 0.4 up).
		float yaw = camera.Yaw, pitch = camera.Pitch;
		Swipe(LevelScene.AimPoint, new Vector2(27, 27));
		// Unzoomed, 27 / 2.7 = 10, times 0.49 = 4.9, halved gives 2.45; zoomed, 2.45 times 0.7
		// gives the 1.715 yaw.
		Assert.Equal(yaw + 1.715f, camera.Yaw, 3);
		// 2.45 times 0.4 gives 0.98, by which the pitch falls.
		Assert.Equal(pitch - 0.98f, camera.Pitch, 3);
		zoom.onClick.Invoke();
		Engine.RunFrames(2, 0.05f);
		yaw = camera.Yaw;
		Swipe(LevelScene.AimPoint, new Vector2(27, 0));
		// Once the zoom is toggled off, the same drag turns by the full 2.45.
		Assert.Equal(yaw + 2.45f, camera.Yaw, 3);

		// The sniper rifle's scope narrows to 15 and shows its crosshair.
		Input.PressKey(KeyCode.E);
		Engine.RunFrames(2, 0.05f);
		zoom.onClick.Invoke();
		Engine.RunFrames(2, 0.05f);
		Assert.Equal(15, Camera.main.fieldOfView);
		Assert.True(UIGameResources.Instance.Crosshair.activeSelf);
		Assert.Empty(Engine.Exceptions);
	}

	[Theory]
	[InlineData("Rail_Gun_Rifle", 10, "PULVERISED")]
	[InlineData("fishingPole_swing", 14, "HEAD TWISTER")]
	public void TwoQuickKillsWithTheRailGunOrTheFishingPoleShowItsCombo(string model, int index, string combo)
	{
		StartWithSecondary(model, index, 20);
		Input.PressKey(KeyCode.E);
		Engine.RunFrames(2, 0.05f);
		// The two EASY zombies are placed at offsets -6 and -3 and are killed one after the other.
		var zombies = new[] { Zombie(ZombieType.EASY, -6), Zombie(ZombieType.EASY, -3) };
		Text text = UIGameResources.Instance.FatalityTextPrefab.text;
		var texts = new System.Collections.Generic.List<string>();
		foreach (ZombieBehaviour zombie in zombies)
		{
			LevelScene.AimAt(zombie.head.transform.position);
			Engine.RunFrame(0.05f);
			Fire(true);
			// Fire is held for up to 40 frames until the zombie dies; the test fails if it is
			// still alive after that.
			Assert.True(Engine.RunUntil(() => zombie.dead, 40, 0.05f));
			Fire(false);
		}
		for (int frame = 0; frame < 10; frame++)
		{
			// Each distinct text is kept once while the fatality text is enabled, so the check
			// expects exactly one combo name over those ten frames.
			if (text.enabled && !texts.Contains(text.text)) texts.Add(text.text);
			Engine.RunFrame(0.05f);
		}
		Assert.Equal(new[] { combo }, texts);
		Assert.Empty(Engine.Exceptions);
	}
}
