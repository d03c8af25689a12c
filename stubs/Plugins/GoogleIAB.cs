// Stand-in for the Android Google in-app billing plug-in: answers unpaid (inventory from the skus asked for, every purchase fails).
using System;
using System.Collections.Generic;
using UnityEngine;

public static class GoogleIAB
{
	// The native billing service exists only on the device.
	static bool onDevice { get { return Application.platform == RuntimePlatform.Android; } }

	public static void init(string publicKey)
	{
	}

	public static void queryInventory(string[] skus)
	{
		if (onDevice)
			GoogleIABManager.raiseInventory(skus);
	}

	public static void purchaseProduct(string sku)
	{
		if (onDevice)
			GoogleIABManager.raisePurchaseFailed("purchases are not available: " + sku);
	}
}

// A purchase as the billing service reports it.
public class GooglePurchase
{
	public string productId;

	public override string ToString()
	{
		return "<GooglePurchase> productId: " + productId;
	}
}

// Receives the billing service's answers and raises them as events.
public class GoogleIABManager : MonoBehaviour
{
	// Owned purchases, then the skus the service knows.
	public static event Action<List<GooglePurchase>, List<string>> queryInventorySucceededEvent;
	public static event Action<string> queryInventoryFailedEvent;
	public static event Action<GooglePurchase> purchaseSucceededEvent;
	public static event Action<string> purchaseFailedEvent;

	// What the service calls on a confirmed purchase; nothing in this stand-in calls it.
	public void purchaseSucceeded(string sku)
	{
		if (purchaseSucceededEvent != null)
			purchaseSucceededEvent(new GooglePurchase { productId = sku });
	}

	internal static void raiseInventory(string[] skus)
	{
		if (queryInventorySucceededEvent != null)
			queryInventorySucceededEvent(new List<GooglePurchase>(), new List<string>(skus));
	}

	internal static void raisePurchaseFailed(string error)
	{
		if (purchaseFailedEvent != null)
			purchaseFailedEvent(error);
	}
}
