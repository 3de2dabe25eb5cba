/*
 * Ends rounds of level 1 and checks the game-over screen. It checks the round's summary, the
 * record marks and the payout, and the gameplay report, the score and the save that follow. It
 * checks where Restart and Main Menu lead at different energy levels, and the share and claim
 * buttons. Start opens the level from the menu with the waves disabled. Over downs the human with
 * no zombie beside him, then runs frames until the state machine reaches GameOver.
 */
using System.IO;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class GameOverTests : LevelWorld
{
	/// <summary>
	/// Read from the prefab on every use, so it follows the current level's screen.
	/// </summary>
	static GameOverScreen Screen { get { return UIGameResources.Instance.GameOverScreenPrefab.GetComponent<GameOverScreen>(); } }
	static void Click(GameObject button) { button.GetComponent<Button>().onClick.Invoke(); }

	/// Level 1 from the menu of a player with this energy, the waves held.
	static void Start(int energy = 60)
	{
		StartToMenu();
		PlayerDataManager.Instance.Energy = energy;
		OpenLevel(1);
		// Waves are turned off so that no spawned zombie changes the counts.
		Waves.enabled = false;
		Engine.RunFrame(0.05f);
	}

	/// A zombie's blow downs the human with no zombie at his side: the game is over 4.5 s later.
	static void Over()
	{
		// The limit of 100 frames of 0.05 s gives 5 s, enough for the 4.5 s delay.
		UIGameResources.Instance.HumanFreandlyFire.ReceiveDamage(100);
		Assert.True(Engine.RunUntil(() => UIStateManager.Instance.CurrentState == UIStateManager.UIState.GameOver, 100, 0.05f));
	}

	[Fact]
	public void TheHumansDeathShowsTheRoundsSummaryMarksNewRecordsPaysReportsAndSaves()
	{
		StartToMenu();
		// Low records so this round's 2 kills beat the kills record, while its 1 headshot stays
		// under the headshots record of 5.
		PlayerDataManager.Instance.killsRecord = 1;
		PlayerDataManager.Instance.headshotsRecord = 5;
		OpenLevel(1);
		Engine.RunFrame(0.05f);
		// a is killed with head shots and b with body shots.
		ZombieBehaviour a = Zombie(ZombieType.EASY, -6), b = Zombie(ZombieType.EASY, -3);
		while (!a.dead) Shoot(a, head: true);
		while (!b.dead) Shoot(b);
		// A burst fired into the air adds a miss, so the summary shows 4 hits against 5 shots.
		LevelScene.AimAt(Player.position + Vector3.up * 20);
		Engine.RunFrame(0.05f);
		Fire(true);
		Engine.RunFrames(4, 0.05f);
		Fire(false);
		// Sets the round's time to 125 s, shown as 02:05 and saved as the level's time and the
		// time record.
		ClockOn(125);
		Engine.RunFrames(2, 0.05f);
		Over();

		GameOverScreen screen = Screen;
		Assert.True(screen.gameObject.activeInHierarchy);
		Assert.False(Hud.gameObject.activeInHierarchy);
		Assert.Equal("02:05", screen.TimeToBlizzareText.text);
		Assert.Equal("$ 129", screen.EarnedCashText.text);
		Assert.Equal("2", screen.RoundKillsText.text);
		Assert.Equal("1", screen.HeadshotsText.text);
		Assert.Equal("0", screen.ActivatedBeaconsText.text);
		Assert.Equal("4", screen.PrimaryWeaponText.text);
		Assert.Equal("/5", screen.PrimaryWeaponTextShooted.text);
		Assert.True(screen.KillsRecordImage.activeSelf && screen.TimeRecordmage.activeSelf);
		Assert.False(screen.HeadshotsRecordImage.activeSelf || screen.BeaconRecordImage.activeSelf);
		Assert.True(screen.ClaimButton.activeSelf);
		Assert.Equal("CLAIM", screen.transform.Find("Tip(Clone)/Text").GetComponent<Text>().text);
		// The earned 129 is credited to a balance that starts at zero.
		Assert.Equal(129, PlayerDataManager.Instance.Money);

		// Two more frames let the gameplay report, the score report and the save run.
		Engine.RunFrames(2, 0.05f);
		Assert.Contains(Recorded(), l => l.StartsWith("RegisterGamePlay ") && l.Contains(" GameLength=125 CashEarned=129 CashTotal=129 ")
			&& l.Contains(" BulletsShotPri=5 BulletsHitPri=4 BulletsShotSec=0 BulletsHitSec=0 KillEasy=2 KillMid=0 KillHard=0 KillDan=false Beacons=0 "));
		Assert.Equal(125, ProfileController.Instance.ReportedScores.Single().Value);
		string saved = Saved("playerGameData.txt");
		Assert.Contains("\"LevelsTime\":{\"1\":125}", saved);
		Assert.Contains("\"Money\":129,", saved);
		Assert.Contains("\"killsRecord\":2,", saved);
		Assert.Contains("\"recordTimer\":125,", saved);
		Assert.Empty(Engine.Exceptions);
	}

	[Theory]
	[InlineData("RestartButton", 60, 1)]
	[InlineData("RestartButton", 19, 0)]
	[InlineData("MainMenuButton", 60, 0)]
	public void RestartPlaysTheLevelAgainWithTenEnergyLeftElseAndMainMenuGoToTheMenu(string button, int energy, int level)
	{
		// Each game takes 10 energy. At 60, Restart plays level 1 again, making two games; at 19,
		// only 9 is left, so Restart goes to the menu instead.
		Start(energy);
		Fire(true);
		Engine.RunFrame(0.05f);
		Fire(false);
		Over();
		// The button is chosen by reading the GameOverScreen field of that name through
		// reflection.
		Click((GameObject)typeof(GameOverScreen).GetField(button).GetValue(Screen));
		if (level == 0) Assert.True(Engine.RunUntil(Program.MenuShown, 3000));
		else Assert.True(Engine.RunUntil(() => Application.loadedLevel == 1 && Hud.gameObject.activeInHierarchy && !UIGameResources.Instance.GameOverScreenPrefab.activeInHierarchy, 100));
		Assert.Equal(level, Application.loadedLevel);
		Assert.Equal(level == 1 ? 2 : 1, PlayerDataManager.Instance.CounterOfPlayedGame);
		Assert.Equal(energy - 10, PlayerDataManager.Instance.Energy);
		Assert.Empty(Engine.Exceptions);
	}

	[Fact]
	public void TheShareButtonsPostAndPayOnceADayAndClaimOpensTheAchievements()
	{
		Start();
		ZombieBehaviour zombie = Zombie();
		while (!zombie.dead) Shoot(zombie);
		Over();
		int money = PlayerDataManager.Instance.Money;
		// Each share pays 500, so the two together add 1000 and then disable both buttons and
		// close their panels.
		Click(Screen.ShareToFacebookButton);
		Click(Screen.ShareToTwitterButton);
		string[] posts = Directory.GetFiles(Path.Combine(DataPath, "SocialPosts"), "*.txt").Select(Path.GetFileName).ToArray();
		// A post's file name begins with its network before the first '-', which gives the FB and
		// TWITTER entries.
		Assert.Equal(new[] { "FB", "TWITTER" }, posts.Select(p => p.Split('-')[0]).OrderBy(p => p));
		// Each post carries the picture of the screen, a JPEG.
		Assert.All(posts, p => Assert.Equal(new byte[] { 0xFF, 0xD8 }, File.ReadAllBytes(Path.Combine(DataPath, "SocialPosts", Path.ChangeExtension(p, "jpg"))).Take(2)));
		Assert.Equal(money + 1000, PlayerDataManager.Instance.Money);
		Assert.False(Screen.facebookPanel.activeSelf || Screen.twitterPanel.activeSelf);
		Assert.False(Screen.ShareToFacebookButton.GetComponent<Button>().interactable || Screen.ShareToTwitterButton.GetComponent<Button>().interactable);

		// Claim loads scene 0 and opens the achievements screen.
		Click(Screen.ClaimButton);
		Assert.True(Engine.RunUntil(() => Application.loadedLevel == 0 && UIResources.Instance != null && UIResources.Instance.AchievementsScreenPrefab.activeInHierarchy, 3000));
		Assert.Equal(UIStateManager.UIState.Achievements, UIStateManager.Instance.CurrentState);
		Assert.Empty(Engine.Exceptions);
	}
}
