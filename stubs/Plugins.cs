// Plain stand-ins for the outside plug-ins the scripts call: Android billing (IABAndroid), AdMob and
// iOS StoreKit. Nothing is ever bought: billing answers every purchase as failed, StoreKit has no
// transactions, and the ad plug-in only logs.
using System;
using System.Collections.Generic;
using UnityEngine;

public static class IABAndroidManager
{
	public static event Action<bool> billingSupportedEvent;
	public static event Action<string> purchaseSucceededEvent;
	public static event Action<string> purchaseCancelledEvent;
	public static event Action<string> purchaseFailedEvent;

	internal static void Supported(bool supported)
	{
		billingSupportedEvent?.Invoke(supported);
	}

	internal static void Failed(string productId)
	{
		purchaseFailedEvent?.Invoke(productId);
	}
}

public static class IABAndroid
{
	public static void init(string publicKey)
	{
		IABAndroidManager.Supported(true);
	}

	public static void purchaseProduct(string productId)
	{
		Debug.Log("IABAndroid: purchase " + productId + " not paid");
		IABAndroidManager.Failed(productId);
	}
}

public static class AdMobBinding
{
	public static void init(string publisherId)
	{
		Debug.Log("AdMob: init " + publisherId);
	}
}

public class StoreKitTransaction
{
	public string productIdentifier;
}

public static class StoreKitBinding
{
	public static void requestProductData(string productIdentifiers)
	{
		Debug.Log("StoreKit: no product data for " + productIdentifiers);
	}

	public static List<StoreKitTransaction> getAllSavedTransactions()
	{
		return new List<StoreKitTransaction>();
	}

	public static void restoreCompletedTransactions()
	{
		Debug.Log("StoreKit: nothing to restore");
	}

	public static void purchaseProduct(string productIdentifier, int quantity)
	{
		Debug.Log("StoreKit: purchase " + productIdentifier + " not paid");
	}
}
