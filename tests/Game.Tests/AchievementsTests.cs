using System.Linq;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;
using Xunit;

public class AchievementsTests : World
{
	static AchievementsScreen Open()
	{
		ShopUi.Menu("Achievements_Btn");
		return ShopUi.Res.AchievementsScreenPrefab.GetComponent<AchievementsScreen>();
	}

	static AchievementItem[] Rows(GameObject panel) { return panel.transform.Find("See_Achieved").GetComponentsInChildren<AchievementItem>(); }

	static string[] Badges(AchievementsScreen screen)
	{
		// A hidden badge reads "-", so the array gives each tab's badge count in order and marks
		// the hidden ones.
		return screen.AchivePanelScrolls.Select(b => b.activeSelf ? b.GetComponentInChildren<Text>().text : "-").ToArray();
	}

	static void Claim(AchievementItem row)
	{
		// The claim trigger pays on pointer entry; the three frames let the payout and the screen
		// update land before the caller checks.
		row.transform.Find("Claim").GetComponent<EventTrigger>().Raise(EventTriggerType.PointerEnter, new PointerEventData(EventSystem.current));
		Engine.RunFrames(3);
	}

	[Fact]
	public void AStepClosesWhenItsCounterPassesTheTargetAndTheBadgeCountsIt()
	{
		// A count of 99 leaves the first weapons step open until the one extra shot below.
		ShopUi.Save(DataPath, "playerGameData.txt", "{\"Energy\":60,\"AllFired\":99}");
		StartToMenu();
		Engine.RunFrames(30);
		Achievement fire = GameManager.Instance.AchieveManager.Achivments[AchieveManager.AchieveCategory.WEAPONS][0];
		Assert.False(fire.StepStatus(0));
		PlayerDataManager.Instance.Fire();
		Engine.RunFrames(30);
		Assert.True(fire.StepStatus(0));
		Assert.False(fire.StepStatus(1));
		AchievementsScreen screen = Open();
		// Only the sixth badge shows, counting the one closed but unclaimed step.
		Assert.Equal(new[] { "-", "-", "-", "-", "-", "1" }, Badges(screen));
		Assert.Empty(Engine.Exceptions);
	}

	[Fact]
	public void TheTabsShowEachCategorysRowsWithProgressAndRewards()
	{
		StartToMenu();
		AchievementsScreen screen = Open();
		Assert.Equal(12, Rows(screen.AmmunitionPanel).Length);
		ShopUi.Click(screen.RadarButton);
		Assert.Equal("BEACONS", screen.TextOfPanel.text);
		Assert.False(screen.AmmunitionPanel.activeSelf);
		Assert.True(screen.RadarButtonDis.activeSelf);
		Assert.False(screen.RadarButton.activeSelf);
		AchievementItem[] rows = Rows(screen.RadarPanel);
		Assert.Equal(9, rows.Length);
		Assert.Equal(new[] { "ACTIVATE 6 IN 1", "0/6", "Activate 6 beacons in 1 game", "300" }, new[] { rows[0].AchieveName, rows[0].CurrentProgress, rows[0].Description, rows[0].Loot }.Select(t => t.text));
		Assert.Equal("20", rows[4].Gold.GetComponentInChildren<Text>().text);
		Assert.False(rows[0].Gold.activeSelf);

		ShopUi.Click(screen.GirlButton);
		Assert.Equal("HOW I KILLED ZOMBIES", screen.TextOfPanel.text);
		Assert.False(screen.RadarPanel.activeSelf);
		Assert.True(screen.RadarButton.activeSelf);
		Assert.Equal("Achieve 3 kills in 2 seconds", Rows(screen.GirlPanel)[0].Description.text);
		Assert.Empty(Engine.Exceptions);
	}

	[Fact]
	public void AClaimPaysItsRewardOnceIsRegisteredAndSurvivesARestart()
	{
		ShopUi.Save(DataPath, "playerGameData.txt", "{\"Energy\":60,\"AllFired\":5000}");
		StartToMenu();
		Engine.RunFrames(60);
		AchievementsScreen screen = Open();
		// 5000 shots close three weapons steps, so that badge reads 3.
		Assert.Equal("3", Badges(screen)[5]);
		ShopUi.Click(screen.WeaponButton);
		AchievementItem[] rows = Rows(screen.WeaponPanel);
		Assert.Equal("5000\n/5000", rows[2].CurrentProgress.text);
		Assert.True(rows[2].transform.Find("Claim").gameObject.activeSelf);
		Claim(rows[2]);
		// The second claim must pay nothing, so gold stays at 5 and one analytics line is
		// recorded.
		Claim(rows[2]);
		Assert.Equal("5", ShopUi.Res.GoldText.text);
		Assert.Equal("0", ShopUi.Res.CashText.text);
		Assert.False(rows[2].transform.Find("Claim").gameObject.activeSelf);
		Assert.Equal("2", Badges(screen)[5]);
		Assert.Single(Recorded(), l => l.Contains("ItemLocation=achievements Item=TotalBullets isVirtualItem=true Value=5 Unit=gold"));
		ShopUi.Click(rows[0].GetLootBtn); // the row's claim button pays as its pointer entry does
		Assert.Equal("100", ShopUi.Res.CashText.text);
		ShopUi.Click(screen.BackButton);
		// The saved entry keyed "5" marks the first and third steps claimed, as the two claims
		// above did.
		Assert.Contains("\"5\":[1,0,1,0", Saved("playerAchieveData.txt"));

		Quit();
		StartToMenu();
		Engine.RunFrames(60);
		screen = Open();
		ShopUi.Click(screen.WeaponButton);
		rows = Rows(screen.WeaponPanel);
		// After the restart only the second row can still be claimed, matching a badge of 1.
		Assert.Equal(new[] { false, true, false, false }, rows.Take(4).Select(r => r.transform.Find("Claim").gameObject.activeSelf));
		Assert.Equal("1", Badges(screen)[5]);
		Assert.Equal(5, PlayerDataManager.Instance.Gold);
		Assert.Empty(Engine.Exceptions);
	}

	[Fact]
	public void TheHeadshotsRecordKeptAtGameOverClosesTheHeadshotsStep()
	{
		StartToMenu();
		ShopUi.Menu("Play_Btn");
		ShopUi.Click(ShopUi.Res.SelectLevelScreenPrefab, "Level1_Btn");
		Assert.True(Engine.RunUntil(() => UIStateManager.Instance.CurrentState == UIStateManager.UIState.Game && Object.FindObjectOfType<UIGameResources>() != null, 300));
		Achievement headshots = GameManager.Instance.AchieveManager.Achivments[AchieveManager.AchieveCategory.HOW_I_KILLED_ZOMBIES][4];
		// Headshots during play alone leave the step open; it closes only once game over keeps the
		// record.
		for (int i = 0; i < 5; i++) UIGameResources.Instance.FatalityTextPrefab.HeadShot();
		Engine.RunFrames(30);
		Assert.False(headshots.StepStatus(0));
		UIGameResources.Instance.HumanFreandlyFire.ReceiveDamage(100); // the human's death ends the round
		Assert.True(Engine.RunUntil(() => UIStateManager.Instance.CurrentState == UIStateManager.UIState.GameOver, 100, 0.05f));
		Engine.RunFrames(30);
		Assert.Equal(5, PlayerDataManager.Instance.headshotsRecord);
		Assert.True(headshots.StepStatus(0));
		Assert.False(headshots.StepStatus(1));
	}
}
