/*
 * Connects the game's PurchaseManager flow to Google in-app billing through Prime31's GoogleIAB
 * plugin. The constructor hooks billing and purchase events, but inventory and consume events are
 * hooked only by LateAddEventListeners, so inventory results are lost until it has run. Initialize
 * starts the service, and the billing events report readiness. RequestPurchasableProducts queries
 * inventory, which consumes owned consumables and records owned non-consumables; PurchaseProduct
 * then buys, or for an owned non-consumable succeeds at once. Receipts carry no data; the signed
 * purchase data and signature are kept for server verification.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Uses the Google IAB. Stores the signature and receipt to be picked up by whichever plugin wants it, or in the case of Prime31, validates on the device without needing a server.
/// </summary>
public class AndroidIABPurchaseManager : PurchaseManager
{
	// Google's static test product id
	private const string TEST_PRODUCT_ID_PURCHASED = "android.test.purchased";

	// The product id of the last purchased item.
	// Purchase callbacks don't pass any parameters to get the product id, so we keep track of the most recent purchased item here.
	private string lastProductId;
	/// <summary>
	/// False until the billing-supported event arrives; IsInitialized reports it.
	/// </summary>
	private bool billingSupported;
	/// <summary>
	/// Latest values from the awaiting-verification event, overwritten by each purchase and null
	/// before the first.
	/// </summary>
	private string androidPurchaseData;
	private string androidSignature;
	/// <summary>
	/// Rebuilt by every successful inventory query; PurchaseProduct uses it to skip the store for
	/// items already owned.
	/// </summary>
	private List<IAPDescription> purchasedNonConsumables = new List<IAPDescription>();
	
	public AndroidIABPurchaseManager ()
	{
		billingSupported = false;
		// We need to call GoogleIAB.init any time before we use other GoogleIAB functions.
		// It instantly initializes the billing system and optionally verifies purchase signature using
		// the supplied public Base64 encoded key in app settings.
		GoogleIAB.setAutoVerifySignatures(true);
		// Register callbacks
		// This event is fired immediately after the service is bound. So we can move on to query for products.
		GoogleIABManager.billingSupportedEvent += OnBillingSupportedEvent;
		GoogleIABManager.billingNotSupportedEvent += OnBillingNotSupportedEvent;
		GoogleIABManager.purchaseSucceededEvent += OnIABPurchaseSuccessful;
		GoogleIABManager.purchaseCompleteAwaitingVerificationEvent += OnPurchaseCompleteAwaitingVerificationEvent;
		GoogleIABManager.purchaseFailedEvent += OnIABPurchaseFailed;
	}

	public override void Initialize (string androidAppPublicKey)
	{
		Debug.Log ("GoogleIAB init");
		GoogleIAB.init (androidAppPublicKey);
	}

	public override bool IsInitialized ()
	{
		return billingSupported;
	}

	public override bool SupportPurchasableProducts ()
	{
		return true;
	}

	public override void RequestPurchasableProducts (string[] ids)
	{
		Debug.Log ("RequestPurchasableProducts called");
		GoogleIAB.queryInventory (ids);
	}

	public override void PurchaseProduct (IAPDescription iapDescription, int quantity)
	{
		if (GameConstants.DEBUG) {
			// Checked only in debug builds; any other quantity still results in a single purchase
			// call.
			DebugUtils.AssertTrue (quantity == 1, "GoogleInAppPurchaseManager.PurchaseProduct only supports quantity 1");
		}

        // An owned non-consumable reports success with a new receipt without contacting the store.
        if (purchasedNonConsumables.Contains(iapDescription))
        {
			OnPurchaseSuccessful(CreatePurchaseReceipt(iapDescription.skuId));
        } else
        {
			lastProductId = iapDescription.skuId;
			Debug.Log ("lastProductId : " + lastProductId);
			if (GameConstants.DEBUG)
			{
				// Debug builds buy the static test product, so the success callback sees its id
				// while lastProductId holds the real item.
				GoogleIAB.purchaseProduct(TEST_PRODUCT_ID_PURCHASED);
			}
			else
			{
				GoogleIAB.purchaseProduct(iapDescription.skuId);
			}
        }
	}

	/// <summary>
	/// The receipt body is empty; verification data is read through purchaseData and signature
	/// instead.
	/// </summary>
	PurchaseReceipt CreatePurchaseReceipt (string productId)
	{
		return new PurchaseReceipt() {
			productId = productId, 
			quantity = 1, 
			base64EncodedTransactionReceipt = string.Empty
		};
	}

	void OnBillingSupportedEvent ()
	{
		billingSupported = true;
		OnInitialized (billingSupported);
	}
	
	void OnBillingNotSupportedEvent (string message)
	{
		billingSupported = false;
		OnInitialized (billingSupported);
	}

	void OnIABPurchaseSuccessful (GooglePurchase googlePurchase)
	{
		var productId = googlePurchase.productId;
		Debug.Log ("OnIABPurchaseSuccessful id=" + productId);
		// Test purchases always succeed. Real ones succeed only if FindIAPDescription knows the
		// id; otherwise a log line is written and neither success nor failure is reported.
		if (productId == TEST_PRODUCT_ID_PURCHASED)
		{
			OnPurchaseSuccessful (CreatePurchaseReceipt (productId));
		}
		else
		{
			IAPDescription iapDescription = FindIAPDescription (productId);
			if (iapDescription != null)
			{
				OnPurchaseSuccessful (CreatePurchaseReceipt (productId));
			}
			else
			{
				Debug.Log ("A purchase (productId=" + productId + ") succeeds without a corresponding IAPDescription.");
			}
		}
	}

	/// <summary>
	/// Parses signedData as JSON and returns the productId of its first order. Returns null when
	/// signedData, the parsed JSON, orders or the first order is missing or of another type.
	/// </summary>
	string GetProductId (Hashtable ht)
	{
		var signedData = ht ["signedData"] as string;
		if (signedData != null)
		{
			var jsonSignedData = MiniJsonExtensions.hashtableFromJson (signedData);
			if (jsonSignedData != null)
			{
				var jsonOrders = jsonSignedData ["orders"] as ArrayList;
				if (jsonOrders != null)
				{
					var jsonOrder = jsonOrders [0] as Hashtable;
					if (jsonOrder != null)
					{
						return jsonOrder ["productId"] as string;
					}
				}
			}
		}

		return null;
	}

	void OnIABPurchaseFailed (string error)
	{
		Debug.Log ("OnIABPurchaseFailed error=" + error);
		// The store's error text is only logged; callers get the fixed string IABPurchaseFailed.
		OnPurchaseFailed ("IABPurchaseFailed");
	}

	void OnPurchaseCompleteAwaitingVerificationEvent (string purchaseData, string signature)
	{
		Debug.Log ("OnPurchaseCompleteAwaitingVerificationEvent purchaseData=" + purchaseData + " signature=" + signature);
		androidPurchaseData = purchaseData;
		androidSignature = signature;
	}

	void OnQueryInventorySucceededEvent (List<GooglePurchase> purchases, List<GoogleSkuInfo> skuInfos)
	{
		Debug.Log ("OnQueryInventorySucceededEvent");

		// Cleared first so ownership reflects only the latest query, even when purchases is empty.
		purchasedNonConsumables.Clear();
		if (purchases.Count > 0)
		{
			List<string> toConsume = new List<string>();
			foreach (GooglePurchase purchase in purchases)
			{
				// Test purchases and owned consumables are consumed so they can be bought again;
				// unknown ids are ignored.
				if (purchase.productId == TEST_PRODUCT_ID_PURCHASED)
				{
					toConsume.Add (purchase.productId);
				}
				else
				{
					IAPDescription iapDescription = FindIAPDescription (purchase.productId);
					if (iapDescription != null)
					{
						if (iapDescription.consumable)
						{
							toConsume.Add (purchase.productId);
						}
						else
						{
							purchasedNonConsumables.Add(iapDescription);
						}
					}
				}
			}

			if (toConsume.Count > 0)
			{
				// One batch call; the results arrive through the consume events.
				GoogleIAB.consumeProducts (toConsume.ToArray ());
			}
		}

		// Product details are reported on every successful query, whether or not anything was
		// owned.
		List<PurchasableProduct> purchasableProducts = new List<PurchasableProduct> ();
		foreach (GoogleSkuInfo skuInfo in skuInfos) {
			purchasableProducts.Add (CreatePurchasableProduct (skuInfo));
		}
		OnPurchasableProductsReceived (purchasableProducts);
	}

	private PurchasableProduct CreatePurchasableProduct (GoogleSkuInfo skuInfo) {
		return new PurchasableProduct () {
			productIdentifier = skuInfo.productId,
			title = skuInfo.title,
			description = skuInfo.description,
			formattedPrice = skuInfo.price
		};
	}

	void OnQueryInventoryFailedEvent (string message)
	{
		Debug.Log ("OnQueryInventoryFailedEvent message=" + message);
		OnPurchasableProductsRequestFailed (message);
	}

	void OnConsumePurchaseSucceededEvent (GooglePurchase purchase)
	{
		var productId = purchase.productId;
		Debug.Log ("OnConsumePurchaseSucceededEvent productId=" + productId);
		if (productId == TEST_PRODUCT_ID_PURCHASED)
		{
			// The latest purchased product id isn't really available in callbacks (since GoogleIAB.consumeProducts() only takes a list of product ids),
			// so we keep it in this variable.
			productId = lastProductId;
		}
		OnConsumeSuccessful (purchase);
	}

	void OnConsumePurchaseFailedEvent (string message)
	{
		Debug.Log ("OnConsumePurchaseFailedEvent message=" + message);
		OnConsumeFailed (message);
	}

	/// <summary>
	/// Receipt validation is off while server verification is on, relying on the stored purchase
	/// data and signature.
	/// </summary>
	public override bool SupportReceiptValidation ()
	{
		return false;
	}
			
	public override bool SupportRestorePurchase ()
	{
		// PlayPackageExtension's RestoreTransactions does not seems to be available
        // and only available when purchase something, then will get list purchased
		return false;
	}

	public override bool SupportServerVerification ()
	{
		return true;
	}

 	public override string purchaseData () {
		return androidPurchaseData;
	}

	public override string signature () {
		return androidSignature;
	}

	/// <summary>
	/// Products are delivered only through OnPurchasableProductsReceived; this always returns null.
	/// </summary>
	public override List<PurchasableProduct> GetPurchasableProduct ()
	{
		return null;
	}

	public override bool SupportConsumeProduct () {
		return true;
	}

	/// <summary>
	/// The outcome arrives through the consume events hooked in LateAddEventListeners.
	/// </summary>
	public override void ConsumeProduct (string productId) {
		 GoogleIAB.consumeProduct (productId);
	}

	/// <summary>
	/// Must run before inventory or consume results are needed; calling it twice subscribes each
	/// handler twice.
	/// </summary>
	public override void LateAddEventListeners ()
	{
		GoogleIABManager.queryInventorySucceededEvent += OnQueryInventorySucceededEvent;
		GoogleIABManager.queryInventoryFailedEvent += OnQueryInventoryFailedEvent;
		GoogleIABManager.consumePurchaseSucceededEvent += OnConsumePurchaseSucceededEvent;
		GoogleIABManager.consumePurchaseFailedEvent += OnConsumePurchaseFailedEvent;
	}
}
