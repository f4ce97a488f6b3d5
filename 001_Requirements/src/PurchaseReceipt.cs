/*
 * Plain record of one completed purchase, plus a validation retry counter.
 */
using UnityEngine;

public class PurchaseReceipt {
	
	public string productId;
	public string transactionId;
	public string base64EncodedTransactionReceipt;
	public int quantity;
	
	public int validateRetryCount = 0;
	
	public PurchaseReceipt()
	{
	}
}
