using System;
using System.Linq;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;
using Xunit;
using Xunit.Abstractions;

public class AchievementsTests : World
{
	readonly ITestOutputHelper log;
	public AchievementsTests(ITestOutputHelper log) { this.log = log; }
	static void Click(GameObject go) { Assert.True(go.activeInHierarchy, go.name); go.GetComponent<Button>().onClick.Invoke(); Engine.RunFrames(10); }

	[Fact]
	public void Probe()
	{
		System.IO.File.WriteAllText(System.IO.Path.Combine(DataPath, "playerGameData.txt"), "{\"Money\":0,\"Energy\":60,\"AllFired\":1200,\"AvarageGameTime\":\"00:08:20\"}");
		StartToMenu();
		Engine.RunFrames(60);
		UIStateManager.Instance.ChangeState(UIStateManager.UIState.Achievements);
		Engine.RunFrames(3);
		var s = UIResources.Instance.AchievementsScreenPrefab.GetComponent<AchievementsScreen>();
		foreach (var l in Program.ScreenTexts()) log.WriteLine(l);
		Click(s.WeaponButton);
		foreach (var l in Program.ScreenTexts().Take(30)) log.WriteLine(l);
		var rows = s.WeaponPanel.transform.Find("See_Achieved").GetComponentsInChildren<AchievementItem>();
		log.WriteLine("rows " + rows.Length);
		var claim = rows[1].transform.Find("Claim");
		log.WriteLine("claim active " + claim.gameObject.activeSelf);
		claim.GetComponent<EventTrigger>().Raise(EventTriggerType.PointerEnter, new PointerEventData(EventSystem.current));
		Engine.RunFrames(3);
		claim.GetComponent<EventTrigger>().Raise(EventTriggerType.PointerEnter, new PointerEventData(EventSystem.current));
		Engine.RunFrames(3);
		log.WriteLine("money " + PlayerDataManager.Instance.Money + " gold " + PlayerDataManager.Instance.Gold + " claim " + claim.gameObject.activeSelf);
		foreach (var l in Program.ScreenTexts().Where(l => l.Contains("Badge") || l.Contains("Count"))) log.WriteLine(l);
		Click(s.BackButton);
		log.WriteLine(Saved("playerAchieveData.txt"));
		foreach (var r in Recorded()) log.WriteLine(r);
		foreach (var p in ProfileController.Instance.ReportedProgress) log.WriteLine(p.Key + " " + p.Value);
		Quit();
		StartToMenu();
		UIStateManager.Instance.ChangeState(UIStateManager.UIState.Achievements);
		Engine.RunFrames(3);
		s = UIResources.Instance.AchievementsScreenPrefab.GetComponent<AchievementsScreen>();
		Click(s.WeaponButton);
		rows = s.WeaponPanel.transform.Find("See_Achieved").GetComponentsInChildren<AchievementItem>();
		log.WriteLine("after restart: claim0 " + rows[0].transform.Find("Claim").gameObject.activeSelf + " claim1 " + rows[1].transform.Find("Claim").gameObject.activeSelf);
		foreach (var l in Program.ScreenTexts().Take(12)) log.WriteLine(l);
		foreach (var e in Engine.Exceptions) log.WriteLine(e.ToString());
	}
}
