/*
 * Tests the main menu's screen navigation: which screens each button opens, how Escape walks back
 * through them, the options and exit popups, the menu guy's tap, and the colours of pressed
 * buttons. Click and Escape each run one frame so the UI state can settle before the asserts.
 * Shown lists the active screens, which are the direct children of the object tagged UIScreens.
 */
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
		// Only the children's own active flags are read, so a screen under an inactive parent
		// would still count.
		return GameObject.FindGameObjectWithTag("UIScreens").transform.Cast<Transform>().Where(t => t.gameObject.activeSelf).Select(t => t.name).ToArray();
	}

	[Theory]
	[InlineData("Play_Btn", State.LevelSelect, "SelectLevel")]
	[InlineData("Shop_Btn", State.Shop, "TopMenu,Shop")]
	[InlineData("Profile_Btn", State.Profile, "TopMenu,Profile")]
	[InlineData("Achievements_Btn", State.Achievements, "TopMenu,Achievements")]
	public void EachMainMenuButtonOpensItsScreenAndEscapeReturns(string button, State state, string screens)
	{
		StartToMenu();
		Click(Res.MainMenuScreenPrefab.transform.Find(button).gameObject);
		Assert.Equal(state, UIStateManager.Instance.CurrentState);
		// Both lists are sorted, so the order of the children does not matter.
		Assert.Equal(screens.Split(',').OrderBy(s => s), Shown().OrderBy(s => s));
		Escape();
		Assert.Equal(State.MainMenu, UIStateManager.Instance.CurrentState);
		Assert.Equal(new[] { "MainMenu", "TopMenu" }, Shown().OrderBy(s => s));
		// A second Escape on the main menu opens the exit popup.
		Escape();
		Assert.True(Res.ExitPopUp.activeSelf);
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
		// The gold shop replaces the shop screen, and Escape brings the shop back.
		Assert.False(Res.ShopScreenPrefab.activeSelf);
		Escape();
		Assert.Equal(State.Shop, UIStateManager.Instance.CurrentState);
		Assert.True(Res.ShopScreenPrefab.activeSelf);
		Click(shop.BuySpecialButton);
		Assert.True(Res.ShopSpecial.activeSelf);
		Escape();
		Click(Res.ShopScreenPrefab.transform.Find("Weapons_Btn").gameObject);
		// The weapon shop shows with only the top menu beside it.
		Assert.Equal(new[] { "TopMenu", "WeaponShop" }, Shown().OrderBy(s => s));
		Escape();
		Assert.Equal(State.Shop, UIStateManager.Instance.CurrentState);
		// The shop's back button returns to the main menu directly, without Escape.
		Click(shop.BackButton);
		Assert.Equal(State.MainMenu, UIStateManager.Instance.CurrentState);
		Assert.True(Res.MainMenuScreenPrefab.activeSelf);
		Assert.Empty(Engine.Exceptions);
	}

	[Fact]
	public void TheOptionsPopupIsClosedByEscapeOrItsCloseButton()
	{
		StartToMenu();
		Click(Res.MainMenuScreenPrefab.transform.Find("Options_Btn").gameObject);
		Assert.Equal(new[] { "MainMenu", "Options", "TopMenu" }, Shown().OrderBy(s => s));
		Escape();
		Assert.Equal(new[] { "MainMenu", "TopMenu" }, Shown().OrderBy(s => s));
		// Escape that closes the options popup must not also open the exit popup.
		Assert.False(Res.ExitPopUp.activeSelf);
		Click(Res.MainMenuScreenPrefab.transform.Find("Options_Btn").gameObject);
		Click(Res.Options.transform.Find("Close_Btn").gameObject);
		Assert.Equal(new[] { "MainMenu", "TopMenu" }, Shown().OrderBy(s => s));
	}

	[Fact]
	public void ATapOnTheMenuGuyPlaysHisNextMove()
	{
		StartToMenu();
		var guy = Res.PlayerPrefab.GetComponent<GuyMainMenu>();
		Animator animator = guy.GetComponent<Animator>();
		string[] moves = { "idle", "Pushups", "IdleA", "IdleB", "WhithGun" };
		// He has run in to his spot; a tap during his push-ups is ignored.
		Assert.True(Engine.RunUntil(() => Vector3.Distance(guy.transform.localPosition, guy.Points[0].localPosition) < 0.2f && !animator.GetBool("Pushups"), 600));
		// Single throws unless exactly one move flag is set.
		string before = moves.Single(animator.GetBool);
		// The click lands on screen one unit above his origin.
		Input.mousePosition = Camera.main.WorldToScreenPoint(guy.transform.position + Vector3.up);
		Input.PressKey(KeyCode.Mouse0);
		Engine.RunFrame(0.05f);
		Assert.NotEqual(before, moves.Single(animator.GetBool));
	}

	[Fact]
	public void PressingPlayAndQuitChangesTheirColours()
	{
		StartToMenu();
		GameObject play = Res.MainMenuScreenPrefab.transform.Find("Play_Btn").gameObject;
		play.GetComponent<EventTrigger>().Raise(EventTriggerType.PointerDown, null);
		Assert.Equal(Color.black, play.GetComponentInChildren<Text>().color);
		play.GetComponent<EventTrigger>().Raise(EventTriggerType.PointerUp, null);
		Assert.Equal(Color.white, play.GetComponentInChildren<Text>().color);
		GameObject quit = Res.ExitPopUp.transform.Find("Quit_Btn").gameObject;
		// The normal colour is kept so the release can be checked against it.
		Color normal = quit.GetComponent<Image>().color;
		quit.GetComponent<EventTrigger>().Raise(EventTriggerType.PointerDown, null);
		Assert.Equal(Color.yellow, quit.GetComponent<Image>().color);
		quit.GetComponent<EventTrigger>().Raise(EventTriggerType.PointerUp, null);
		Assert.Equal(normal, quit.GetComponent<Image>().color);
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
		// A third Escape reopens the exit popup so that Quit can be clicked.
		Escape();
		Click(Res.ExitPopUp.transform.Find("Quit_Btn").gameObject);
		Assert.True(Application.quitRequested);
		// Quitting saves the game data with the money at 0.
		Assert.Contains("\"Money\":0", Saved("playerGameData.txt"));
		Assert.Empty(Engine.Exceptions);
	}
}
