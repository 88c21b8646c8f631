// Stand-in for the Google Play billing plugin (GoogleIAB), which can't be had here. Answers arrive on
// the next frame, as the store's do, and are unpaid: nothing is owned and a purchase fails, unless a
// test's own call has set testBoughtSku.
using System;
using System.Collections.Generic;
using UnityEngine;

public class GooglePurchase
{
	public string productId;
}

public class GoogleSkuInfo
{
}

public static class GoogleIAB
{
	// Only a test sets this: the product that the store then answers as bought.
	public static string testBoughtSku;

	public static void init(string publicKey)
	{
		Debug.Log("GoogleIAB.init");
		UnityHost.Later(() => GoogleIABManager.billingSupportedEvent?.Invoke());
	}

	public static void queryInventory(string[] skus)
	{
		Debug.Log("GoogleIAB.queryInventory " + string.Join(",", skus));
		var owned = new List<GooglePurchase>();
		var infos = new List<GoogleSkuInfo>();
		foreach (var sku in skus)
		{
			infos.Add(new GoogleSkuInfo());
			if (sku == testBoughtSku) owned.Add(new GooglePurchase { productId = sku });
		}
		UnityHost.Later(() => GoogleIABManager.queryInventorySucceededEvent?.Invoke(owned, infos));
	}

	public static void purchaseProduct(string sku)
	{
		Debug.Log("GoogleIAB.purchaseProduct " + sku);
		if (sku == testBoughtSku)
			UnityHost.Later(() => GoogleIABManager.purchaseSucceededEvent?.Invoke(new GooglePurchase { productId = sku }));
		else
			UnityHost.Later(() => GoogleIABManager.purchaseFailedEvent?.Invoke("purchase of " + sku + " was not paid"));
	}
}

public static class GoogleIABManager
{
	public static Action billingSupportedEvent;
	public static Action<string> billingNotSupportedEvent;
	public static Action<List<GooglePurchase>, List<GoogleSkuInfo>> queryInventorySucceededEvent;
	public static Action<string> queryInventoryFailedEvent;
	public static Action<string, string> purchaseCompleteAwaitingVerificationEvent;
	public static Action<GooglePurchase> purchaseSucceededEvent;
	public static Action<string> purchaseFailedEvent;
	public static Action<GooglePurchase> consumePurchaseSucceededEvent;
	public static Action<string> consumePurchaseFailedEvent;
}
