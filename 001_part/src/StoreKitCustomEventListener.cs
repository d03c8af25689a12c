/*
 * Bridges StoreKitManager's static events to a HandleIAP object. Handlers log each event and
 * forward product-list, purchase-success, failure and cancel results to it; receipt-validation and
 * restore events are only logged. Subscriptions are added in Start and removed in OnDestroy, so
 * the static events hold no reference to a destroyed listener.
 */
using UnityEngine;
using System;
using System.Collections.Generic;

public class StoreKitCustomEventListener : MonoBehaviour
{
	public StoreKitCustomEventListener()
	{}
	
	
	/// <summary>
	/// Must be assigned via setHandleIAP before StoreKit results arrive, since the forwarding
	/// handlers call it without checking.
	/// </summary>
	protected HandleIAP myHandleIAP;
	
	void Start()
	{
		// Listens to all the StoreKit events.  All event listeners MUST be removed before this object is disposed!
		StoreKitManager.purchaseSuccessful += purchaseSuccessful;
		StoreKitManager.purchaseCancelled += purchaseCancelled;
		StoreKitManager.purchaseFailed += purchaseFailed;
		StoreKitManager.receiptValidationFailed += receiptValidationFailed;
		StoreKitManager.receiptValidationRawResponseReceived += receiptValidationRawResponseReceived;
		StoreKitManager.receiptValidationSuccessful += receiptValidationSuccessful;
		
		StoreKitManager.productListReceived += productListReceived;
		StoreKitManager.productListRequestFailed += productListRequestFailed;
		
		StoreKitManager.restoreTransactionsFailed += restoreTransactionsFailed;
		StoreKitManager.restoreTransactionsFinished += restoreTransactionsFinished;
	}
	
	
	void OnDestroy()
	{
		// Remove all the event handlers
		StoreKitManager.purchaseSuccessful -= purchaseSuccessful;
		StoreKitManager.purchaseCancelled -= purchaseCancelled;
		StoreKitManager.purchaseFailed -= purchaseFailed;
		StoreKitManager.receiptValidationFailed -= receiptValidationFailed;
		StoreKitManager.receiptValidationRawResponseReceived -= receiptValidationRawResponseReceived;
		StoreKitManager.receiptValidationSuccessful -= receiptValidationSuccessful;
		
		StoreKitManager.productListReceived -= productListReceived;
		StoreKitManager.productListRequestFailed -= productListRequestFailed;
		
		StoreKitManager.restoreTransactionsFailed -= restoreTransactionsFailed;
		StoreKitManager.restoreTransactionsFinished -= restoreTransactionsFinished;
	}
	
	public void setHandleIAP(HandleIAP handle) {
		myHandleIAP = handle;
	}
	
	void productListReceived(List<StoreKitProduct> productList)
	{
		Debug.Log( "total productsReceived: " + productList.Count );
		foreach( StoreKitProduct product in productList )
		{
			Debug.Log( product.ToString()+ "\n" );
		}
		
		// The product list itself is not passed on; HandleIAP is only told that retrieval
		// finished.
		myHandleIAP.onProductListRetrieved();
	}
	
	
	void productListRequestFailed(string error)
	{
		Debug.Log( "productListRequestFailed: " + error );
		myHandleIAP.onProductListError();
	}
	
	
	void receiptValidationSuccessful()
	{
		Debug.Log( "receipt validation successful" );
	}
	
	void receiptValidationFailed(string error)
	{
		Debug.Log( "receipt validation failed with error: " + error );
	}
	
	
	void receiptValidationRawResponseReceived(string response)
	{
		Debug.Log( "receipt validation raw response: " + response );
	}
	
	void purchaseFailed(string error)
	{
		Debug.Log( "purchase failed with error: " + error );
		
		myHandleIAP.onPurchaseFailed();
	}
	
	
	/// <summary>
	/// The cancel event carries an error string, which is only logged.
	/// </summary>
	void purchaseCancelled(string error)
	{
		Debug.Log( "purchase cancelled with error: " + error );
		
		myHandleIAP.onPurchaseCancelled();
	}
	
	void purchaseSuccessful(string productIdentifier, string receipt, int quantity)
	{
		Debug.Log( "purchased product: " + productIdentifier + ", quantity: " + quantity );
		// The receipt is not forwarded, and the quantity is only logged.
		myHandleIAP.onPurchaseConfirmed(productIdentifier);
	}
	
	
	/// <summary>
	/// Restore results reach only the log; HandleIAP is not notified.
	/// </summary>
	void restoreTransactionsFailed(string error)
	{
		Debug.Log( "restoreTransactionsFailed: " + error );
	}
	
	
	void restoreTransactionsFinished()
	{
		Debug.Log( "restoreTransactionsFinished" );
	}
}
