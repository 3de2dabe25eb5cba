// Stands in for the in-app billing service.
using System;
using System.Collections.Generic;
using System.Globalization;

/// <summary>
/// No store is reached: a purchase is asked for and never paid, so PurchaseProduct does not call
/// back, unless a test sets PayForTests; then it calls back at once with the product and its price.
/// </summary>
public class InAppPurchasesManager
{
	static InAppPurchasesManager s_Instance;

	/// <summary>Set only by a test's own call; nothing in the game sets it.</summary>
	public bool PayForTests;
	/// <summary>The price of every product.</summary>
	public float DefaultPrice = 0.99f;
	/// <summary>Every product asked for, in order.</summary>
	public List<string> Requested = new List<string>();

	public static InAppPurchasesManager Instance
	{
		get { return s_Instance ?? (s_Instance = new InAppPurchasesManager()); }
	}

	/// <summary>
	/// The price as the store shows it, e.g. "$0.99".
	/// </summary>
	public string GetPrice(string sku)
	{
		return "$" + DefaultPrice.ToString("0.00", CultureInfo.InvariantCulture);
	}

	public void PurchaseProduct(string sku, Action<string, float> callback)
	{
		Requested.Add(sku);
		if (PayForTests && callback != null)
			callback(sku, DefaultPrice);
	}
}
