/*
 * Shows a confirmation popup for one star-ball cash item and runs that purchase through
 * AndroidPRIVILIX. The static view call creates the popup and stores the chosen item's id and
 * index in static fields, or destroys the popup. Start reads those statics, so view(true, index)
 * must run before the popup's first frame. btn_Yes starts one purchase at a time, and the store's
 * JSON reply comes back through PRIVILIXCallBack into Deserialize. A cancel, an error or a success
 * each closes the popup, and the item is granted only when the signature check passes.
 */
using UnityEngine;
using System.Collections.Generic;
using solvilor;

public class PopupCashPRIVILIX : MonoBehaviour
{

    public GameObject objYesNo, objOk;
    public UILabel message;
    private string msgInfo;

	/// <summary>
	/// The index is shared by the static view method and the instance code. It selects entries from
	/// Constant.IAB_CODE, CashItemRewordStarBall, IAB_PRICE_KO and CashItemStarBallCode, and from
	/// itemPrice below, so it must be valid in all of them.
	/// </summary>
	public static int purchase_item_idx;
	public static string purchase_item_id = null;

	public static PopupCashPRIVILIX instance;
	public GameObject parent;
	
	/// <summary>
	/// With isflag true, nothing happens if a popup already exists, so the first item's id and
	/// index are kept. With isflag false the whole prefab root is destroyed and _buy_item is
	/// ignored, which is why callers pass -1.
	/// </summary>
	public static void view(bool isflag, int _buy_item ) 
	{
		if( isflag ) {
            if (instance != null) return;

            GameObject obj = (GameObject)Instantiate(Resources.Load("Prefabs/PopupBuyCash_PRIVILIX"));
            // The component sits on a child named "script". parent falls back to the instantiated
            // root, so that Destroy removes the whole prefab and not only that child.
            instance = obj.transform.Find("script").GetComponent<PopupCashPRIVILIX>();
            if (instance.parent == null)
                instance.parent = obj;

			purchase_item_id = Constant.IAB_CODE[_buy_item];
            purchase_item_idx = _buy_item;
            DebugMsg.Log("=============== Popup_Cash View : " + _buy_item  + "-" + purchase_item_id);

		} else {
			if (instance != null) {
				Destroy(instance.parent);
                // Clearing instance lets the next view(true) build a fresh popup. It also makes
                // btn_Yes and btn_No return at once on a popup that is being destroyed.
                instance = null;
			}
		}
	}


    /// <summary>
    /// This table is indexed by purchase_item_idx and passed as the price argument to Purchase. It
    /// has five entries, so only indexes 0 to 4 work.
    /// </summary>
    int[] itemPrice = { 1100, 5500, 11000, 33000, 55000 } ;

    bool canPurchase = true;
    /// <summary>
    /// The {0:#,##0} format groups thousands, so a price of 11000 is shown as 11,000.
    /// </summary>
    string strAddMsg = "(부가세 포함 {0:#,##0}원)";

    void Start()
    {
        string msg = string.Format(Data.data_list[MessageData.MSG_BUY_STARBALL].GetMessage(),Constant.CashItemRewordStarBall[purchase_item_idx]);
        string strAdd = string.Format(strAddMsg, Constant.IAB_PRICE_KO[purchase_item_idx] );

		// Only the Korean language setting adds the second line with the formatted price. Every
		// other language shows the item message alone.
		if (MHMain.Instance.defalutLanguage == (int)Language.LANG_KO)
        {
            msgInfo = msg + "\n" + strAdd ;
        }
        else
        {
            msgInfo = msg;
        }

        message.text = msgInfo;
        // Hides the OK-only button group, leaving the Yes/No buttons for this popup.
        objOk.SetActiveRecursively(false);

        canPurchase = true;
        AndroidPRIVILIX.PrintDebug("PRIVILIX Unity Inapp Start");
    }

    void Update()
    {
        // The back key acts as No, except while a UIPopup_GCM popup is open on top.
        if (Input.GetKeyDown(KeyCode.Escape) && UIPopup_GCM.Instance == null)
            btn_No();
    }

    void btn_Yes()
    {
        if (instance == null) return;

        // This guard stops repeat taps from starting a second purchase. The flag is set true again
        // only by PRIVILIXCallBack or by a new popup's Start.
        if (canPurchase == false)
        {
            return;
        }

        canPurchase = false;

        // The payload joins id, index and device id with underscores. For example, index 2 gives
        // "<item id>_2_<device id>".
        string devPayload = PopupCashPRIVILIX.purchase_item_id + "_" + PopupCashPRIVILIX.purchase_item_idx + "_" + SystemInfo.deviceUniqueIdentifier;

        int buyPrice = itemPrice[PopupCashPRIVILIX.purchase_item_idx];
        AndroidPRIVILIX.Purchase(Constant.STORE_APP_CODE, Constant.STORE_IAP_KEY, PopupCashPRIVILIX.purchase_item_id, buyPrice, devPayload, PRIVILIXCallBack, PRIVILIXCallBackPaymentSeq);

        ClearValue();

    }

    void btn_No()
    {
        if (instance == null)
            return;

        PopupCashPRIVILIX.view(false, -1);
    }

    public void PRIVILIXCallBackPaymentSeq(string paymentSeq)
    {
        DebugMsg.Log("paymentSeq : " + paymentSeq);
    }

    public void PRIVILIXCallBack(string jsonString)
    {
        // The flag is reset before parsing, so Yes is enabled again even if Deserialize throws on
        // a malformed reply.
        canPurchase = true;

        AndroidPRIVILIX.PrintDebug("(PRIVILIX CallBack)" + jsonString);

        Deserialize(jsonString);
    }


    private void Deserialize(string jsonString)
    {

        // The reply must be a JSON object with string values under ResultCode and RequestCode. A
        // missing key throws KeyNotFoundException.
        Dictionary<string, object> dict = (Dictionary<string, object>)RMiniJSON.Json.Deserialize(jsonString);

        string resultCode = (string)dict["ResultCode"];
        string requestCode = (string)dict["RequestCode"];


        // A cancel returns before SignedData is read, so a cancel reply does not need that key.
        // The purchase popup is closed first, and then the cancel notice is shown.
        if (resultCode == AndroidPRIVILIX.PURCHASE_CANCEL)
        {
            PopupCashPRIVILIX.view(false, -1);

            UIPopup.view(true);
            UIPopup.Instance.setMessage(Data.data_list[MessageData.TXT_BUY_JEM_CANCEL].GetMessage());
            return;

        }


        string signedData = (string)dict["SignedData"];
        AndroidPRIVILIX.PrintDebug("dict['signedData']: " + signedData);

        // SignedData is itself a JSON string, so it is parsed a second time for the error message
        // and for the nonce.
        Dictionary<string, object> dictSignedData = (Dictionary<string, object>)RMiniJSON.Json.Deserialize(signedData);

        if (resultCode == AndroidPRIVILIX.PURCHASE_ERROR)
        {
            // On an error, the text shown comes from the "message" field inside the signed data.
            msgInfo = (string)dictSignedData["message"];
            UIPopup.view(true);
            UIPopup.Instance.setMessage(msgInfo);
        }
        else if (resultCode == AndroidPRIVILIX.PURCHASE_SUCCEED)
        {
            // This cast needs the parser to have produced a long for "nonce"; any other number
            // type throws InvalidCastException.
            long nonce = (long)dictSignedData["nonce"];
            AndroidPRIVILIX.PrintDebug("result nonce : " + nonce);

            // The signature comes from the nested ExtraValue object and not from the signed data.
            Dictionary<string, object> dict2 = (Dictionary<string, object>)dict["ExtraValue"];

            string signature = (string)dict2["signature"];
            AndroidPRIVILIX.PrintDebug("signature : " + signature);

            // Verify runs twice: once only to log its outcome, and once more for the actual
            // decision below.
            AndroidPRIVILIX.PrintDebug("Is Verify OK : " + AndroidPRIVILIX.Verify(Constant.STORE_PUBLIC_KEY, signedData, signature));


            // Only a verified success grants the star-ball item and sends the raw reply as a bill
            // log. A failed check falls through and closes the popup without a grant or a message.
            if (AndroidPRIVILIX.Verify(Constant.STORE_PUBLIC_KEY, signedData, signature) )
            {
                    // Spend implementation
                    int starBallCode = Constant.CashItemStarBallCode[PopupCashPRIVILIX.purchase_item_idx];
                    UICashShop.Instance.BuyItem(starBallCode);

                    MHMain.Instance.sendBillLog(jsonString);
            }
        }

        // This is reached for the error case, for success (verified or not) and for any unknown
        // result code.
        PopupCashPRIVILIX.view(false, -1);
    }
    



    void ClearValue()
    {

    }
}
