/*
 * Shows a confirmation popup for one star-ball cash item and runs that purchase through
 * AndroidTstore. The static view call creates the popup and stores the item id and index in
 * statics that Start and btn_Yes read later. btn_Yes sends one purchase request, guarded by
 * canPurchase. The result JSON arrives in TstoreCallBack and is parsed by Deserialize into the
 * response fields. A code of "0000" grants the item and logs the bill; any other code shows the
 * result message. Both outcomes then close the popup, while TstoreCallBackError only logs.
 */
using UnityEngine;
using System.Collections.Generic;
using solvilor;

public class PopupCashTstore : MonoBehaviour
{
	public static string purchase_item_id = null;
	/// <summary>
	/// Index into Constant.IAB_CODE, CashItemRewordStarBall, IAB_PRICE_KO and CashItemStarBallCode,
	/// and into productName below.
	/// </summary>
	public static int purchase_item_idx;

	public GameObject objYesNo, objOk;
	public UILabel message;
	private string msgInfo;

	string resultMessage = string.Empty;
	string price = string.Empty;
	bool canPurchase;

	/// <summary>
	/// Indexed by purchase_item_idx and sent as the product name argument to Purchase. Its five
	/// entries limit the index to 0 to 4.
	/// </summary>
	string[] productName = { "스타볼 100개","스타볼 550개","스타볼 1150개","스타볼 3600개","스타볼 6500개" };

	/// <summary>
	/// These fields hold the most recently parsed response. ResultToDefault resets all of them to
	/// empty strings.
	/// </summary>
	string api_version;
	string identifier;
	string method;
	string code;
	string txid;
	string receipt;
	string name;
	string id;

	public static PopupCashTstore instance;
	public GameObject parent;
	
	/// <summary>
	/// The first view(true) wins: a second call while the popup is open changes neither the popup
	/// nor the item. view(false) destroys the whole prefab root, and its _buy_item argument is
	/// ignored.
	/// </summary>
	public static void view(bool isflag, int _buy_item ) 
	{
		if( isflag ) {

            if (instance != null) return;

			GameObject obj = (GameObject)Instantiate(Resources.Load("Prefabs/PopupBuyCash_Tstore"));
            instance = obj.transform.Find("script").GetComponent<PopupCashTstore>();
            // parent falls back to the instantiated root, so destroying it removes the entire
            // prefab.
            if (instance.parent == null)
                instance.parent = obj;

			purchase_item_id = Constant.IAB_CODE[_buy_item];
		    purchase_item_idx = _buy_item;
			DebugMsg.Log("=============== PopupCashTstore View : " + _buy_item  + "-" + purchase_item_id);
		} else {
			if (instance != null) {
				Destroy(instance.parent);
				instance = null;
			}
		}
	}



	/// <summary>
	/// {0:#,##0} groups thousands, so 5500 is formatted as 5,500.
	/// </summary>
	string strAddMsg = "(부가세 포함 {0:#,##0}원)";

    void Start()
    {
        string msg = string.Format(Data.data_list[MessageData.MSG_BUY_STARBALL].GetMessage(),Constant.CashItemRewordStarBall[purchase_item_idx]);
		string strAdd = string.Format(strAddMsg, Constant.IAB_PRICE_KO[purchase_item_idx] );

		if (MHMain.Instance.defalutLanguage == (int)Language.LANG_KO)
		{
			msgInfo = msg + "\n" + strAdd ;
		}
		else
		{
			msgInfo = msg;
		}
        message.text = msgInfo;
        objOk.SetActiveRecursively(false);

		// Each new popup starts able to purchase.
		canPurchase = true;
    }

    void Update()
    {
		if (Input.GetKeyDown(KeyCode.Escape) && UIPopup_GCM.Instance == null )
			btn_No();
    }

    void btn_Yes()
    {
        if (instance == null) return;

		// This blocks a second request while one is pending. TstoreCallBackError does not reset
		// the flag, so after an error callback further Yes taps on this popup do nothing.
		if (canPurchase == false)
		{
			return;
		}

		canPurchase = false;

		// The payload is the item id, index and device id joined by underscores.
		string devPayload = PopupCashTstore.purchase_item_id + "_" + PopupCashTstore.purchase_item_idx + "_" + SystemInfo.deviceUniqueIdentifier;

		DebugMsg.Log("T_ID : " + devPayload + ", app id - " + Constant.STORE_APP_ID + ", pid - " + PopupCashTstore.purchase_item_id + "/pn : " + productName[PopupCashTstore.purchase_item_idx] );
		AndroidTstore.Purchase( Constant.STORE_APP_ID , PopupCashTstore.purchase_item_id , productName[PopupCashTstore.purchase_item_idx] , devPayload, TstoreCallBack, TstoreCallBackError);
    }

    void btn_No()
    {
        if (instance == null)
            return;

        PopupCashTstore.view(false, -1);
    }

    public void TstoreCallBack(string jsonString)
    {
		canPurchase = true;
        // The flag is set before parsing, so a parse exception still leaves Yes usable.
        Deserialize(jsonString);

    }

    public void TstoreCallBackError(string jsonString)
    {
        // The error callback only logs; the popup stays open.
        DebugMsg.Log("(TstoreCallBackError)" + jsonString);
    }


	private void Deserialize( string jsonString)
	{
		#region Success
		
		// The reply must be a JSON object with string fields api_version, identifier and method,
		// plus a "result" object holding code and message. Missing keys throw
		// KeyNotFoundException.
		Dictionary<string, object> dict = (Dictionary<string, object>)RMiniJSON.Json.Deserialize(jsonString);
		api_version = (string)dict["api_version"];
		identifier = (string)dict["identifier"];
		method = (string)dict["method"];
		
		// result
		Dictionary<string, object> result_dict = (Dictionary<string, object>)dict["result"];
		// The success check below compares this string, so it must be present and non-null.
		code = (string)result_dict["code"];
		resultMessage = (string)result_dict["message"];
		
		DebugMsg.Log("dict['api_version']: " + api_version );
		DebugMsg.Log("dict['identifier']: " + identifier );
		DebugMsg.Log("dict['method']: " + method);
		
		DebugMsg.Log("result Json code : " + code);
		DebugMsg.Log("result Json message : " + resultMessage);
		
		/************************************************************/
		if(code.Equals("0000"))
		{
			// 거래번호
			txid = (string)result_dict["txid"];
			// 영수증
			receipt = (string)result_dict["receipt"];

			// 상품이름,상품ID,가격-Product
			List<object> products = (List<object>)result_dict["product"];
			// Only the first product entry is read; an empty product list throws
			// ArgumentOutOfRangeException.
			Dictionary<string,object> product_dict = (Dictionary<string,object>)products[0];
			name = (string)product_dict["name"];
			id = (string)product_dict["id"];
			// The price must have been parsed as a long; it is stored as its decimal string.
			long priceInt = (long)product_dict["price"];
			price = priceInt.ToString();
			DebugMsg.Log("result Json txid : " + txid);
			DebugMsg.Log("result Json receipt : " + receipt);
			DebugMsg.Log("product Json name : " + product_dict["name"]);
			DebugMsg.Log("product Json id : " + id );
			DebugMsg.Log("product Json priceInt : " + priceInt);
			DebugMsg.Log("product Json price : " + price );

			// 별 구매 구현 부분
			int starBallCode = Constant.CashItemStarBallCode[purchase_item_idx];
			// The granted item is chosen by the popup's own purchase_item_idx, not by the product
			// id in the reply.
			UICashShop.Instance.BuyItem(starBallCode);

			
			
			// 로그 요청
			MHMain.Instance.sendBillLog(jsonString);
		}
		else
		{
			// Any code other than "0000" shows the store's message text in a UIPopup.
			UIPopup.view(true);
			UIPopup.Instance.setMessage(resultMessage);
		}
		
		
		#endregion

		// Runs after both branches, so the purchase popup always closes once a reply is parsed.
		PopupCashTstore.view(false, -1);
	}

	/// <summary>
	/// Puts every parsed response field back to an empty string.
	/// </summary>
	private void ResultToDefault()
	{
		api_version = identifier = method = code = resultMessage = string.Empty; // "api_version":"1.0" // "identifier":"request" // "method":"PRODUCT_BUY" ,
		txid = receipt = name = id = price = string.Empty;
	}
	
}
