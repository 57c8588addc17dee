// A plain stand-in for the Google in-app billing plugin (GoogleIAB, GoogleIABManager, GooglePurchase,
// GoogleSkuInfo, Prime31.Utils), written for this project. No store is behind it: every purchase
// fails, every consume fails and the inventory is empty. Only a test's own call to
// GoogleIAB.answerNextPurchasePaid() makes the next purchase (and then one consume of it) succeed.
// GoogleIABManager is also the plugin's object that receives the device's answers: put on the listener
// prefab, it keeps that object across level loads, since the answers come in whatever level is loaded.
using System;
using System.Collections.Generic;
using UnityEngine;

public static class GoogleIAB
{
	static bool payNext;
	static GooglePurchase paid;	// the purchase made paid, until consumed

	public static void enableLogging(bool shouldEnable)
	{
		Console.WriteLine("GoogleIAB.enableLogging " + shouldEnable);
	}

	public static void setAutoVerifySignatures(bool shouldVerify)
	{
		Console.WriteLine("GoogleIAB.setAutoVerifySignatures " + shouldVerify);
	}

	// For tests only: the next purchaseProduct answers paid.
	public static void answerNextPurchasePaid()
	{
		payNext = true;
	}

	public static void purchaseProduct(string sku, string developerPayload)
	{
		Console.WriteLine("GoogleIAB.purchaseProduct " + sku + " " + developerPayload);
		if (payNext)
		{
			payNext = false;
			paid = new GooglePurchase(sku, developerPayload);
			GoogleIABManager.purchaseSucceeded(paid);
		}
		else
			GoogleIABManager.purchaseFailed("no billing service");
	}

	public static void consumeProduct(string sku)
	{
		Console.WriteLine("GoogleIAB.consumeProduct " + sku);
		GooglePurchase purchase = paid;
		if (purchase != null && purchase.productId == sku)
		{
			paid = null;
			GoogleIABManager.consumeSucceeded(purchase);
		}
		else
			GoogleIABManager.consumeFailed("item not owned");
	}

	public static void queryInventory(string[] skus)
	{
		Console.WriteLine("GoogleIAB.queryInventory " + string.Join(",", skus));
		GoogleIABManager.inventoryQueried(new List<GooglePurchase>(), new List<GoogleSkuInfo>());
	}
}

public class GoogleIABManager : MonoBehaviour
{
	void Awake()
	{
		DontDestroyOnLoad(gameObject);
	}

#pragma warning disable 0067	// events the scripts listen to that no answer here raises
	public static event Action billingSupportedEvent;
	public static event Action<string> billingNotSupportedEvent;
	public static event Action<List<GooglePurchase>, List<GoogleSkuInfo>> queryInventorySucceededEvent;
	public static event Action<string> queryInventoryFailedEvent;
	public static event Action<string, string> purchaseCompleteAwaitingVerificationEvent;
	public static event Action<GooglePurchase> purchaseSucceededEvent;
	public static event Action<string> purchaseFailedEvent;
	public static event Action<GooglePurchase> consumePurchaseSucceededEvent;
	public static event Action<string> consumePurchaseFailedEvent;
#pragma warning restore 0067

	// The plugin's answers, raised right away.
	internal static void inventoryQueried(List<GooglePurchase> purchases, List<GoogleSkuInfo> skus) { queryInventorySucceededEvent?.Invoke(purchases, skus); }
	internal static void purchaseSucceeded(GooglePurchase purchase) { purchaseSucceededEvent?.Invoke(purchase); }
	internal static void purchaseFailed(string error) { purchaseFailedEvent?.Invoke(error); }
	internal static void consumeSucceeded(GooglePurchase purchase) { consumePurchaseSucceededEvent?.Invoke(purchase); }
	internal static void consumeFailed(string error) { consumePurchaseFailedEvent?.Invoke(error); }
}

public class GooglePurchase
{
	public enum GooglePurchaseState { Purchased }

	public string productId { get; private set; }
	public string developerPayload { get; private set; }
	public string signature { get; private set; }
	public GooglePurchaseState purchaseState { get; private set; }

	public GooglePurchase(string sku, string payload)
	{
		productId = sku;
		developerPayload = payload;
		signature = string.Empty;
		purchaseState = GooglePurchaseState.Purchased;
	}

	public override string ToString()
	{
		Dictionary<string, object> data = new Dictionary<string, object>();
		data.Add("productId", productId);
		data.Add("developerPayload", developerPayload);
		data.Add("purchaseState", purchaseState);
		return RMiniJSON.Json.Serialize(data);
	}
}

public class GoogleSkuInfo
{
}

namespace Prime31
{
	public static class Utils
	{
		public static void logObject(object obj)
		{
			Console.WriteLine(RMiniJSON.Json.Serialize(obj));
		}
	}
}
