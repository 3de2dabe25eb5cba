/*
 * Kills zombies in level 1 and checks the counts by type and by weapon, the cash reward, the
 * kill-streak texts, the death effects of special weapons and the barricades' health colours. Kill
 * aims and holds fire until the zombie is dead. Hit places a weapon's hit volume straight at a
 * point, so weapons the kit does not fire can still strike. StartLevel, Zombie and Waves come from
 * LevelWorld, and frames run at 0.05 s.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class KillTests : LevelWorld
{
	static PlayerStatsBehaviour Round { get { return PlayerStatsBehaviour.Instance; } }

	/// Fire held on the zombie's body (or head) until it falls.
	static void Kill(ZombieBehaviour zombie, bool head = false)
	{
		// Aims at the head, or one unit above the zombie's origin for a body shot.
		LevelScene.AimAt(head ? zombie.head.transform.position : zombie.transform.position + Vector3.up);
		Engine.RunFrame(0.05f);
		Fire(true);
		// Fire is held for up to 40 frames, or 2 s.
		Assert.True(Engine.RunUntil(() => zombie.dead, 40, 0.05f));
		Fire(false);
	}

	/// The kit's shot for what another weapon sends: its hit volume put where it meets the zombie.
	static void Hit(string weapon, Vector3 at)
	{
		// LevelScene.Shots maps a weapon's name to its hit volume.
		Object.Instantiate(LevelScene.Shots[weapon], at, Quaternion.identity);
		Engine.RunFrames(2, 0.05f);
	}

	[Fact]
	public void AShotDownZombieCountsByTypeAndWeaponPaysItsRewardAndGoesFiveSecondsLater()
	{
		StartLevel();
		ZombieBehaviour zombie = Zombie(ZombieType.MEDIUM);
		Kill(zombie);
		Assert.Equal(1, Round.killsMedium);
		// A medium zombie's kill pays 5 and removes it from the wave's count.
		Assert.Equal(5, Round.cashReward);
		Assert.Equal(1, PlayerDataManager.Instance.Kills);
		Assert.Equal(1, PlayerDataManager.Instance.FavoriteWeaponsDict[MenuScene.Weapons[0, 0]]);
		Assert.Equal(0, Waves.countAllZombie);
		Assert.Equal(1, zombie._animator.GetInteger("deadAnim"));
		Assert.False(zombie.GetComponent<RadarPointForZombie>().radarObject.activeSelf);
		// The whole-game kill count updates within 5 frames.
		Engine.RunFrames(5, 0.05f);
		Assert.Equal(1, PlayerDataManager.Instance.wholeGameKill);
		// At 95 frames (4.75 s) the body is still there; at 105 (5.25 s) it has been destroyed.
		Engine.RunFrames(90, 0.05f);
		Assert.False(zombie == null);
		Engine.RunFrames(10, 0.05f);
		Assert.True(zombie == null);
		// Killed within its first four seconds, it never joins the movement manager.
		Assert.DoesNotContain(zombie, ZombieMovementManager.Instance.Zombies);
		Assert.Empty(Engine.Exceptions);
	}

	[Fact]
	public void QuickKillsShowTheStreakTextsHeadshotsTheirSignAndTheRoundsKillsItsMedal()
	{
		StartLevel();
		// Lowers the megakill threshold to 3 so that three quick kills reach it.
		Round.parameters.numberOfKillsForMegakill = 3;
		var zombies = new[] { Zombie(ZombieType.EASY, -6), Zombie(ZombieType.EASY, -3), Zombie(ZombieType.EASY, 0) };
		var texts = new List<string>();
		Text text = UIGameResources.Instance.FatalityTextPrefab.text;
		foreach (ZombieBehaviour zombie in zombies) Kill(zombie, head: true);
		Assert.True(Hud.headShotSprite.activeSelf);
		// Samples 120 frames and keeps each new streak text in the order it first shows.
		for (int frame = 0; frame < 120; frame++)
		{
			if (text.enabled && !texts.Contains(text.text)) texts.Add(text.text);
			Engine.RunFrame(0.05f);
		}
		Assert.Equal(new[] { "DOUBLE KILL", "MEGA KILL", "TRIPPLE KILL" }, texts);
		Assert.Equal(3, Round.headshots);
		Assert.Equal(3, PlayerDataManager.Instance.headshots);
		// A head-shot kill plays death animation 2; the body shot above played 1.
		Assert.Equal(2, zombies[0]._animator.GetInteger("deadAnim"));
		Assert.True(Round.megakillsEarned);
		Assert.Equal(1, PlayerDataManager.Instance.tripleKillRecord);
		Assert.Equal(3, PlayerDataManager.Instance.wholeGameKill);
		Assert.Empty(Engine.Exceptions);
	}

	[Fact]
	public void TwoQuickKillsAreADoubleKillThatLeavesTheTripleKillCountAlone()
	{
		StartLevel();
		var zombies = new[] { Zombie(ZombieType.EASY, -6), Zombie(ZombieType.EASY, -3) };
		foreach (ZombieBehaviour zombie in zombies) Kill(zombie, head: true);
		Engine.RunFrames(5, 0.05f);
		Assert.Equal("DOUBLE KILL", UIGameResources.Instance.FatalityTextPrefab.text.text);
		// Only two kills, so neither the round's triple-kill count nor the record moves.
		Assert.Equal(0, Round.tripleKillInGame);
		Assert.Equal(0, PlayerDataManager.Instance.tripleKillRecord);
		Assert.Empty(Engine.Exceptions);
	}

	[Fact]
	public void TheLaserCutsTheFlameBurnsAndAHolyWaterCanPurifies()
	{
		StartLevel();
		ZombieBehaviour cut = Zombie(ZombieType.HARD, -6), burnt = Zombie(ZombieType.EASY, -3), purified = Zombie(ZombieType.HARD, 0);
		// The rail gun's hit at the head kills the zombie, detaches its head and plays the head
		// particles.
		Hit("Rail_Gun_Rifle", cut.head.transform.position);
		Assert.True(cut.dead);
		Assert.Null(cut.head.transform.parent);
		Assert.True(cut.HeadParticle.gameObject.activeSelf);

		Hit("Flame_Launcher", burnt.head.transform.position);
		// The flame leaves 1.47 health and sets the zombie burning; 55 frames, or 2.75 s, finish
		// it.
		Assert.Equal(1.47f, burnt.GetComponent<DamageToZombie>().CurrentHealth, 3);
		Assert.True(burnt.MeshFire.activeSelf);
		Engine.RunFrames(55, 0.05f);
		Assert.True(burnt.dead);

		// The can kills the zombie and swaps its material for one named "Purified".
		Hit("Soda_Can_Launcher", purified.transform.position + Vector3.up);
		Assert.True(purified.dead);
		Assert.Equal("Purified", purified.AllMesh.GetComponent<SkinnedMeshRenderer>().material.name);

		Assert.Equal(2, Round.killsHard);
		Assert.Equal(1, Round.killsEasy);
		// Two hard kills and one easy kill pay 22 between them.
		Assert.Equal(22, Round.cashReward);
		Assert.Equal(0, Waves.countAllZombie);
		Assert.Empty(Engine.Exceptions);
	}

	[Fact]
	public void FlameBurstsThatBurnAZombieOutCountItsKillOnce()
	{
		StartLevel();
		ZombieBehaviour burnt = Zombie(ZombieType.EASY);
		// Four flame hits take its health to zero or below, yet the kill is counted only once.
		for (int i = 0; i < 4; i++) Hit("Flame_Launcher", burnt.head.transform.position);
		Assert.True(burnt.GetComponent<DamageToZombie>().CurrentHealth <= 0);
		Assert.Equal(1, PlayerDataManager.Instance.Kills);
		Assert.Empty(Engine.Exceptions);
	}

	[Fact]
	public void TwoBarricadesFromOneBarShowTheirOwnHealthColours()
	{
		StartLevel();
		GameObject barricade = GameObject.Find("Barricade");
		// A copy of the barricade is made; damaging it must not recolour the original.
		GameObject other = Object.Instantiate(barricade);
		Engine.RunFrame(0.05f);
		// 75 damage turns the copy's bar red while the original's stays green, since each
		// renderer's material is its own instance.
		other.GetComponent<DamageReceiver>().ReceiveDamage(75);
		Assert.Equal(Color.red, other.transform.Find("HelthBar").GetComponent<MeshRenderer>().material.color);
		Assert.Equal(Color.green, barricade.transform.Find("HelthBar").GetComponent<MeshRenderer>().material.color);
		Assert.Empty(Engine.Exceptions);
	}
}
