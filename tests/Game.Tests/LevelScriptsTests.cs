/*
 * Checks the smaller level scripts by starting level 1 through the LevelWorld helpers, turning the
 * player's view with Look, running frames and then reading HUD, barricade and zombie objects. Two
 * tests hold the waves first so that no spawned zombie changes what is checked. Each test ends by
 * asserting that the engine logged no exceptions.
 */
using UnityEngine;
using Xunit;

/// A level's smaller scripts: the arrow over the human, the moon, the barricade, the lying zombie.
public class LevelScriptsTests : LevelWorld
{
	/// <summary>
	/// Transform.Find returns null when the path under the HUD is missing.
	/// </summary>
	static Transform Hud(string name) { return LevelWorld.Hud.transform.Find(name); }

	/// Turns the player's view to the point, then a frame.
	static void Look(Vector3 point)
	{
		// One 0.05 s frame after aiming lets the HUD scripts move their markers before the asserts
		// read them.
		LevelScene.AimAt(point);
		Engine.RunFrame(0.05f);
	}

	[Fact]
	public void TheArrowAndHealthBarFollowTheHumanOnScreenAndTheMoonFacesThePlayer()
	{
		StartLevel();
		Waves.enabled = false;
		Transform pivot = UIGameResources.Instance.Human.transform.Find("Info Pivot");
		Transform bar = UIGameResources.Instance.HealthBar.transform, arrow = Hud("HumanArrow/Arrow");
		// Two units to the side keeps the pivot on screen but away from the centre.
		Look(pivot.position + Player.right * 2);
		Vector3 seen = Camera.main.WorldToViewportPoint(pivot.position);
		Assert.True(arrow.gameObject.activeSelf && bar.gameObject.activeSelf);
		// The bar is placed from the screen centre: a viewport x of 0.6 on an 800-pixel screen
		// gives 480 - 400 = 80.
		Assert.Equal(seen.x * Screen.width - Screen.width / 2, bar.localPosition.x, 2);
		// The arrow sits 35 units above the same point.
		Assert.Equal(seen.y * Screen.height - Screen.height / 2 + 35, arrow.localPosition.y, 2);
		Assert.False(Hud("HumanArrow/ArrowLeft").gameObject.activeSelf || Hud("HumanArrow/ArrowRight").gameObject.activeSelf);

		// Off the screen's left edge, then behind the player on his right.
		Look(pivot.position + Player.right * 40);
		Assert.True(Hud("HumanArrow/ArrowLeft").gameObject.activeSelf);
		// The aim point is the pivot mirrored through the player and moved three units to his
		// left.
		Look(Player.position - (pivot.position - Player.position) - Player.right * 3);
		Assert.False(arrow.gameObject.activeSelf || bar.gameObject.activeSelf);
		Assert.True(Hud("HumanArrow/ArrowRight").gameObject.activeSelf);
		Assert.False(Hud("HumanArrow/ArrowLeft").gameObject.activeSelf);

		Transform moon = GameObject.Find("Moon").transform;
		// The moon must face the camera to within half a degree.
		Assert.InRange(Vector3.Angle(moon.forward, Camera.main.transform.position - moon.position), 0, 0.5f);
		Assert.Empty(Engine.Exceptions);
	}

	[Fact]
	public void TheBarricadeMovesAZombieOnAndItsHealthBarShrinksChangesColourAndEndsIt()
	{
		StartLevel();
		GameObject barricade = GameObject.Find("Barricade");
		ZombieBehaviour zombie = Zombie(ZombieType.EASY, 25, -15);
		// The zombie is placed at (25, -15), about ten units from the barricade.
		Assert.InRange(Vector3.Distance(zombie.transform.position, barricade.transform.position), 9.5f, 10.5f);

		var health = barricade.GetComponent<DamageReceiver>();
		var bar = barricade.transform.Find("HelthBar");
		Assert.Equal(Color.green, bar.GetComponent<MeshRenderer>().sharedMaterial.color);
		// After 40 damage the health width is 60, the bar's x scale is 0.06 and its colour is
		// yellow; a total of 75 damage turns it red.
		health.ReceiveDamage(40);
		Assert.Equal(new Vector3(0.06f, 1, 0.02f), bar.localScale);
		Assert.Equal(Color.yellow, bar.GetComponent<MeshRenderer>().sharedMaterial.color);
		Assert.Equal(60, barricade.GetComponent<HealthBar>().healthWidth);
		health.ReceiveDamage(35);
		Assert.Equal(Color.red, bar.GetComponent<MeshRenderer>().sharedMaterial.color);
		health.ReceiveDamage(25);
		Engine.RunFrame(0.05f);
		// The Unity == operator treats a destroyed object as null.
		Assert.True(barricade == null);
		Assert.Empty(Engine.Exceptions);
	}

	[Fact]
	public void TheLyingZombieShotDeadLeavesTheWaveCountOnceAndGoesWhenOutOfView()
	{
		StartLevel();
		Waves.enabled = false;
		GameObject lying = GameObject.Find("LyingZombie");
		// Starting the count at 3 lets the test check that a single decrement gives 2.
		Waves.countAllZombie = 3;
		Look(lying.transform.position);
		Look(Player.position - Player.forward * 10);
		// Looking away while it is still alive leaves it in place.
		Assert.False(lying == null);

		Look(lying.transform.position);
		Fire(true);
		Assert.True(Engine.RunUntil(() => lying.GetComponent<DamageToZombie>().CurrentHealth <= 0, 40, 0.05f));
		Fire(false);
		Engine.RunFrames(5, 0.05f);
		Assert.Equal(2, Waves.countAllZombie);
		Assert.False(lying == null);
		Look(Player.position - Player.forward * 10);
		Engine.RunFrame(0.05f);
		// The count still reads 2 after the removal, so the dead zombie was counted only once.
		Assert.True(lying == null);
		Assert.Equal(2, Waves.countAllZombie);
		Assert.Empty(Engine.Exceptions);
	}
}
