using UnityEngine;
using System;
using System.Collections.Generic;

/// <summary>
/// The Android counterpart of StoreKitCustomEventListener: passes the Google billing events on to
/// HandleIAP. It sits on the GameConfig object and HandleIAP hands itself over in its Start.
/// </summary>
public class GoogleIABCustomEventListener : MonoBehaviour
{
	public GoogleIABCustomEventListener()
	{}
	
	
	protected HandleIAP myHandleIAP;
	
	void Start()
	{
		// Listens to the billing events.  All event listeners MUST be removed before this object is disposed!
		GoogleIABManager.queryInventorySucceededEvent += queryInventorySucceeded;
		GoogleIABManager.queryInventoryFailedEvent += queryInventoryFailed;
		GoogleIABManager.purchaseSucceededEvent += purchaseSucceeded;
		GoogleIABManager.purchaseFailedEvent += purchaseFailed;
	}
	
	
	void OnDestroy()
	{
		// Remove all the event handlers
		GoogleIABManager.queryInventorySucceededEvent -= queryInventorySucceeded;
		GoogleIABManager.queryInventoryFailedEvent -= queryInventoryFailed;
		GoogleIABManager.purchaseSucceededEvent -= purchaseSucceeded;
		GoogleIABManager.purchaseFailedEvent -= purchaseFailed;
	}
	
	public void setHandleIAP(HandleIAP handle) {
		myHandleIAP = handle;
	}
	
	void queryInventorySucceeded(List<GooglePurchase> purchases, List<string> skus)
	{
		Debug.Log( "total skus received: " + skus.Count );
		myHandleIAP.onProductListRetrieved();
	}
	
	
	void queryInventoryFailed(string error)
	{
		Debug.Log( "queryInventoryFailed: " + error );
		myHandleIAP.onProductListError();
	}
	
	// The billing service reports a cancelled purchase as a failed one.
	void purchaseFailed(string error)
	{
		Debug.Log( "purchase failed with error: " + error );
		
		myHandleIAP.onPurchaseFailed();
	}
	
	// The sku is the "iap_evercoinsN" id HandleIAP bought with, the one onPurchaseConfirmed matches.
	void purchaseSucceeded(GooglePurchase purchase)
	{
		Debug.Log( "purchased product: " + purchase.productId );
		myHandleIAP.onPurchaseConfirmed(purchase.productId);
	}
}
