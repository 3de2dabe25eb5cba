using System.Linq;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;
using Xunit;
using State = UIStateManager.UIState;

public class ScreenTests : World
{
	static UIResources Res { get { return UIResources.Instance; } }

	static void Click(GameObject button) { button.GetComponent<Button>().onClick.Invoke(); Engine.RunFrame(0.05f); }

	static void Escape() { Input.PressKey(KeyCode.Escape); Engine.RunFrame(0.05f); }

	static string[] Shown()
	{
		return GameObject.FindGameObjectWithTag("UIScreens").transform.Cast<Transform>().Where(t => t.gameObject.activeSelf).Select(t => t.name).ToArray();
	}

	[Theory]
	[InlineData(State.MainMenu, "MainMenu,TopMenu")]
	[InlineData(State.LevelSelect, "SelectLevel")]
	[InlineData(State.Shop, "TopMenu,Shop")]
	[InlineData(State.WeaponShop, "TopMenu,WeaponShop")]
	[InlineData(State.Profile, "TopMenu,Profile")]
	[InlineData(State.Achievements, "TopMenu,Achievements")]
	[InlineData(State.Settings, "Settings")]
	[InlineData(State.ShopGold, "TopMenu,ShopGold")]
	[InlineData(State.Options, "MainMenu,TopMenu,Options")]
	public void EachStateOpensItsScreensAndHidesTheOthers(State state, string screens)
	{
		StartToMenu();
		UIStateManager.Instance.ChangeState(state);
		Engine.RunFrame(0.05f);
		Assert.Equal(state, UIStateManager.Instance.CurrentState);
		Assert.Equal(screens.Split(',').OrderBy(s => s), Shown().OrderBy(s => s));
	}

	[Fact]
	public void ShopButtonsAndEscapeWalkTheHistoryBack()
	{
		StartToMenu();
		Click(Res.MainMenuScreenPrefab.transform.Find("Shop_Btn").gameObject);
		Assert.Equal(State.Shop, UIStateManager.Instance.CurrentState);
		var shop = Res.ShopScreenPrefab.GetComponent<ShopScreen>();
		Click(shop.BuyGoldButton);
		Assert.True(Res.ShopGold.activeSelf);
		Assert.False(Res.ShopScreenPrefab.activeSelf);
		Escape();
		Assert.Equal(State.Shop, UIStateManager.Instance.CurrentState);
		Assert.True(Res.ShopScreenPrefab.activeSelf);
		Click(shop.BuySpecialButton);
		Assert.True(Res.ShopSpecial.activeSelf);
		Escape();
		Click(shop.BackButton);
		Assert.Equal(State.MainMenu, UIStateManager.Instance.CurrentState);
		Assert.True(Res.MainMenuScreenPrefab.activeSelf);
		Assert.Empty(Engine.Exceptions);
	}

	[Fact]
	public void APopupRecordedOnTheMenuIsClosedByEscape()
	{
		StartToMenu();
		Res.GoldUp.SetActive(true);
		UIStateManager.Instance.AddToHistory(new[] { Res.MainMenuScreenPrefab }, new[] { true }, State.MainMenu);
		UIStateManager.Instance.AH_GoldUp(true);
		Escape();
		Assert.False(Res.GoldUp.activeSelf);
		Assert.True(Res.MainMenuScreenPrefab.activeSelf);
		Assert.False(Res.ExitPopUp.activeSelf);
	}

	[Fact]
	public void SettingsBackReturnsToTheScreenItWasOpenedFrom()
	{
		StartToMenu();
		UIStateManager.Instance.ChangeState(State.Profile);
		UIStateManager.Instance.ChangeState(State.Settings);
		Click(Res.SettingsScreenPrefab.GetComponent<SettingsScreen>().BackButton);
		Assert.Equal(State.Profile, UIStateManager.Instance.CurrentState);
		Assert.True(Res.ProfileScreenPrefab.activeSelf);
	}

	[Fact]
	public void EscapeOnTheMainMenuShowsTheExitPopupThenTheMenuAndQuitSaves()
	{
		StartToMenu();
		Escape();
		Assert.True(Res.ExitPopUp.activeSelf);
		Escape();
		Assert.False(Res.ExitPopUp.activeSelf);
		Assert.True(Res.MainMenuScreenPrefab.activeSelf);
		Escape();
		Click(Res.ExitPopUp.transform.Find("Quit_Btn").gameObject);
		Assert.True(Application.quitRequested);
		Assert.Contains("\"Money\":0", Saved("playerGameData.txt"));
		Assert.Empty(Engine.Exceptions);
	}
}
