// The host's part: what a level's human, power-up and game-over objects hold besides the scripts LevelScene lays out, as the
// scene file would: the buttons' labels and inspector listeners (the game-over screen, the revive popup, the power-up
// purchase popups), the game-over tips, the power-up boxes' fall once shot; and what "play" prints of them.
using System.Linq;
using UnityEngine;
using UnityEngine.UI;

public static class LevelParts
{
	/// The tips the game-over screen may add, in the order of PlayerDataManager.PopUpList.
	public static readonly string[] Tips = { "CLAIM", "UPGRADE WEAPONS", "BOOST PROFILE", "SPECIAL WEAPONS", "UNLOCK MAP" };

	public static void Add(UIGameResources res)
	{
		GameScreen hud = res.GameScreen;
		foreach (GameObject popup in new[] { hud.GoatPopUp, hud.CatPopUp, hud.BulletPopUp })
		{
			Label(popup.transform.Find("Back/BuyNow_Btn").gameObject, "BUY NOW");
			Label(popup.transform.Find("Back/Close_Btn").gameObject, "CLOSE");
		}
		Close(hud.GoatPopUp).AddListener(hud.CloseBtnGoat);
		Close(hud.CatPopUp).AddListener(hud.CloseBtnCat);
		Close(hud.BulletPopUp).AddListener(hud.CloseBtnBullet);

		// The revive offer: watch an ad to save the human, or give up.
		var lucky = res.AdrenalineScreen.GetComponent<WhatALuckyPopup>();
		Builder.Widget<Text>("Title", lucky.transform).text = "WHAT A LUCK! SAVE HIM?";
		Button revive = Builder.Widget<Button>("Revive_Btn", lucky.transform);
		revive.onClick.AddListener(lucky.ToSaveDan);
		revive.onClick.AddListener(() => lucky.gameObject.SetActive(false));
		Label(lucky.transform.Find("Revive_Btn").gameObject, "WATCH AD");
		Builder.Widget<Button>("NoThanks_Btn", lucky.transform).onClick.AddListener(lucky.ToGameOver);
		Label(lucky.transform.Find("NoThanks_Btn").gameObject, "NO THANKS");

		var over = res.GameOverScreenPrefab.GetComponent<GameOverScreen>();
		Label(over.MainMenuButton, "MAIN MENU");
		Label(over.RestartButton, "RESTART");
		Label(over.ClaimButton, "CLAIM");
		Label(over.ShareToFacebookButton, "SHARE");
		Label(over.ShareToTwitterButton, "TWEET");
		Label(over.ShareToEveryplayButton, "VIDEO");
		over.AmountOfRewardForFacebookShareText.GetComponent<Text>().text = over.AmountOfRewardForTwitterShareText.GetComponent<Text>().text = "+500";
		over.ClaimButton.GetComponent<Button>().onClick.AddListener(over.Claim);
		// The level's sharing service: its buttons are the screen's share buttons.
		var social = Builder.Object("SocialManager").AddComponent<SocialManager>();
		social.Facebook = over.ShareToFacebookButton.GetComponent<Button>();
		social.Twitter = over.ShareToTwitterButton.GetComponent<Button>();
		social.facebookSharingInfo = MenuBonuses.SharingPopup("FacebookSharingInfo", res.GameOverScreenPrefab.transform.parent.parent);
		social.twitterSharingInfo = MenuBonuses.SharingPopup("TwitterSharingInfo", res.GameOverScreenPrefab.transform.parent.parent);
		over.ClaimButton.SetActive(false);
		over.Congradulations.SetActive(false);
		foreach (GameObject mark in new[] { over.TimeRecordmage, over.BeaconRecordImage, over.HeadshotsRecordImage, over.KillsRecordImage })
			Builder.Widget<Text>("Text", mark.transform).text = "NEW RECORD";
		over.levelPrefabs = Tips.Select(tip => Engine.BuildAsset(() =>
		{
			GameObject go = GameObject.CreateUI("Tip");
			Builder.Widget<Text>("Text", go.transform).text = tip;
			return go;
		})).ToArray();

		foreach (GameObject box in res.PowerUpBox) box.AddComponent<PowerUpBoxFall>();
		// The human's cover trigger reaches a zombie at his side, where it stands to strike (1.2 away).
		res.Guy.GetComponent<HumanBehaviour>().cenzureTrigger.GetComponent<SphereCollider>().radius = 1.5f;
	}

	static Button.ButtonClickedEvent Close(GameObject popup) { return popup.transform.Find("Back/Close_Btn").GetComponent<Button>().onClick; }

	static void Label(GameObject button, string text)
	{
		Text label = button.GetComponentInChildren<Text>(true);
		(label != null ? label : Builder.Widget<Text>("Text", button.transform)).text = text;
	}

	static bool offered;

	/// Called by "play" each frame: prints the revive offer when it shows, and the game-over screen's texts once the game is
	/// over (then true).
	public static bool Over(float seconds)
	{
		bool offer = UIGameResources.Instance.AdrenalineScreen.activeInHierarchy;
		if (offer && !offered) System.Console.WriteLine(string.Format("{0,3:0} s: the human is down, revive offered", seconds));
		offered = offer;
		if (UIStateManager.Instance.CurrentState != UIStateManager.UIState.GameOver) return false;
		System.Console.WriteLine(string.Format("{0,3:0} s: game over", seconds));
		foreach (string text in Program.ScreenTexts().Where(t => t.StartsWith("GameOver/"))) System.Console.WriteLine("  " + text.Substring(9));
		return true;
	}
}

/// A power-up box's physics: it hangs where it shows; shot down, it falls under gravity through the ground, where
/// DestroyPowerUpBox hands out its power-up.
public class PowerUpBoxFall : MonoBehaviour
{
	float speed;

	void Update()
	{
		if (GetComponent<DestroyPowerUpBox>().CurrentHealth > 0)
		{
			speed = 0;
			return;
		}
		speed += 9.81f * Time.deltaTime;
		transform.position += Vector3.down * speed * Time.deltaTime;
	}
}
