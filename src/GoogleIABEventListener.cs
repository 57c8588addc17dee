/*
 * Relays in-app billing events from GoogleIABManager to the Popup_Cash store screen and a remote
 * log. Successful purchases, and owned items found by an inventory query, are packed into a JSON
 * object with Result, SignedData, Signature, Pname and payload keys and saved per product through
 * Popup_Cash.setSaveBillJson. IABGoogle.checkBill then runs a second later. When a consumption
 * succeeds, the item is granted, a log is posted and the saved entry is removed. Failures clear
 * saved entries or report a negative Result code, and then remaining purchases are queried again.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class GoogleIABEventListener : MonoBehaviour
{
	/// <summary>
	/// Result codes are positive for success and negative for failure, and they are sent as
	/// strings: FAIL_PURCHASEFAILED becomes "Result":"-3".
	/// </summary>
	public const int SUCCESS									= 1;
	public const int SUCCESS_RECEIPTVALIDATIONSUCCESSFUL		= 10;
	public const int FAIL_RESTORETRANSACTIONS					= -1;
	public const int FAIL_PURCHASECANCELLED						= -2;
	public const int FAIL_PURCHASEFAILED						= -3;
	public const int FAIL_PRODUCTLISTREQUESTFAILED				= -4;
	public const int FAIL_RECEIPTVALIDATIONFAILED				= -5;

	/// <summary>
	/// GoogleIABManager's events are static, so each subscription here needs the matching removal
	/// in OnDisable, or a disabled listener would keep receiving callbacks.
	/// </summary>
	void OnEnable()
	{
		// Listen to all events for illustration purposes
		GoogleIABManager.billingSupportedEvent += billingSupportedEvent;
		GoogleIABManager.billingNotSupportedEvent += billingNotSupportedEvent;
		GoogleIABManager.queryInventorySucceededEvent += queryInventorySucceededEvent;
		GoogleIABManager.queryInventoryFailedEvent += queryInventoryFailedEvent;
		GoogleIABManager.purchaseCompleteAwaitingVerificationEvent += purchaseCompleteAwaitingVerificationEvent;
		GoogleIABManager.purchaseSucceededEvent += purchaseSucceededEvent;
		GoogleIABManager.purchaseFailedEvent += purchaseFailedEvent;
		GoogleIABManager.consumePurchaseSucceededEvent += consumePurchaseSucceededEvent;
		GoogleIABManager.consumePurchaseFailedEvent += consumePurchaseFailedEvent;
	}

	void OnDisable()
	{
		// Listen to all events for illustration purposes
		GoogleIABManager.billingSupportedEvent -= billingSupportedEvent;
		GoogleIABManager.billingNotSupportedEvent -= billingNotSupportedEvent;
		GoogleIABManager.queryInventorySucceededEvent -= queryInventorySucceededEvent;
		GoogleIABManager.queryInventoryFailedEvent -= queryInventoryFailedEvent;
		GoogleIABManager.purchaseCompleteAwaitingVerificationEvent -= purchaseCompleteAwaitingVerificationEvent;
		GoogleIABManager.purchaseSucceededEvent -= purchaseSucceededEvent;
		GoogleIABManager.purchaseFailedEvent -= purchaseFailedEvent;
		GoogleIABManager.consumePurchaseSucceededEvent -= consumePurchaseSucceededEvent;
		GoogleIABManager.consumePurchaseFailedEvent -= consumePurchaseFailedEvent;
	}
	
	void billingSupportedEvent()
	{
		Debug.Log( "billingSupportedEvent" );
	}
	
	
	void billingNotSupportedEvent( string error )
	{
	}

	/// <summary>
	/// Nothing is saved unless both lists are non-null and non-empty, but checkBill is still
	/// scheduled either way.
	/// </summary>
	void queryInventorySucceededEvent( List<GooglePurchase> purchases, List<GoogleSkuInfo> skus )
	{
		Prime31.Utils.logObject( purchases );
		Prime31.Utils.logObject( skus );

		if( purchases != null && purchases.Count > 0 && skus != null && skus.Count > 0 )
		{
			foreach( GooglePurchase purchase in purchases )
			{
				// Items in any state other than Purchased are skipped.
				if( purchase != null && purchase.purchaseState == GooglePurchase.GooglePurchaseState.Purchased)
				{
					Dictionary<string,object> data = new Dictionary<string,object>();

					data.Add("Result",string.Empty + SUCCESS);
					data.Add("SignedData",purchase);
					data.Add("Signature",purchase.signature);
					data.Add("Pname",purchase.productId);
					data.Add("payload",purchase.developerPayload);

					string json = RMiniJSON.Json.Serialize(data);
			
					Popup_Cash.setSaveBillJson(purchase.productId, json);

					// Only the first purchased item in a query is saved; any others wait for a
					// later query.
					break;
				}
			}
		}

		// Invoke looks the method up by its name string, so renaming checkBill silently stops this
		// call.
		Invoke( "checkBill", 1 );
	}
	
	
	void queryInventoryFailedEvent( string error )
	{
		// A failed query discards every saved bill entry.
		Popup_Cash.delete_BillCheck_All ();
	}
	
	
	void purchaseCompleteAwaitingVerificationEvent( string purchaseData, string signature )
	{
	}
	
	
	/// <summary>
	/// Builds the same JSON as the inventory path, saves it and also hands it to the store screen;
	/// a null purchase is ignored.
	/// </summary>
	void purchaseSucceededEvent( GooglePurchase purchase )
	{
		if (purchase!=null) {

			Dictionary<string,object> data = new Dictionary<string,object>();
			
			data.Add("Result",string.Empty + SUCCESS);
			data.Add("SignedData",purchase);
			data.Add("Signature",purchase.signature);
			data.Add("Pname",purchase.productId);
			data.Add("payload",purchase.developerPayload);
			
			string json = RMiniJSON.Json.Serialize(data);
			
			Popup_Cash.setSaveBillJson(purchase.productId, json);
			Popup_Cash.InAppResult(json);
		}
	}

	void purchaseFailedEvent( string error )
	{			
		Debug.Log( "purchaseFailedEvent: " + error );
		
		string resultCode = get_JsonString (FAIL_PURCHASEFAILED, null);

		Dictionary<string,object> data = new Dictionary<string,object>();
		
		// The failure result carries only the Result code, with no product or error text.
		data.Add("Result",string.Empty + FAIL_PURCHASEFAILED);
	
		string json = RMiniJSON.Json.Serialize(data);
		
		Popup_Cash.InAppResult(json);

		// The inventory is requested again at once, so purchases left unconsumed are picked up
		// again.
		requestInventory ();
	}

	void consumePurchaseSucceededEvent( GooglePurchase purchase )
	{
		// The item is granted before its saved entry is deleted, so an interruption between the
		// two steps leaves the entry in place.
		Popup_Cash.addItem(purchase.productId, purchase.ToString());
		sendBillLog (purchase.ToString ());
		Popup_Cash.delete_BillCheck (purchase.productId);
	}

	void consumePurchaseFailedEvent( string error )
	{
		Popup_Cash.delete_BillCheck_All ();
		Popup_Cash.consumePurchaseFailed();
		// The inventory is requested again after one second, again by method name.
		Invoke( "requestInventory", 1 );
	}
	
	private void requestInventory()
	{
		IABGoogle.requestRemainPurchase();
	}

	private void checkBill()
	{
		IABGoogle.checkBill();
	}
	
	/// <summary>
	/// Unknown codes fall through the switch and return an empty string.
	/// </summary>
	public string get_JsonString(int type, string receipt)
	{
		string response = string.Empty;
		
		switch(type)
		{
		case SUCCESS:
			response = response + "{";
			response = response + string.Format("{0}:{1},", IABGoogle.jf("Result"), IABGoogle.jf(string.Empty + type));
			// For SUCCESS, the receipt text is spliced in verbatim after the Result pair, so it
			// must already be valid JSON key-value pairs.
			response = response + receipt;
			response = response + "}";
			break;
			
		case SUCCESS_RECEIPTVALIDATIONSUCCESSFUL:
			Dictionary<string,object> successResult = new Dictionary<string,object>();
			
			successResult.Add("Result",string.Empty + type);
			
			return RMiniJSON.Json.Serialize(successResult);
			
		case FAIL_RECEIPTVALIDATIONFAILED:
		case FAIL_PRODUCTLISTREQUESTFAILED:
		case FAIL_PURCHASEFAILED:
		case FAIL_PURCHASECANCELLED:
		case FAIL_RESTORETRANSACTIONS:
			Dictionary<string,object> failResult = new Dictionary<string,object>();
			
			failResult.Add("Result",string.Empty + type);
			
			return RMiniJSON.Json.Serialize(failResult);
		}
		
		return response;
	}

	/// <summary>
	/// The hash is computed while the placeholder is still in the text, and the placeholder is then
	/// replaced by that hash, so a receiver must put the placeholder back before checking the hash.
	/// The result is Base64 of the UTF-8 bytes.
	/// </summary>
	public string json2MD5(string json)
	{
		string md5 = Net_Encryption.getMD5Hash (json);
		string jsonMD5 = json.Replace("*MD5_SEED_PLACEHOLDER*", md5);
		jsonMD5 = Net_Encryption.base64Encode (jsonMD5);
		return jsonMD5;
	}

	IEnumerator send_www(string UDID, string json){
		string url = "http://touch-hero.example/game/action.php";
		
		// The device id goes in field a and the escaped, encoded JSON in field b; the response is
		// never read.
		string postData = "a="+UDID+"&b="+System.Uri.EscapeDataString(json2MD5(json));
		
		WWW www = new WWW(url,System.Text.Encoding.Default.GetBytes(postData));
		
		yield return www;
		
		www = null;
	}

	public void sendBillLog(string msg)
	{
		DebugMsg.Log ("Bill Log send");
		Dictionary<string,object> data = new Dictionary<string,object>();
		// This placeholder is replaced with the hash in json2MD5.
		data.Add("MD5","*MD5_SEED_PLACEHOLDER*");
		// ToBinary packs the ticks and kind bits into a long; the ulong cast keeps the same 64
		// bits.
		data.Add("TIME",(ulong)System.DateTime.Now.ToBinary());
		data.Add("KID",SystemInfo.deviceUniqueIdentifier);
		data.Add("ACTION","bill_" + Constant.MARKET_CODE);
		data.Add("DATA",msg);
		
		string json_data = RMiniJSON.Json.Serialize(data);
		StartCoroutine(send_www(SystemInfo.deviceUniqueIdentifier, json_data));
		DebugMsg.Log ("GCM_Save send complete : " + json_data);
	}
}
