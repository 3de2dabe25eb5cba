/*
 * Runs waves and zombies in a started level; Zombies is the parent under which spawned zombies are
 * counted. The tests cap the zombie count, follow level four's doors as zombies come out of them,
 * and walk a zombie to the human to check damage through to the health bar.
 */
using System.Linq;
using UnityEngine;
using Xunit;

public class WaveTests : LevelWorld
{
	static Transform Zombies { get { return UIGameResources.Instance.Zombies.transform; } }

	[Fact]
	public void WavesSendZombiesFromTheSpawnPointsNoMoreThanTheCapAtOnce()
	{
		StartLevel();
		Waves.chanceGuySpown = 101;
		Waves.MaxNumOfZombie = 2;
		// Skip(1) drops the spawn parent itself from GetComponentsInChildren. Each spawn point,
		// offset by (5, 0, 5), must have the first zombie within 0.01 of it, with its spawn dust
		// on.
		var points = UIGameResources.Instance.ZombiesSpawns.GetComponentsInChildren<Transform>().Skip(1).Select(p => p.position + new Vector3(5, 0, 5)).ToList();
		Engine.RunFrames(3, 0.05f);
		Assert.Equal(1, Zombies.childCount);
		Transform first = Zombies.GetChild(0);
		Assert.Contains(points, p => Vector3.Distance(p, first.position) < 0.01f);
		Assert.True(first.Find("SpawnDust").gameObject.activeSelf);

		// 400 frames of 0.05 s make 20 s; by then three zombies must have been counted, still in
		// the first wave.
		Engine.RunFrames(400, 0.05f);
		Assert.Equal(3, Zombies.childCount);
		Assert.Equal(3, Waves.countAllZombie);
		Assert.Equal(1, Waves.CurrentWave);
		Assert.Empty(Engine.Exceptions);
	}

	[Fact]
	public void OnLevelFourZombiesComeOutOfDoorsThatCloseAgain()
	{
		StartLevel(4);
		Engine.RunFrames(2, 0.05f);
		Transform first = Zombies.GetChild(0);
		// The door is the parent of the Animator whose Open flag is set. While open, it has no
		// parent; after 105 frames (5.25 s) it must be closed and back under ZombiesSpawns.
		Transform door = Object.FindObjectsOfType<Animator>().First(a => a.GetBool("Open")).transform.parent;
		Assert.Equal(door.position, first.position);
		Assert.True(door.Find("Dust").gameObject.activeSelf);
		Assert.Null(door.parent);
		Engine.RunFrames(105, 0.05f);
		Assert.False(door.Find("Door").GetComponent<Animator>().GetBool("Open"));
		Assert.Equal(UIGameResources.Instance.ZombiesSpawns.transform, door.parent);
	}

	[Fact]
	public void OnLevelFourALoneZombiesDoorPutsOutItsDustAfterClosing()
	{
		StartLevel(4);
		Waves.enabled = false;
		Engine.RunFrame(0.05f);
		// With waves off, a single zombie opens one door. Its dust must stay on after the door
		// closes at 105 frames and be off 50 frames (2.5 s) later.
		Zombie();
		Transform door = Object.FindObjectsOfType<Animator>().Single(a => a.GetBool("Open")).transform.parent;
		Assert.True(door.Find("Dust").gameObject.activeSelf);
		Engine.RunFrames(105, 0.05f);
		Assert.False(door.Find("Door").GetComponent<Animator>().GetBool("Open"));
		Assert.True(door.Find("Dust").gameObject.activeSelf);
		Engine.RunFrames(50, 0.05f);
		Assert.False(door.Find("Dust").gameObject.activeSelf);
		Assert.Empty(Engine.Exceptions);
	}

	[Fact]
	public void AZombieWalksToTheHumanAndItsBlowsGoThroughFreandlyFireToTheHealthBar()
	{
		StartLevel();
		Vector3 human = UIGameResources.Instance.Human.transform.position;
		// The zombie starts 5 units from the human along x and must not have moved along x after
		// 70 frames. After 80 more frames it must be attacking, heading for the human and within
		// 1.25 of it. Health must read 95 with the bar at 0.95, then 90 after another 20 frames (1
		// s).
		ZombieBehaviour zombie = Zombie(ZombieType.EASY, human.x - 5, human.z);
		Engine.RunFrames(70, 0.05f);
		Assert.Equal(human.x - 5, zombie.transform.position.x, 3);
		Engine.RunFrames(80, 0.05f);
		Assert.True(zombie.isAttack);
		Assert.Equal(human, zombie._agent.destination);
		Assert.True(Vector3.Distance(human, zombie.transform.position) <= 1.25f);

		var health = UIGameResources.Instance.HumanFreandlyFire;
		Assert.Equal(95, health.CurrentHealth);
		Assert.Equal(0.95f, Hud.Health.GetComponent<UnityEngine.UI.Image>().fillAmount, 3);
		Engine.RunFrames(20, 0.05f);
		Assert.Equal(90, health.CurrentHealth);
		Assert.Empty(Engine.Exceptions);
	}
}
