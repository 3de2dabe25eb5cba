/*
 * Tests the HUD's power-ups: the goat, the kitten, bullet time, the purchase popup at zero and the
 * beacon boxes. Start holds the waves in level 1, and Got hands a power-up straight to the HUD,
 * skipping the shot box. Zombies come from the LevelWorld spawner helper. Frames are always 0.05
 * s, so frame counts below convert to seconds at 20 frames a second.
 */
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class PowerUpTests : LevelWorld
{
	/// <summary>
	/// The true argument also finds the count's Text while it is inactive.
	/// </summary>
	static string Count(GameObject button) { return button.GetComponentInChildren<Text>(true).text; }
	static void Click(GameObject button) { button.GetComponent<Button>().onClick.Invoke(); }

	/// Level 1 with the waves held.
	static void Start()
	{
		StartLevel();
		Waves.enabled = false;
		// One frame lets the disabled waves take effect before the test goes on.
		Engine.RunFrame(0.05f);
	}

	/// The power-up as a shot box hands it to the HUD, and the frames of the button's appearing.
	static void Got(PowerUpsManager.PowerUps power)
	{
		Hud.AddPowerUp(power, 1);
		// A hundred frames are five seconds for the button to appear.
		Engine.RunFrames(100, 0.05f);
	}

	[Fact]
	public void AShotDownBoxGivesTheHudItsGoatWhoseButtonSendsAGoatThatBlowsUpAZombie()
	{
		Start();
		// What the third beacon's roll of a goat does.
		PowerUpsManager.Instance.TackeUps(PowerUpsManager.PowerUps.GuysGoat);
		// Single throws unless the one goat roll produced exactly one box.
		GameObject box = GameObject.Find("PowerUpBoxes").GetComponentsInChildren<DestroyPowerUpBox>().Single().gameObject;
		Assert.Equal("Goat", box.GetComponent<MeshRenderer>().material.name);
		// The box list grows from 2 to 3 once this box is shot down.
		Assert.Equal(2, UIGameResources.Instance.PowerUpBox.Count);
		LevelScene.AimAt(box.transform.position);
		Engine.RunFrame(0.05f);
		Fire(true);
		Engine.RunFrames(3, 0.05f);
		Fire(false);
		// Up to 60 frames (three seconds) for the box to go inactive.
		Assert.True(Engine.RunUntil(() => !box.activeSelf, 60, 0.05f));
		Assert.NotNull(GameObject.Find("CreatureDeath(Clone)"));
		Assert.Equal(3, UIGameResources.Instance.PowerUpBox.Count);
		Assert.True(Engine.RunUntil(() => Hud.Goat.activeSelf && Count(Hud.Goat) == "1", 100, 0.05f));

		ZombieBehaviour zombie = Zombie(ZombieType.HARD, 5, 20);
		Click(Hud.Goat);
		GameObject goat = UIGameResources.Instance.Goat;
		Assert.True(goat.activeSelf);
		// Once used, the button shows 0, its Plus child appears and its alpha drops to 0.5.
		Assert.Equal("0", Count(Hud.Goat));
		Assert.True(Hud.Goat.transform.Find("Plus").gameObject.activeSelf);
		Assert.Equal(0.5f, Hud.Goat.GetComponent<Image>().color.a);
		// One use is counted both in the round stats and in the saved player data.
		Assert.Equal(1, PlayerStatsBehaviour.Instance.zeusUse);
		Assert.Equal(1, PlayerDataManager.Instance.UseZeusCommon);
		Engine.RunFrame(0.05f);
		Assert.Equal("ZEUS BLACK", UIGameResources.Instance.FatalityTextPrefab.text.text);
		Assert.True(Engine.RunUntil(() => zombie.dead, 100, 0.05f));
		Assert.True(Vector3.Distance(goat.transform.position, zombie.transform.position) < 3);
		Assert.Equal(1, PlayerStatsBehaviour.Instance.killsHard);
		// Ten seconds after its blast it walks off to its point and is gone.
		Assert.True(Engine.RunUntil(() => !goat.activeSelf, 400, 0.05f));
		Assert.Null(PowerUpsManager.Instance.ActiveGoat);
		Assert.Empty(Engine.Exceptions);
	}

	[Fact]
	public void TheGoatsBlastsBesideTheHumanSpareHim()
	{
		Start();
		Got(PowerUpsManager.PowerUps.GuysGoat);
		var human = UIGameResources.Instance.HumanFreandlyFire;
		Vector3 at = human.transform.position;
		// The zombie stands one unit beside the human along x.
		ZombieBehaviour zombie = Zombie(ZombieType.HARD, at.x + 1, at.z);
		Click(Hud.Goat);
		Assert.True(Engine.RunUntil(() => zombie.dead, 100, 0.05f));
		// The human keeps his full 100 health through the blast.
		Assert.Equal(100, human.CurrentHealth);
		Assert.Empty(Engine.Exceptions);
	}

	[Fact]
	public void AGoatLandingWithNoZombieNeitherBlastsNorFailsAndGoesForTheFirstThatComes()
	{
		Start();
		Got(PowerUpsManager.PowerUps.GuysGoat);
		Click(Hud.Goat);
		Engine.RunFrames(60, 0.05f);
		Assert.Empty(Engine.Exceptions);
		// Three seconds with no zombie leave the goat's audio source without a clip.
		Assert.Null(GameObject.Find("GameAudioManager/Goat").GetComponent<AudioSource>().clip);
		ZombieBehaviour zombie = Zombie(ZombieType.HARD, 5, 20);
		Assert.True(Engine.RunUntil(() => zombie.dead, 100, 0.05f));
		// After the blast on the late zombie, the first hit clip is loaded.
		Assert.Equal("GoatHit0", GameObject.Find("GameAudioManager/Goat").GetComponent<AudioSource>().clip.name);
		Assert.Empty(Engine.Exceptions);
	}

	[Fact]
	public void TheKittenJumpsOnTheHumanAndHealsHimAndBulletTimeSlowsTimeForEightSeconds()
	{
		Start();
		Got(PowerUpsManager.PowerUps.GuysKitten);
		Got(PowerUpsManager.PowerUps.BulletTime);
		var human = UIGameResources.Instance.HumanFreandlyFire;
		// After 50 damage, 21 frames later the health is 70 and the bar's fill is 0.7, which is
		// 70/100.
		human.ReceiveDamage(50);
		Click(Hud.Cat);
		GameObject kitten = human.transform.Find("Kitten").gameObject;
		Assert.True(kitten.activeSelf);
		Assert.Contains(kitten.transform.position, PowerUpsManager.Instance.KittenPos);
		Assert.Equal(1, PlayerStatsBehaviour.Instance.SmushballUse);
		Engine.RunFrames(21, 0.05f);
		Assert.Equal(70, human.CurrentHealth);
		Assert.Equal(0.7f, Hud.Health.GetComponent<Image>().fillAmount, 3);
		// The kitten is still there after 216 frames (10.8 s) and gone by 226 frames (11.3 s).
		Engine.RunFrames(195, 0.05f);
		Assert.True(kitten.activeSelf);
		Engine.RunFrames(10, 0.05f);
		Assert.False(kitten.activeSelf);
		Assert.Null(PowerUpsManager.Instance.ActiveKitten);

		Click(Hud.Bullet);
		Engine.RunFrame(0.05f);
		// Bullet time sets the time scale to 0.2 and halves the human's audio pitch.
		Assert.Equal(0.2f, Time.timeScale);
		Assert.All(human.GetComponents<AudioSource>(), s => Assert.Equal(0.5f, s.pitch));
		Assert.Equal(1, PlayerStatsBehaviour.Instance.BulletTimeUse);
		// At a time scale of 0.2, 790 frames of 0.05 s come to 7.9 scaled seconds and 805 come to
		// 8.05, on either side of eight seconds.
		Engine.RunFrames(790, 0.05f);
		Assert.Equal(0.2f, Time.timeScale);
		Engine.RunFrames(15, 0.05f);
		Assert.Equal(1, Time.timeScale);
		Assert.All(human.GetComponents<AudioSource>(), s => Assert.Equal(1, s.pitch));
		Assert.Empty(Engine.Exceptions);
	}

	[Fact]
	public void AtZeroTheButtonOpensItsPurchaseThatOnlyAPaidStoreFillsAndMonitorRegisters()
	{
		Start();
		Got(PowerUpsManager.PowerUps.GuysKitten);
		Click(Hud.Cat);
		// 250 frames outlast the kitten's roughly 11 seconds, so the count is 0 again.
		Engine.RunFrames(250, 0.05f);
		GameObject popup = Hud.CatPopUp;
		// At zero the button opens the purchase popup instead; time stops, but the pause popup
		// stays closed.
		Click(Hud.Cat);
		Assert.True(popup.activeSelf);
		Assert.False(Hud.pausePopUp.activeSelf);
		Assert.Equal(0, Time.timeScale);
		Assert.Equal("$0.99", popup.transform.Find("Back/BuyNow_Btn/Text").GetComponent<Text>().text);
		Assert.Equal("1ST SMUSHBALL", popup.transform.Find("Back/TextND").GetComponent<Text>().text);

		// No store answer: nothing is added.
		Click(popup.transform.Find("Back/BuyNow_Btn").gameObject);
		// The request is recorded even though no store answers it.
		Assert.Equal("com.talrozo.savedan.smush1", InAppPurchasesManager.Instance.Requested.Last());
		Assert.Equal("0", Count(Hud.Cat));
		Click(popup.transform.Find("Back/Close_Btn").gameObject);
		Assert.False(popup.activeSelf);
		Assert.Equal(1, Time.timeScale);

		Click(Hud.Cat);
		// With this flag set the purchase is paid, and after 100 frames the count is 1.
		InAppPurchasesManager.Instance.PayForTests = true;
		Click(popup.transform.Find("Back/BuyNow_Btn").gameObject);
		Assert.Equal(1, Time.timeScale);
		Engine.RunFrames(100, 0.05f);
		Assert.Equal("1", Count(Hud.Cat));
		// The purchase is also logged as a virtual gameplay item worth 0.99 dollars.
		Assert.Contains(Recorded(), l => l.Contains(" ItemLocation=Gameplay Item=BUY CAT isVirtualItem=true Value=0.99 Unit=dollar"));
		Click(Hud.Cat);
		Assert.Equal(2, PlayerStatsBehaviour.Instance.SmushballUse);
		Engine.RunFrames(250, 0.05f);
		Click(Hud.Cat);
		// The second purchase offer shows different text and requests a different product.
		Assert.Equal("2ND CONTINUE", popup.transform.Find("Back/TextND").GetComponent<Text>().text);
		Click(popup.transform.Find("Back/BuyNow_Btn").gameObject);
		Assert.Equal("com.talrozo.savedan.smush2", InAppPurchasesManager.Instance.Requested.Last());
		Assert.Empty(Engine.Exceptions);
	}

	[Fact]
	public void WithEveryBoxStillUpAFullRoundOfBeaconsShowsNoneAndTheBeaconsStillRefresh()
	{
		Start();
		// Three kitten rolls put up three boxes, and none of them is shot.
		for (int i = 0; i < 3; i++) PowerUpsManager.Instance.TackeUps(PowerUpsManager.PowerUps.GuysKitten);
		var beacons = Object.FindObjectOfType<SignalBeaconsSpowner>();
		// Every beacon's activation is ended, as if all three had been used.
		foreach (ActivateSignals beacon in beacons.signals) beacon.EndActivate();
		// What the human asks for his next way once he has activated the third.
		Assert.Null(beacons.GetFreeSignalPoint(Vector3.zero));
		Assert.Equal(3, GameObject.Find("PowerUpBoxes").GetComponentsInChildren<DestroyPowerUpBox>().Length);
		// After 201 frames (about 10 s) every beacon is inactive again.
		Engine.RunFrames(201, 0.05f);
		Assert.All(beacons.signals, b => Assert.False(b.isActive));
		Assert.Empty(Engine.Exceptions);
	}
}
