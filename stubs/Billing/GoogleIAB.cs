// Stand-in for Prime31's Google In-App Billing plugin (GoogleIAB, GoogleIABManager, GooglePurchase, GoogleSkuInfo).
// Billing is supported and inventory queries succeed with what the game asked and no purchases, but no purchase is
// ever paid: purchaseProduct fails as not paid. Answers arrive on the next frame, as the plugin's do.
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

/// <summary>
/// Each answer is posted through Engine.RunOnMainThread to GoogleIABManager's static events, and
/// GoogleIAB keeps owned purchases in a static list that queryInventory filters by the asked SKUs
/// and consumeProduct removes from, taking the first match for each SKU.
/// </summary>
public class GooglePurchase
{
	public string packageName, orderId, productId, developerPayload, purchaseToken, signature, originalJson;
	public long purchaseTime;
	public int purchaseState;
	public override string ToString() { return "GooglePurchase " + productId + " " + orderId; }
}

public class GoogleSkuInfo
{
	public string title, price, type, description, productId;
	public override string ToString() { return "GoogleSkuInfo " + productId + " " + price; }
}

public static class GoogleIABManager
{
	public static event Action billingSupportedEvent;
	public static event Action<string> billingNotSupportedEvent;
	public static event Action<List<GooglePurchase>, List<GoogleSkuInfo>> queryInventorySucceededEvent;
	public static event Action<string> queryInventoryFailedEvent;
	public static event Action<string, string> purchaseCompleteAwaitingVerificationEvent;
	public static event Action<GooglePurchase> purchaseSucceededEvent;
	public static event Action<string> purchaseFailedEvent;
	public static event Action<GooglePurchase> consumePurchaseSucceededEvent;
	public static event Action<string> consumePurchaseFailedEvent;

	internal static void Raise(Action a) { Engine.RunOnMainThread(a); }
	internal static void BillingSupported() { Raise(() => { if (billingSupportedEvent != null) billingSupportedEvent(); }); }
	internal static void Inventory(List<GooglePurchase> p, List<GoogleSkuInfo> s) { Raise(() => { if (queryInventorySucceededEvent != null) queryInventorySucceededEvent(p, s); }); }
	internal static void Purchased(GooglePurchase p)
	{
		Raise(() =>
		{
			if (purchaseCompleteAwaitingVerificationEvent != null) purchaseCompleteAwaitingVerificationEvent(p.originalJson, p.signature);
			if (purchaseSucceededEvent != null) purchaseSucceededEvent(p);
		});
	}
	internal static void PurchaseFailed(string e) { Raise(() => { if (purchaseFailedEvent != null) purchaseFailedEvent(e); }); }
	internal static void Consumed(GooglePurchase p) { Raise(() => { if (consumePurchaseSucceededEvent != null) consumePurchaseSucceededEvent(p); }); }
	internal static void ConsumeFailed(string e) { Raise(() => { if (consumePurchaseFailedEvent != null) consumePurchaseFailedEvent(e); }); }
}

public static class GoogleIAB
{
	static bool s_Paid;
	static readonly List<GooglePurchase> s_Owned = new List<GooglePurchase>();
	static int s_Orders;
	static void Log(string s) { Debug.Log("[GoogleIAB] " + s); }

	public static void init(string publicKey) { Log("init"); GoogleIABManager.BillingSupported(); }
	/// <summary>
	/// The flag is ignored here, while in the Prime31 plugin it switches the plugin's own receipt
	/// signature check on or off.
	/// </summary>
	public static void setAutoVerifySignatures(bool verify) { }

	public static void queryInventory(string[] skus)
	{
		Log("queryInventory " + string.Join(",", skus));
		List<GoogleSkuInfo> infos = skus.Select(s => new GoogleSkuInfo { productId = s, title = s, description = s, price = string.Empty, type = "inapp" }).ToList();
		GoogleIABManager.Inventory(s_Owned.Where(p => skus.Contains(p.productId)).ToList(), infos);
	}

	// Receipt signature; the game server stand-in (stubs/GameServer) checks it with the same key.
	const string SIGNING_KEY = "local-billing-key";
	/// <summary>
	/// Google Play signs receipts with RSA, but this stub signs with HMAC-SHA256 over a shared
	/// string key.
	/// </summary>
	static string Sign(string json)
	{
		using (var hmac = new System.Security.Cryptography.HMACSHA256(System.Text.Encoding.UTF8.GetBytes(SIGNING_KEY)))
			return Convert.ToBase64String(hmac.ComputeHash(System.Text.Encoding.UTF8.GetBytes(json)));
	}

	public static void purchaseProduct(string sku) { purchaseProduct(sku, string.Empty); }
	public static void purchaseProduct(string sku, string developerPayload)
	{
		Log("purchaseProduct " + sku);
		if (!s_Paid) { GoogleIABManager.PurchaseFailed("Purchase failed: the purchase was not paid (" + sku + ")"); return; }
		string order = "local-order-" + (++s_Orders);
		string json = "{\"orderId\":\"" + order + "\",\"productId\":\"" + sku + "\",\"purchaseState\":0,\"purchaseToken\":\"" + order + "\"}";
		GooglePurchase p = new GooglePurchase { productId = sku, orderId = order, purchaseToken = order, originalJson = json, signature = Sign(json), developerPayload = developerPayload, purchaseTime = DateTime.UtcNow.Ticks };
		s_Owned.Add(p);
		GoogleIABManager.Purchased(p);
	}

	public static void consumeProduct(string sku)
	{
		GooglePurchase p = s_Owned.FirstOrDefault(x => x.productId == sku);
		if (p == null) { GoogleIABManager.ConsumeFailed("Item not owned: " + sku); return; }
		s_Owned.Remove(p);
		GoogleIABManager.Consumed(p);
	}

	public static void consumeProducts(string[] skus) { foreach (string sku in skus) consumeProduct(sku); }
}
