// The host's part: the menu's energy popup (named Energy_up, as the code finds it) with its buy and watch buttons, the
// top menu's energy button that opens it, and the sharing buttons of the options page with their popups.
using GameSDK;
using UnityEngine;
using UnityEngine.UI;

public static class MenuBonuses
{
	/// The gold price of a full energy bar on the popup's gold button.
	public const int EnergyGoldPrice = 10;

	public static void Build(UIResources res)
	{
		var stats = GameObject.Find("PlayerStats").GetComponent<PlayerStatsBehaviour>();
		GameObject popup = res.EnergyPopUp;
		popup.name = "Energy_up";
		res.EnergyNotFull.transform.SetParent(popup.transform, false);
		res.EnergyFull.transform.SetParent(popup.transform, false);
		res.BuyEnergyButton.transform.SetParent(res.EnergyNotFull.transform, false);
		res.BackToMenuButton.transform.SetParent(popup.transform, false);
		Builder.Widget<Button>("Gold_Btn", res.EnergyNotFull.transform).onClick.AddListener(() => stats.BuyEnergyGold(EnergyGoldPrice));
		Builder.Widget<Button>("Watch_Btn", res.EnergyNotFull.transform).onClick.AddListener(() => stats.BuyEnergyWatch(res.EnergyCountWatch));
		popup.SetActive(false);
		res.GoldUp.SetActive(false);
		Button open = Builder.Widget<Button>("Energy_Btn", res.TopMenuScreenPrefab.transform);
		open.onClick.AddListener(stats.OpenEnergyPopUp);
		open.onClick.AddListener(() => UIStateManager.Instance.AH_EnergyUp(true));

		var social = Builder.Object("SocialManager").AddComponent<SocialManager>();
		social.Facebook = Builder.Widget<Button>("Facebook_Btn", res.Options.transform);
		social.Twitter = Builder.Widget<Button>("Twitter_Btn", res.Options.transform);
		social.Facebook.onClick.AddListener(() => social.TryShare(SocialType.FB));
		social.Twitter.onClick.AddListener(() => social.TryShare(SocialType.TWITTER));
		social.facebookSharingInfo = SharingPopup("FacebookSharingInfo", res.canvas);
		social.twitterSharingInfo = SharingPopup("TwitterSharingInfo", res.canvas);
	}

	/// A hidden popup with its message and the reward coin shown on success.
	public static SharingInfoPanelPopup SharingPopup(string name, Transform canvas)
	{
		GameObject go = GameObject.CreateUI(name, canvas);
		var popup = go.AddComponent<SharingInfoPanelPopup>();
		popup.shareTextInfo = Builder.Widget<Text>("Info", go.transform);
		popup.objectsToDisable = new[] { Builder.Widget<Image>("Reward", go.transform).gameObject };
		go.SetActive(false);
		return popup;
	}
}
