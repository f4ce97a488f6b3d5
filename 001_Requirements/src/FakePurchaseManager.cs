/*
 * Simulates a store without platform calls. A product request is answered at once with a fixed
 * six-item catalogue, and a purchase finishes one second later with a made-up receipt. Results
 * reach listeners only through the PurchaseManager raisers, so the rest of the game sees the same
 * event flow as with a real store, minus failures, validation and restore.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class FakePurchaseManager : PurchaseManager {
	public FakePurchaseManager()
	{
	}
	
	public override bool SupportPurchasableProducts()
	{
		return true;
	}
	
	/// <summary>
	/// The ids argument is never read, so every request reports the same six products through the
	/// one-shot product-received event.
	/// </summary>
	public override void RequestPurchasableProducts(string[] ids) {
		List<PurchasableProduct> productList = new List<PurchasableProduct>();
		productList.Add(CreateFakePurchasableProduct("705", 0.69f));
		productList.Add(CreateFakePurchasableProduct("706", 1.99f));
		productList.Add(CreateFakePurchasableProduct("707", 5.99f));
		productList.Add(CreateFakePurchasableProduct("708", 11.99f));
		productList.Add(CreateFakePurchasableProduct("709", 2.99f));
		productList.Add(CreateFakePurchasableProduct("710", 20.99f));
		OnPurchasableProductsReceived( productList );
	}
	
	/// <summary>
	/// formattedPrice is the whole part, a dot, then the fraction times 100 floored, so a price of
	/// 2.5 would give 2 and 50.
	/// </summary>
	private PurchasableProduct CreateFakePurchasableProduct( string id, float price ) {
		return new PurchasableProduct()
		{
			productIdentifier = id,
			title = "title " + id,
			description = "description " + id,
			price = price,
			currencySymbol = "짙",
			currencyCode = "uk",
			formattedPrice = "짙" + Mathf.FloorToInt( price ) + "." + Mathf.FloorToInt( ( price - Mathf.FloorToInt( price ) ) * 100.0f ),
		};
	}
	
	private PurchaseReceipt CreateFakePurchaseReceipt( string id, int quantity ) {
		return new PurchaseReceipt()
		{
			productId = id,
			quantity = quantity,
			base64EncodedTransactionReceipt = "receipt id:" + id + " quantity:" + quantity,
		};
	}
	
	public override void PurchaseProduct( IAPDescription iapDescription, int quantity)
	{
		// PurchaseManager is not a MonoBehaviour, so MainController.instance hosts the coroutine
		// and must exist.
		MainController.instance.StartCoroutine( PerformPurchaseProduct( iapDescription.skuId, quantity ) );
	}
	
	/// <summary>
	/// Every purchase succeeds, and the receipt leaves transactionId unset.
	/// </summary>
	private IEnumerator PerformPurchaseProduct( string id, int quantity ) {
		yield return new WaitForSeconds( 1.0f );
		
		OnPurchaseSuccessful( CreateFakePurchaseReceipt( id, quantity ) );
	}
	
	public override bool SupportReceiptValidation()
	{
		return false;
	}
	
	public override bool SupportRestorePurchase()
	{
		return false;
	}
	
	public override bool SupportServerVerification()
	{
		return false;
	}
}
