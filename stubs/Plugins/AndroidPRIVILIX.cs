// A plain stand-in for the Naver in-app billing plugin (AndroidPRIVILIX, PRIVILIXEventListener), written
// for this project. No store is behind it: a purchase answers cancelled through its callback, and
// Verify refuses every signature.
using System;
using System.Collections.Generic;
using UnityEngine;

public static class AndroidPRIVILIX
{
	public const string PURCHASE_SUCCEED = "PURCHASE_SUCCEED";
	public const string PURCHASE_CANCEL = "PURCHASE_CANCEL";
	public const string PURCHASE_ERROR = "PURCHASE_ERROR";

	public static void PrintDebug(string msg)
	{
		Console.WriteLine("PRIVILIX: " + msg);
	}

	public static void Purchase(string appCode, string iapKey, string productId, int price, string developerPayload, PRIVILIXGame onResult, PRIVILIXGame onPaymentSeq)
	{
		Console.WriteLine("AndroidPRIVILIX.Purchase " + appCode + " " + productId + " " + price + " " + developerPayload);
		Dictionary<string, object> answer = new Dictionary<string, object>();
		answer.Add("ResultCode", PURCHASE_CANCEL);
		answer.Add("RequestCode", "purchase");
		onResult(RMiniJSON.Json.Serialize(answer));
	}

	public static bool Verify(string publicKey, string signedData, string signature)
	{
		Console.WriteLine("AndroidPRIVILIX.Verify refused");
		return false;
	}
}

public class PRIVILIXEventListener : MonoBehaviour
{
}
