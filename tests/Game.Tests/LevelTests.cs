using System;
using System.IO;
using System.Linq;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;
using Xunit;

/// A level started the way a player starts it: from the main menu's level choice, with the HUD's buttons at hand.
public abstract class LevelWorld : World
{
	protected static void StartLevel(int level = 1)
	{
		StartToMenu();
		OpenLevel(level);
	}

	/// From the main menu: the level choice, then the level's button, until the HUD shows.
	protected static void OpenLevel(int level)
	{
		ShopUi.Menu("Play_Btn");
		LevelButton(level).onClick.Invoke();
		Assert.True(Engine.RunUntil(() => Application.loadedLevel == level && Hud.gameObject.activeInHierarchy, 100), "the level did not start");
	}

	protected static Button LevelButton(int level) { return UIResources.Instance.SelectLevelScreenPrefab.transform.Find("Level" + level + "_Btn").GetComponent<Button>(); }
	protected static GameScreen Hud { get { return UIGameResources.Instance.GameScreen; } }
	protected static string HudText(string path) { return Hud.transform.Find(path).GetComponent<Text>().text; }
	protected static Transform Player { get { return UIGameResources.Instance.Player; } }
	protected static WaveManager Waves { get { return UIGameResources.Instance.ZombiesSpawns.GetComponent<WaveManager>(); } }

	/// Saves the player's game data (JSON members) with no energy or daily bonus due.
	protected void SavePlayer(string gameData)
	{
		File.WriteAllText(Path.Combine(DataPath, "playerGameData.txt"), "{" + gameData + "}");
		File.WriteAllText(Path.Combine(DataPath, "playerProfileData.txt"), "{\"LastDailyBonus\":\"" + DateTime.Now.ToString("o") + "\",\"LastEnergyBonus\":\"" + DateTime.Now.ToString("o") + "\"}");
	}

	/// Holds (true) or lets go of the HUD's fire button.
	protected static void Fire(bool down)
	{
		Hud.transform.Find("TouchControls/Fire").GetComponent<EventTrigger>().Raise(down ? EventTriggerType.PointerDown : EventTriggerType.PointerUp, null);
	}

	/// A zombie of the type from the level's spawner (as a wave sends it), standing at x, z; the waves are held from the start.
	protected static ZombieBehaviour Zombie(ZombieType type = ZombieType.EASY, float x = -6, float z = 4)
	{
		if (Waves.enabled)
		{
			Waves.enabled = false;
			Engine.RunFrame(0.05f);
		}
		int before = UIGameResources.Instance.Zombies.transform.childCount;
		UIGameResources.Instance.ZombiesSpawns.GetComponent<ZombieSpawner>().SpawnZombie(Waves.Zombies[(int)type], 90 + before);
		Transform zombie = UIGameResources.Instance.Zombies.transform.GetChild(before);
		zombie.position = new Vector3(x, 0, z);
		Engine.RunFrame(0.05f);
		return zombie.GetComponent<ZombieBehaviour>();
	}

	/// The player's aim on the zombie's body (or head), then frames until one shot (the pistol's quarter second) is fired.
	protected static void Shoot(ZombieBehaviour zombie, bool head = false)
	{
		LevelScene.AimAt(head ? zombie.head.transform.position : zombie.transform.position + Vector3.up);
		Engine.RunFrame(0.05f);
		Fire(true);
		Engine.RunFrames(5, 0.05f);
		Fire(false);
	}

	/// The game's clock (the device's) moved on by the seconds.
	protected static void ClockOn(int seconds)
	{
		var field = typeof(PlayerDataManager).GetField("gameStarted", System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Instance);
		field.SetValue(PlayerDataManager.Instance, (DateTime)field.GetValue(PlayerDataManager.Instance) - TimeSpan.FromSeconds(seconds));
	}
}

public class LevelTests : LevelWorld
{
	[Fact]
	public void ALevelButtonLoadsTheLevelBehindATipAndOpensTheHudWithItsClock()
	{
		SavePlayer("\"Energy\":40,\"LevelsTime\":{\"1\":125}");
		StartToMenu();
		ShopUi.Menu("Play_Btn");
		Assert.Equal("02:05", LevelButton(1).transform.Find("Time").GetComponent<Text>().text);
		Assert.Equal("0:00", LevelButton(4).transform.Find("Time").GetComponent<Text>().text);

		LevelButton(1).onClick.Invoke();
		Engine.RunFrame(0.05f);
		Assert.True(UIResources.Instance.LoadScreen.activeInHierarchy);
		Assert.Contains("<color=#FFEC23FF>#", UIResources.Instance.LoadScreen.GetComponentInChildren<Text>().text);
		Assert.True(Engine.RunUntil(() => Application.loadedLevelName == "Level1", 10));
		Assert.Equal(GameStateManager.GameState.Game, GameStateManager.Instance.CurrentState);
		Assert.Equal(UIStateManager.UIState.Game, UIStateManager.Instance.CurrentState);
		Assert.True(Hud.gameObject.activeInHierarchy);
		Assert.True(PlayerDataManager.Instance.isGameStarted);
		Assert.Equal(1, PlayerDataManager.Instance.MenuNum);
		Assert.Equal(1, PlayerDataManager.Instance.CounterOfPlayedGame);
		Engine.RunFrames(3);
		Assert.Equal("00:00", HudText("TimeAmountText"));
		Assert.Equal("30/150", HudText("AmmoText"));
		Assert.Equal(40, PlayerDataManager.Instance.Energy);

		// The first shot of the round takes the game's 10 energy, later ones none.
		Fire(true);
		Engine.RunFrame(0.05f);
		Fire(false);
		Fire(true);
		Engine.RunFrame(0.05f);
		Assert.Equal(30, PlayerDataManager.Instance.Energy);
		Assert.Empty(Engine.Exceptions);
	}

	[Fact]
	public void WithLessThanTenEnergyTheLevelButtonShowsTheMainMenu()
	{
		SavePlayer("\"Energy\":9");
		StartToMenu();
		ShopUi.Menu("Play_Btn");
		LevelButton(4).onClick.Invoke();
		Engine.RunFrames(10);
		Assert.Equal(0, Application.loadedLevel);
		Assert.Equal(UIStateManager.UIState.MainMenu, UIStateManager.Instance.CurrentState);
		Assert.Equal(0, PlayerDataManager.Instance.CounterOfPlayedGame);
	}

	[Theory]
	[InlineData(1)]
	[InlineData(4)]
	public void APlayedMinuteBringsZombiesThatShotsKill(int level)
	{
		UnityEngine.Random.InitState(level);
		StartLevel(level);
		Fire(true);
		string[] ammo = new string[1200];
		for (int frame = 0; frame < 1200; frame++)
		{
			ZombieBehaviour target = UnityEngine.Object.FindObjectsOfType<ZombieBehaviour>().Where(z => !z.dead)
				.OrderBy(z => Vector3.Distance(z.transform.position, Player.position)).FirstOrDefault();
			LevelScene.AimAt(target != null ? target.head.transform.position : Player.position + Vector3.up * 20);
			Engine.RunFrame(0.05f);
			ammo[frame] = HudText("AmmoText");
		}
		var stats = PlayerStatsBehaviour.Instance;
		Assert.True(stats.spawnedEasy + stats.spawnedMedium + stats.spawnedHard >= 10);
		Assert.True(stats.killsEasy + stats.killsMedium + stats.killsHard >= 5);
		Assert.True(stats.cashReward >= 10);
		Assert.True(ammo.Distinct().Count() > 20);
		Assert.Empty(Engine.Exceptions);
	}

	[Fact]
	public void AfterASwipeThatTheSystemCancelsOnlyTheNextSwipeOnTheReloadButtonSwitchesTheWeapon()
	{
		StartToMenu();
		PlayerDataManager.Instance.Secondary = "Rail_Gun_Rifle";
		PlayerDataManager.Instance.NumSecondaryWeapon = 10;
		PlayerDataManager.Instance.weaponCount = 2;
		OpenLevel(1);
		Engine.RunFrame(0.05f);
		Vector2 from = LevelScene.SwipePoint, to = from + new Vector2(0, 40);
		// A swipe cancelled, a tap on the aiming area, then a swipe.
		var touches = new[] { new Touch { position = from, phase = TouchPhase.Began }, new Touch { position = to, phase = TouchPhase.Moved }, new Touch { position = to, phase = TouchPhase.Canceled },
			new Touch { position = LevelScene.AimPoint, phase = TouchPhase.Began }, new Touch { position = LevelScene.AimPoint, phase = TouchPhase.Ended } };
		foreach (var touch in touches.Concat(touches.Take(2)).Append(new Touch { position = to, phase = TouchPhase.Ended }))
		{
			Input.touches = new[] { touch };
			Engine.RunFrame(0.05f);
			Assert.Equal(touch.phase == TouchPhase.Ended && touch.position == to ? "RAIL GUN" : MenuScene.Weapons[0, 0], Hud.WeaponIcon.sprite.name);
		}
		Input.touches = new Touch[0];
		Assert.Empty(Engine.Exceptions);
	}
}
