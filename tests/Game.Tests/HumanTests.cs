/*
 * Tests the human in level 1: how he picks and activates beacons, his stamina, how he falls to
 * zombies, the revive offer and the end of the game. Start fixes the random seed and sets the
 * revive counters and the used flag, then opens the level with the waves disabled. DownedByZombies
 * surrounds the human with four zombies and runs frames until he falls and then either the offer
 * appears or the game ends. Frames are run at 0.05 s, so 20 frames are one second; most timings
 * below are checked as the frame just before and the frame just after a threshold.
 */
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class HumanTests : LevelWorld
{
	static HumanBehaviour Human { get { return UIGameResources.Instance.Human.GetComponent<HumanBehaviour>(); } }
	static Animator Moves { get { return Human.GetComponent<Animator>(); } }
	static NavMeshAgent Agent { get { return Human.GetComponent<NavMeshAgent>(); } }
	static SignalBeaconsSpowner Beacons { get { return Object.FindObjectOfType<SignalBeaconsSpowner>(); } }
	/// <summary>
	/// Skip(1) drops the parent itself, which GetComponentsInChildren returns first.
	/// </summary>
	static Vector3[] Points(string parent) { return GameObject.Find(parent).GetComponentsInChildren<Transform>().Skip(1).Select(t => t.position).ToArray(); }
	static WhatALuckyPopup Lucky { get { return UIGameResources.Instance.AdrenalineScreen.GetComponent<WhatALuckyPopup>(); } }

	/// <summary>
	/// Allows 0.01 units of drift in float positions.
	/// </summary>
	static void Near(Vector3 expected, Vector3 actual) { Assert.True(Vector3.Distance(expected, actual) < 0.01f, expected + " vs " + actual); }

	/// Level 1 from the menu, the revive's counters as earlier games left them; the waves held.
	static void Start(int gamesToAdrenaline = 0, bool adrenalineUsed = false)
	{
		// A fixed seed makes the spawn point and the beacon choices the same on every run.
		UnityEngine.Random.InitState(8);
		StartToMenu();
		PlayerDataManager.Instance.CounterOfPlayedGameToAdrenaline = gamesToAdrenaline;
		PlayerDataManager.Instance.AdrenalineShot = adrenalineUsed;
		OpenLevel(1);
		Waves.enabled = false;
		Engine.RunFrame(0.05f);
	}

	static bool GameOver() { return UIStateManager.Instance.CurrentState == UIStateManager.UIState.GameOver; }

	/// Zombies at the human's sides until their blows bring him down, then the frames until the revive is offered or the game ends.
	static void DownedByZombies()
	{
		Vector3 at = Human.transform.position;
		// One zombie one unit away on each of the four sides.
		foreach (Vector3 side in new[] { Vector3.left, Vector3.right, Vector3.forward, Vector3.back }) Zombie(ZombieType.EASY, at.x + side.x, at.z + side.z);
		// Up to 1600 frames, or 80 s, for the blows to bring him down.
		Assert.True(Engine.RunUntil(() => Human.die, 1600, 0.05f));
		Assert.True(Engine.RunUntil(() => Lucky.gameObject.activeSelf || GameOver(), 200, 0.05f));
	}

	[Fact]
	public void TheHumanActivatesTheNearestFreeBeaconInTurnAndAllThreeShowAPowerUpBoxThenTheBeaconsRefresh()
	{
		Start();
		Vector3 start = Human.transform.position;
		Assert.Contains(start, Points("GuySpawns"));
		Vector3[] beacons = Beacons.signals.Select(s => s.transform.position).ToArray();
		Vector3[] points = Points("SignalBeaconsSpawn");
		// Three beacons are placed on spawn points; signalsPositions keeps the three remaining
		// points, none of which are in use.
		Assert.Equal(3, beacons.Intersect(points).Count());
		Assert.Equal(3, Beacons.signalsPositions.Count);
		Assert.All(Beacons.signalsPositions, p => Assert.DoesNotContain(p.position, beacons));

		// After ten seconds he runs to the nearest beacon, and stands at it for its three seconds.
		Engine.RunFrames(199, 0.05f);
		Assert.False(Moves.GetBool("isRunning"));
		Engine.RunFrames(2, 0.05f);
		Vector3 nearest = beacons.OrderBy(b => Vector3.Distance(b, start)).First();
		Near(nearest, Agent.destination);
		// Speed 5 is his running speed.
		Assert.Equal(5, Agent.speed);
		Assert.True(Engine.RunUntil(() => Moves.GetBool("Signal"), 100, 0.05f));
		Assert.True(Vector3.Distance(nearest, Human.transform.position) < 0.5f);
		// 55 frames make 2.75 s at the beacon, so it does not count yet; within 10 more frames it
		// passes 3 s.
		Engine.RunFrames(55, 0.05f);
		Assert.Equal(0, PlayerStatsBehaviour.Instance.beacons);
		Assert.True(Engine.RunUntil(() => PlayerStatsBehaviour.Instance.beacons == 1, 10, 0.05f));
		Assert.True(Beacons.signals.Single(s => s.transform.position == nearest).isActive);
		Assert.Equal(1, PlayerDataManager.Instance.ActivateBeaconsCommon);
		// Once the first beacon is active, he heads for another of the three.
		Assert.NotEqual(nearest, Agent.destination);
		Assert.Contains(Agent.destination, beacons);

		// The third one brings down a power-up box; ten seconds later the beacons are free again.
		Assert.True(Engine.RunUntil(() => PlayerStatsBehaviour.Instance.beacons == 3, 600, 0.05f));
		Engine.RunFrame(0.05f);
		GameObject box = GameObject.Find("PowerUpBoxes").GetComponentsInChildren<DestroyPowerUpBox>().Single().gameObject;
		// The box appears at height 7 and brings the power-up count to 2.
		Assert.Equal(7, box.transform.position.y);
		Assert.Equal(2, UIGameResources.Instance.PowerUpBox.Count);
		Assert.True(Beacons.signals.All(s => s.isActive));
		// 200 frames, or 10 s, later, every beacon is free again.
		Engine.RunFrames(200, 0.05f);
		Assert.True(Beacons.signals.All(s => !s.isActive));
		Assert.Empty(Engine.Exceptions);
	}

	[Fact]
	public void FiveSecondsOfRunningTireHimToAWalkUntilHisStaminaIsBack()
	{
		Start();
		// The far spot makes him run once the ten seconds are up.
		Human.transform.position = new Vector3(0, 0, -40);
		Assert.True(Engine.RunUntil(() => Moves.GetBool("isRunning"), 210, 0.05f));
		Image bar = Hud.Energy.GetComponent<Image>();
		// 98 frames make 4.9 s of running, leaving 0.02 of his stamina; two more reach 5 s.
		Engine.RunFrames(98, 0.05f);
		Assert.Equal(5, Agent.speed);
		Assert.Equal(0.02f, bar.fillAmount, 2);
		Engine.RunFrames(2, 0.05f);
		Assert.True(Moves.GetBool("tired"));
		// When tired, his speed drops from 5 to 1.9 and he uses the other collider.
		Assert.Equal(1.9f, Agent.speed);
		Assert.True(Human.col2.enabled && !Human.col1.enabled);
		// 50 frames, or 2.5 s, restore half of his stamina, and the bar turns orange.
		Engine.RunFrames(50, 0.05f);
		Assert.Equal(0.5f, bar.fillAmount, 1);
		Assert.Equal(new Color(1, 0.7f, 0), new Color(bar.color.r, bar.color.g, bar.color.b));
		// 51 more frames bring his stamina back, and he runs again at speed 5 with his first
		// collider.
		Engine.RunFrames(51, 0.05f);
		Assert.True(Moves.GetBool("isRunning"));
		Assert.Equal(5, Agent.speed);
		Assert.True(Human.col1.enabled && !Human.col2.enabled);
		Assert.Empty(Engine.Exceptions);
	}

	[Fact]
	public void DownedAndReachedByAZombieHeLiesUnderTheCoverAndAFinishedAdRevivesHimWithAFifthOfHisHealth()
	{
		// The fifth game since the last revive offer (the level's button counts this one).
		Start(4);
		// Downed beside zombies with an offer due, the game pauses at time scale 0, the cover
		// shows and the offer is marked as used.
		DownedByZombies();
		Assert.True(UIGameResources.Instance.isDead);
		Assert.Equal(0, Hud.Health.GetComponent<Image>().fillAmount);
		Assert.False(Agent.enabled);
		Assert.True(Moves.GetBool("die"));
		Assert.True(UIGameResources.Instance.Cenzure.activeSelf);
		Assert.True(Human.MeshDead.activeSelf && !Human.Mesh.activeSelf);
		Assert.Equal(0, Time.timeScale);
		Assert.True(PlayerDataManager.Instance.AdrenalineShot);
		Engine.RunFrames(20, 0.05f);
		// The offer's countdown reads 8 after 20 frames.
		Assert.Equal("8", Lucky.textTime.text);

		Lucky.transform.Find("Revive_Btn").GetComponent<Button>().onClick.Invoke();
		Assert.False(Lucky.gameObject.activeSelf);
		Assert.False(Human.die);
		// The revive gives 20 health, a fifth of the bar, and time runs again.
		Assert.Equal(20, UIGameResources.Instance.HumanFreandlyFire.CurrentHealth);
		Assert.Equal(0.2f, Hud.Health.GetComponent<Image>().fillAmount, 3);
		Assert.False(UIGameResources.Instance.Cenzure.activeSelf);
		Assert.Equal(1, Time.timeScale);
		// The downing's end of the round, due 4.5 s after his fall, passes.
		Engine.RunFrames(95, 0.05f);
		Assert.False(GameOver());
		Assert.Empty(Engine.Exceptions);
	}

	[Theory]
	[InlineData(true)]
	[InlineData(false)]
	public void AnOfferLeftToRunOutOrRefusedEndsTheGame(bool refuse)
	{
		Start(4);
		DownedByZombies();
		Assert.True(Lucky.gameObject.activeSelf);
		if (refuse) Lucky.transform.Find("NoThanks_Btn").GetComponent<Button>().onClick.Invoke();
		else
		{
			// 195 frames, or 9.75 s, leave the offer running; 10 more end the game.
			Engine.RunFrames(195, 0.05f);
			Assert.False(GameOver());
			Engine.RunFrames(10, 0.05f);
		}
		Assert.True(GameOver());
		Assert.False(Lucky.gameObject.activeSelf);
		Assert.True(UIGameResources.Instance.GameOverScreenPrefab.activeInHierarchy);
		Assert.Equal(1, Time.timeScale);
		Assert.True(Human.die);
		Assert.Empty(Engine.Exceptions);
	}

	[Fact]
	public void TheOfferShowsAgainInALaterGameOfTheSameRun()
	{
		Start(4);
		DownedByZombies();
		Lucky.transform.Find("NoThanks_Btn").GetComponent<Button>().onClick.Invoke();
		Assert.True(GameOver());
		// As the games since left the counters: the offer is due again.
		PlayerDataManager.Instance.CounterOfPlayedGameToAdrenaline = 4;
		PlayerDataManager.Instance.AdrenalineShot = false;
		// Restart reloads the level, so the waves have to be disabled again below.
		UIGameResources.Instance.GameOverScreenPrefab.GetComponent<GameOverScreen>().RestartButton.GetComponent<Button>().onClick.Invoke();
		Assert.True(Engine.RunUntil(() => Hud.gameObject.activeInHierarchy && !GameOver(), 100));
		Waves.enabled = false;
		Engine.RunFrame(0.05f);
		DownedByZombies();
		Assert.True(Lucky.gameObject.activeSelf);
		Assert.Equal(0, Time.timeScale);
		Assert.Empty(Engine.Exceptions);
	}

	[Theory]
	[InlineData(true)]
	[InlineData(false)]
	public void WithTheOfferUsedOrNoZombieAtHisSideTheDownedHumanEndsTheGame(bool zombies)
	{
		// The offer is marked as used exactly in the case with zombies, so neither case shows it.
		Start(4, adrenalineUsed: zombies);
		if (zombies)
		{
			DownedByZombies();
			Assert.True(UIGameResources.Instance.Cenzure.activeSelf);
		}
		else
		{
			// A zombie's blow that it struck before it fell.
			UIGameResources.Instance.HumanFreandlyFire.ReceiveDamage(100);
			Assert.True(Human.die);
			// With no zombie beside him, 89 frames make 4.45 s and the game goes on; 91 frames
			// make 4.55 s and it ends, without the cover.
			Engine.RunFrames(89, 0.05f);
			Assert.False(GameOver());
			Engine.RunFrames(2, 0.05f);
			Assert.False(UIGameResources.Instance.Cenzure.activeSelf);
		}
		Assert.True(GameOver());
		Assert.False(Lucky.gameObject.activeSelf);
		// The flag stays as Start set it, because no offer was made.
		Assert.Equal(zombies, PlayerDataManager.Instance.AdrenalineShot);
		Assert.Empty(Engine.Exceptions);
	}
}
