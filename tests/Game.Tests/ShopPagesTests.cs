/*
 * Drives the shop through its UI. OpenPage opens the shop, picks a page by its tab and checks that
 * the page replaced the shop screen. The theory buys from each page: an unpaid click must grant
 * nothing, and a paid click must credit the right currency, save it and record one purchase with
 * its price. The two facts check that the special page shows three timed offers, and that an offer
 * shown over a day ago is swapped for one from the reserve. Each test reaches the menu through
 * StartToMenu, and the price and stored PlayerPrefs are set before that call.
 */
using System;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class ShopPagesTests : World
{
	/// Opens the shop, then the page of the given name (gold, cash, special) by its tab.
	static GameObject OpenPage(string page)
	{
		// The shop is opened from the main menu first, and the tab buttons are then read from the
		// shop screen prefab.
		ShopUi.Menu("Shop_Btn");
		var shop = ShopUi.Res.ShopScreenPrefab.GetComponent<ShopScreen>();
		// Only "gold" and "cash" are tested for, so any other name selects both the special button
		// and the special page.
		ShopUi.Click(page == "gold" ? shop.BuyGoldButton : page == "cash" ? shop.BuyCashButton : shop.BuySpecialButton);
		GameObject shown = page == "gold" ? ShopUi.Res.ShopGold : page == "cash" ? ShopUi.Res.ShopCash : ShopUi.Res.ShopSpecial;
		// The chosen page must be active and the shop screen hidden, so the tab swaps screens
		// rather than laying one over the other.
		Assert.True(shown.activeSelf);
		Assert.False(shop.gameObject.activeSelf);
		return shown;
	}

	/// <summary>
	/// Each row gives the page, the button path under that page, the amount credited, the recorded
	/// item id and the price string. The price is parsed with the invariant culture so "0.99" reads
	/// as 0.99 in any locale, and the same string is matched word for word in the recorded Value=
	/// field.
	/// </summary>
	[Theory]
	[InlineData("gold", "Gold100_Btn", 100, "gold_100", "0.99")]
	[InlineData("cash", "Cash25000_Btn", 25000, "ingame_cash_25000", "2.99")]
	[InlineData("gold", "BuyGoldLVL3Button", 500, "gold_500", "4.99")]
	[InlineData("cash", "BuyCashLVL1Button", 5000, "ingame_cash_5000", "0.99")]
	[InlineData("special", "Offers/GoldChest/Buy_Btn", 2000, "gold_2000", "19.99")]
	[InlineData("special", "Offers/CashVault/Buy_Btn", 1000000, "ingame_cash_1000000", "19.99")]
	public void ABuyButtonGrantsOnlyWhatIsPaidForAndRegistersIt(string page, string button, int amount, string item, string price)
	{
		InAppPurchasesManager.Instance.DefaultPrice = float.Parse(price, System.Globalization.CultureInfo.InvariantCulture);
		StartToMenu();
		bool gold = item.StartsWith("gold");
		GameObject shown = OpenPage(page);
		ShopUi.Click(shown, button);
		// Without PayForTests the first click must leave the balance at "0" and register no
		// purchase, so nothing is granted before payment.
		Assert.Equal("0", (gold ? ShopUi.Res.GoldText : ShopUi.Res.CashText).text);
		Assert.DoesNotContain(Recorded(), l => l.StartsWith("RegisterPurchase"));

		// From here purchases succeed, so the second click on the same button is the one that
		// pays. For the Cash25000_Btn row, the cash text must read "25000", playerGameData.txt
		// must contain "Money":25000, and exactly one recorded line must carry
		// Item=ingame_cash_25000 and Value=2.99.
		InAppPurchasesManager.Instance.PayForTests = true;
		ShopUi.Click(shown, button);
		Assert.Equal(amount.ToString(), (gold ? ShopUi.Res.GoldText : ShopUi.Res.CashText).text);
		// Gold goes into the profile file and cash into the game-data file, each under its own
		// JSON key.
		Assert.Contains((gold ? "\"Gold\":" : "\"Money\":") + amount, Saved(gold ? "playerProfileData.txt" : "playerGameData.txt"));
		Assert.Single(Recorded(), l => l.Contains("ItemLocation=shop Item=" + item + " isVirtualItem=true Value=" + price + " Unit=dollar"));
		Assert.Empty(Engine.Exceptions);
	}

	/// <summary>
	/// Returns the names of the active direct children of offers, in hierarchy order, which leaves
	/// out the inactive reserve offers.
	/// </summary>
	static string[] Shown(GameObject offers)
	{
		return offers.transform.Cast<Transform>().Where(t => t.gameObject.activeSelf).Select(t => t.name).ToArray();
	}

	/// <summary>
	/// On a fresh start the first three offers show with nearly a full day (23:59:..) left, and the
	/// last two wait in reserve in their child order.
	/// </summary>
	[Fact]
	public void TheSpecialPageShowsThreeOffersForADayEach()
	{
		StartToMenu();
		GameObject offers = OpenPage("special").transform.Find("Offers").gameObject;
		Assert.Equal(new[] { "GoldChest", "CashVault", "GoldSack" }, Shown(offers));
		Assert.StartsWith("23:59:", offers.transform.Find("GoldChest/Timer").GetComponent<Text>().text);
		Assert.Equal(new[] { "CashBag", "GoldPile" }, offers.GetComponent<SpecialBonusesManager>().BonusesInReserv.Select(o => o.name));
		Assert.Empty(Engine.Exceptions);
	}

	/// <summary>
	/// Each offer's start time is stored in PlayerPrefs under the offer's name, as a
	/// DateTime.ToBinary string. GoldChest started 25 hours ago, so it must be replaced by one of
	/// the two reserve offers, which is placed last with a full day left, and GoldChest moves into
	/// the reserve. CashVault started 2 hours ago, so it stays with 21:59:.. left.
	/// </summary>
	[Fact]
	public void AnOfferShownADayAgoIsSwappedForOneFromTheReserve()
	{
		PlayerPrefs.SetString("GoldChest", DateTime.Now.AddHours(-25).ToBinary().ToString());
		PlayerPrefs.SetString("CashVault", DateTime.Now.AddHours(-2).ToBinary().ToString());
		StartToMenu();
		GameObject offers = OpenPage("special").transform.Find("Offers").gameObject;
		string[] shown = Shown(offers);
		Assert.Equal(3, shown.Length);
		Assert.Equal(new[] { "CashVault", "GoldSack" }, shown.Take(2));
		Assert.Contains(shown[2], new[] { "CashBag", "GoldPile" });
		Assert.StartsWith("21:59:", offers.transform.Find("CashVault/Timer").GetComponent<Text>().text);
		Assert.StartsWith("23:59:", offers.transform.Find(shown[2] + "/Timer").GetComponent<Text>().text);
		Assert.Contains("GoldChest", offers.GetComponent<SpecialBonusesManager>().BonusesInReserv.Select(o => o.name));
	}
}
