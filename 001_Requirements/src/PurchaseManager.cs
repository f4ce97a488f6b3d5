/*
 * Base for store back ends and the hub the game uses for in-app purchases. A manager comes from
 * CreatePurchaseManager, is asked what it supports, then driven through product requests,
 * purchases, validation, consume and restore calls. Each result is reported by calling a public
 * On... method, which forwards it to the matching event. The product-request events are one-shot
 * and cleared after either outcome, while the other events stay subscribed. Optional operations
 * are virtual no-ops here, so calling an unsupported one does nothing.
 */
using UnityEngine;
using System;
using System.Collections.Generic;

public abstract class PurchaseManager {

	/// <summary>
	/// Always builds the Android in-app billing manager.
	/// </summary>
	public static PurchaseManager CreatePurchaseManager()
	{
        return new AndroidIABPurchaseManager();
	}

	/// <summary>
	/// Cleared together with requestPurchasableProductsFailed once either fires, so subscribe to
	/// both again before each request.
	/// </summary>
	public event Action<List<PurchasableProduct>> purchasableProductsReceived;
	public event Action<string> requestPurchasableProductsFailed;
	
	public event Action<PurchaseReceipt> purchaseSuccessful;
	public event Action<string> purchaseFailed;
	public event Action<string> purchaseCancelled;
	
	public event Action<string, PurchaseReceipt> receiptValidationFailed;
	public event Action<PurchaseReceipt> receiptValidationSuccessful;
	
	public event Action<bool> initialized;

	// Android IAB`s event for manual confirmation
	public event Action<PurchaseReceipt> productPurchaseAwaitingConfirmationEvent;

	public event Action restorePurchaseSuccessful;
	public event Action<string> restorePurchaseFailed;

	public event Action<GooglePurchase> consumeSuccessful;
	public event Action<string> consumeFailed;

	public abstract bool SupportPurchasableProducts();
	
	public List<IAPDescription> _iapDescriptions;
	/// <summary>
	/// Rebuilt on every read from nine fixed SKUs, all consumable and not best value. None has item
	/// ids, so their name is null. Each read returns new objects, and _iapDescriptions holds only
	/// the latest list.
	/// </summary>
	public List<IAPDescription> iapDescriptions
	{
		get
		{
			_iapDescriptions = new List<IAPDescription>();
            List<string> productIds = new List<string>(new string[]{
				"super_coin_1100",
				"super_coin_3300",
				"super_coin_5500",
				"super_coin_11000",
				"super_coin_33000",
				"super_coin_55000",
				"buy_character_pororo",
				"buy_character_poby",
				"buy_character_crong"
            });

            foreach(string iapId in productIds)
            {
			    IAPDescription iapDescription = new IAPDescription();
			    iapDescription.skuId = iapId;
			    iapDescription.consumable = true;
                iapDescription.bestValue = false;
                _iapDescriptions.Add(iapDescription);
            }
			return _iapDescriptions; 
		}
	}

	public abstract void PurchaseProduct(IAPDescription iapDescription, int quantity);

	public abstract bool SupportReceiptValidation();
	
	public abstract bool SupportRestorePurchase();
	
	public abstract bool SupportServerVerification();

	public virtual void Initialize(string androidAppPublicKey)
	{
		
	}
	
	/// <summary>
	/// Defaults to true, so a back end with no initialization step counts as ready.
	/// </summary>
	public virtual bool IsInitialized() {
		return true;
	}

	public virtual void RequestPurchasableProducts(string[] ids) {
	}
	
	/// <summary>
	/// An event can only be invoked inside its class, so back ends report results through these
	/// public methods. Listeners run first, then both product-request events are cleared. With no
	/// listener, nothing is cleared.
	/// </summary>
	public void OnPurchasableProductsReceived(List<PurchasableProduct> purchasableProducts)
	{
        Debug.LogWarning("OnPurchasableProductsReceived called");
		if (purchasableProductsReceived != null)
		{
			purchasableProductsReceived(purchasableProducts);
			purchasableProductsReceived = null;
			requestPurchasableProductsFailed = null;
		}
	}

	/// <summary>
	/// Mirrors the success path: it fires the failure listeners, then clears both one-shot events.
	/// </summary>
	public void OnPurchasableProductsRequestFailed(string message) 
	{
		if (requestPurchasableProductsFailed != null) {
			requestPurchasableProductsFailed(message);
			purchasableProductsReceived = null;
			requestPurchasableProductsFailed = null;
		}
	}

	/// <summary>
	/// Returns whether any listener received the receipt, so the caller can tell a handled purchase
	/// from an unhandled one.
	/// </summary>
	public bool OnPurchaseSuccessful(PurchaseReceipt purchaseReceipt)
	{
		if (purchaseSuccessful != null)
		{
			purchaseSuccessful(purchaseReceipt);
			return true;
		}
		return false;
	}

	public void OnPurchaseFailed(string message)
	{
		if (purchaseFailed != null)
		{
			purchaseFailed(message);
		}
	}

	public void OnPurchaseCancelled(string message)
	{
		if (purchaseCancelled != null)
		{
			purchaseCancelled(message);
		}
	}

	public void OnReceiptValidationSuccessful(PurchaseReceipt receipt)
	{
		if (receiptValidationSuccessful != null) {
			receiptValidationSuccessful(receipt);
		}
	}

	public void OnReceiptValidationFailed(string message, PurchaseReceipt receipt)
	{
		if (receiptValidationFailed != null) {
			receiptValidationFailed(message, receipt);
		}
	}

	public void OnConsumeSuccessful(GooglePurchase purchase) {
		if (consumeSuccessful != null) {
			consumeSuccessful(purchase);
		}
	}

	public void OnConsumeFailed(string message) {
		if (consumeFailed != null) {
			consumeFailed(message);
		}
	}

	public void OnInitialized(bool success)
	{
		if (initialized != null) {
			initialized(success);
		}
	}

	public void OnProductPurchaseAwaitingConfirmationEvent(PurchaseReceipt receipt)
	{
		Debug.LogWarning("OnProductPurchaseAwaitingConfirmationEvent called in PurchaseManager");
		if (productPurchaseAwaitingConfirmationEvent != null) {
			productPurchaseAwaitingConfirmationEvent(receipt);
		}
	}

	public void OnRestorePurchaseSuccessful()
	{
		if (restorePurchaseSuccessful != null) {
			restorePurchaseSuccessful();
		}
	}

	public void OnRestorePurchaseFailed(string message)
	{
		if (restorePurchaseFailed != null) {
			restorePurchaseFailed(message);
		}
	}
	
	/// <summary>
	/// The base does nothing, so no validation event follows unless a back end overrides this.
	/// </summary>
	public virtual void ValidateReceipt(PurchaseReceipt purchaseReceipt) {
		
	}
	
	public virtual void FinishTransaction(PurchaseReceipt purchaseReceipt) {
		
	}
	
	public virtual void FinishPendingTransactions() {
		
	}

    /// <summary>
    /// Linear search by exact, case-sensitive SKU, returning null when nothing matches. The list is
    /// built twice per call, once for the logged count and once for the loop.
    /// </summary>
    public IAPDescription FindIAPDescription(string skuId)
    {
        Debug.Log(String.Format("skuId param : {0}", skuId));
        Debug.Log(String.Format("iapDescriptions count : {0}", iapDescriptions.Count));
        foreach (IAPDescription iapDescription in iapDescriptions)
        {
            Debug.Log(String.Format("iapDescription.skuId : {0}", iapDescription.skuId));
            if (iapDescription.skuId == skuId)
            {
                return iapDescription;
            }
        }
        return null;
    }
	
	public virtual void RestorePurchase() {
		
	}

	public virtual string purchaseData() {
		return null;
	}
	
	public virtual string signature() {
		return null;
	}

	public virtual List<PurchasableProduct> GetPurchasableProduct() {
		return null;
	}

	public virtual bool SupportConsumeProduct() {
		return false;
	}
	
	public virtual void ConsumeProduct(string productId) {
		
	}

	public virtual void LateAddEventListeners() {

	}
}
