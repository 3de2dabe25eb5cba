using System;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using Xunit;
using Xunit.Abstractions;

public class ShopPagesTests : World
{
	readonly ITestOutputHelper log;
	public ShopPagesTests(ITestOutputHelper log) { this.log = log; }
	static void Click(GameObject go) { Assert.True(go.activeInHierarchy, go.name); go.GetComponent<Button>().onClick.Invoke(); Engine.RunFrames(10); }
	static void Click(Component c) { Click(c.gameObject); }

	[Fact]
	public void Probe()
	{
		PlayerPrefs.SetString("GoldChest", DateTime.Now.AddHours(-25).ToBinary().ToString());
		PlayerPrefs.SetString("CashVault", DateTime.Now.AddHours(-2).ToBinary().ToString());
		StartToMenu();
		UIStateManager.Instance.ChangeState(UIStateManager.UIState.Shop);
		Engine.RunFrames(3);
		var shop = UIResources.Instance.ShopScreenPrefab.GetComponent<ShopScreen>();
		Click(shop.BuyGoldButton);
		log.WriteLine("state " + UIStateManager.Instance.CurrentState + " gold page " + UIResources.Instance.ShopGold.activeSelf);
		foreach (var l in Program.ScreenTexts()) log.WriteLine(l);
		Click(UIResources.Instance.ShopGold.transform.Find("Gold100_Btn"));
		log.WriteLine("gold " + PlayerDataManager.Instance.Gold + " " + string.Join(",", InAppPurchasesManager.Instance.Requested));
		InAppPurchasesManager.Instance.PayForTests = true;
		Click(UIResources.Instance.ShopGold.transform.Find("Gold100_Btn"));
		log.WriteLine("gold " + PlayerDataManager.Instance.Gold + " text " + UIResources.Instance.GoldText.text);
		log.WriteLine(Saved("playerProfileData.txt"));
		UIStateManager.Instance.ChangeState(UIStateManager.UIState.Shop); Engine.RunFrames(3);
		log.WriteLine("after esc state " + UIStateManager.Instance.CurrentState + " shop " + shop.gameObject.activeSelf + " gold page " + UIResources.Instance.ShopGold.activeSelf);
		Click(shop.BuySpecialButton);
		foreach (var l in Program.ScreenTexts()) log.WriteLine(l);
		Engine.RunFrames(30);
		foreach (var l in Program.ScreenTexts()) log.WriteLine(l);
		foreach (Transform o in UIResources.Instance.ShopSpecial.transform.GetChild(0)) log.WriteLine(o.name + " " + o.gameObject.activeSelf);
		log.WriteLine(System.IO.File.ReadAllText(System.IO.Path.Combine(DataPath, "PlayerPrefs.txt")));
		foreach (var r in Recorded()) log.WriteLine(r);
		foreach (var e in Engine.Exceptions) log.WriteLine(e.ToString());
	}
}
