// A plain stand-in for the T store in-app billing plugin (AndroidTstore, TstoreEventListener), written
// for this project. No store is behind it: a purchase answers through the result callback with a
// failure code (anything but "0000"), which the scripts show to the player.
using System;
using System.Collections.Generic;
using UnityEngine;

public static class AndroidTstore
{
	public static void CheckTIAP()
	{
		Console.WriteLine("AndroidTstore.CheckTIAP");
	}

	public static void Exit()
	{
		Console.WriteLine("AndroidTstore.Exit");
	}

	public static void Purchase(string appId, string productId, string productName, string developerPayload, Action<string> onResult, Action<string> onError)
	{
		Console.WriteLine("AndroidTstore.Purchase " + appId + " " + productId + " " + productName + " " + developerPayload);
		Dictionary<string, object> result = new Dictionary<string, object>();
		result.Add("code", "9999");
		result.Add("message", "purchase failed: no store on this device");
		Dictionary<string, object> answer = new Dictionary<string, object>();
		answer.Add("api_version", "1.0");
		answer.Add("identifier", "request");
		answer.Add("method", "PRODUCT_BUY");
		answer.Add("result", result);
		onResult(RMiniJSON.Json.Serialize(answer));
	}
}

public class TstoreEventListener : MonoBehaviour
{
}
