using System;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using Xunit;
using Xunit.Abstractions;

public class ProfileTests : World
{
	readonly ITestOutputHelper log;
	public ProfileTests(ITestOutputHelper log) { this.log = log; }
	static void Click(GameObject go) { Assert.True(go.activeInHierarchy, go.name); go.GetComponent<Button>().onClick.Invoke(); Engine.RunFrames(10); }
	static void Click(Component c) { Click(c.gameObject); }

	[Fact]
	public void Probe()
	{
		System.IO.File.WriteAllText(System.IO.Path.Combine(DataPath, "playerGameData.txt"), "{\"Money\":3000,\"Energy\":60,\"AvarageGameTime\":\"00:08:20\",\"RoundsFired\":400,\"RoundsHit\":120,\"Kills\":77,\"CounterOfPlayedGame\":4,\"headshot\":10}");
		StartToMenu();
		UIStateManager.Instance.ChangeState(UIStateManager.UIState.Profile);
		Engine.RunFrames(3);
		var p = UIResources.Instance.ProfileScreenPrefab.GetComponent<ProfileScreen>();
		foreach (var l in Program.ScreenTexts()) log.WriteLine(l);
		for (int i = 0; i < 4 && p.luckBoostBtn.gameObject.activeSelf; i++) { Click(p.luckBoostBtn); log.WriteLine("luck " + p.luckText.text + " money " + PlayerDataManager.Instance.Money + " bucks " + UIResources.Instance.CashUp.activeSelf + " price " + p.luckBoostBtn.transform.Find("Price").GetComponent<Text>().text); }
		Click(p.editedButton);
		log.WriteLine("popup " + UIResources.Instance.PressNamePopUp.activeSelf);
		var field = UIResources.Instance.PressNamePopUp.GetComponentInChildren<InputField>();
		var nick = UIResources.Instance.PressNamePopUp.GetComponent<PressNickName>();
		field.text = "";
		field.text = "ZED";
		log.WriteLine("ok " + nick.oK.interactable);
		field.text = "";
		log.WriteLine("ok " + nick.oK.interactable);
		field.text = "Dan";
		Click(nick.oK);
		log.WriteLine("popup " + UIResources.Instance.PressNamePopUp.activeSelf + " name " + PlayerDataManager.Instance.PlayerName + " " + p.PlayerNameText.text);
		Click(p.BackButton);
		log.WriteLine(UIStateManager.Instance.CurrentState + " " + Saved("playerProfileData.txt"));
		foreach (var e in Engine.Exceptions) log.WriteLine(e.ToString());
	}
}
