// Stand-in for the iOS StoreKit billing plug-in: answers unpaid (product lists from the ids asked for, every purchase fails).
using System;
using System.Collections.Generic;
using UnityEngine;

public static class StoreKitBinding
{
	// The native store exists only on the device.
	static bool onDevice { get { return Application.platform == RuntimePlatform.IPhonePlayer; } }

	public static bool canMakePayments()
	{
		return onDevice;
	}

	public static void requestProductData(string productIdentifiers)
	{
		if (onDevice)
			StoreKitManager.raiseProductList(productIdentifiers);
	}

	public static void purchaseProduct(string productIdentifier, int quantity)
	{
		if (onDevice)
			StoreKitManager.raisePurchaseFailed("purchases are not available: " + productIdentifier);
	}
}

public class StoreKitProduct
{
	public string productIdentifier;

	public override string ToString()
	{
		return "<StoreKitProduct> productIdentifier: " + productIdentifier;
	}
}

// Receives the store's answers and raises them as events.
public class StoreKitManager : MonoBehaviour
{
	public static event Action<string, string, int> purchaseSuccessful;
	public static event Action<string> purchaseCancelled;
	public static event Action<string> purchaseFailed;
	public static event Action<string> receiptValidationFailed;
	public static event Action<string> receiptValidationRawResponseReceived;
	public static event Action receiptValidationSuccessful;
	public static event Action<List<StoreKitProduct>> productListReceived;
	public static event Action<string> productListRequestFailed;
	public static event Action<string> restoreTransactionsFailed;
	public static event Action restoreTransactionsFinished;

	internal static void raiseProductList(string productIdentifiers)
	{
		List<StoreKitProduct> list = new List<StoreKitProduct>();
		// Each non-empty comma-separated id becomes a product with only its id set. StoreKit
		// itself returns only ids the store knows, with details such as price, and lists the rest
		// as invalid.
		foreach (string id in productIdentifiers.Split(',', StringSplitOptions.RemoveEmptyEntries))
			list.Add(new StoreKitProduct { productIdentifier = id });
		if (productListReceived != null)
			productListReceived(list);
	}

	internal static void raisePurchaseFailed(string error)
	{
		if (purchaseFailed != null)
			purchaseFailed(error);
	}
}
