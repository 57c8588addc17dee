/*
 * Shows a star-ball purchase confirmation popup and holds static purchase helpers built on
 * IABGoogle and PlayerPrefs. view stores the chosen item id and index in statics that Start and
 * set_Charge read. set_Charge replays any bill JSON saved in PlayerPrefs before it starts a new
 * purchase. InAppResult parses result JSON and, on OK, consumes the product through
 * IABGoogle.consumeProduct. addItem grants the item, and consumePurchaseFailed reports failure;
 * both hide the progress dialog that InAppResult opens. isSavedBill mirrors whether any of the
 * first MAX_IAP_COUNT product codes has a non-empty saved entry.
 */
using UnityEngine;
using solvilor;
using System.Collections.Generic;
using System;

public class Popup_Cash : MonoBehaviour
{

    public GameObject objYesNo, objOk;
    public UILabel message;
    private string msgInfo;

    /// <summary>
    /// Bounds every loop over Constant.IAB_CODE, so that array needs at least this many entries.
    /// </summary>
    public static int MAX_IAP_COUNT = 5;

    public static string purchase_item_id;
    public static int purchase_item_idx;

    public static Popup_Cash instance;
    public GameObject parent;
    /// <summary>
    /// isSavedBillCheck and setSaveBillJson keep this flag up to date.
    /// </summary>
    public static bool isSavedBill = false;

    /// <summary>
    /// The first view(true) wins while the popup is open. view(false) destroys the prefab root and
    /// ignores _buy_item.
    /// </summary>
    public static void view(bool isflag, int _buy_item)
    {
        if (isflag)
        {
            if (instance != null) return;

            GameObject obj = (GameObject)Instantiate(Resources.Load("Prefabs/PopupBuyCash"));
            instance = obj.transform.Find("script").GetComponent<Popup_Cash>();
            if (instance.parent == null)
                instance.parent = obj;


            purchase_item_id = Constant.IAB_CODE[_buy_item];
            purchase_item_idx = _buy_item;
        }
        else
        {
            if (instance != null)
            {
                Destroy(instance.parent);
                instance = null;
            }
        }
    }


    public static void init_Charge()
    {
        // Plugin setup errors are logged and swallowed, so the saved-bill scan below still runs.
        try
        {
            GoogleIAB.setAutoVerifySignatures(true);
            GoogleIAB.enableLogging(false);
        }
        catch (System.Exception e)
        {
            DebugMsg.Log("[Err] msg = " + e.Message);

        }
        isSavedBillCheck();
    }

    void Start()
    {
        msgInfo = string.Format(Data.data_list[MessageData.MSG_BUY_STARBALL].GetMessage(), Constant.CashItemRewordStarBall[purchase_item_idx]);
        message.text = msgInfo;
        objOk.SetActiveRecursively(false);
    }

    void Update()
    {
        if (Input.GetKeyDown(KeyCode.Escape) && UIPopup_GCM.Instance == null)
            btn_No();
    }

    public void set_Charge()
    {
        Resources.UnloadUnusedAssets();

        string pid = purchase_item_id;

        // A saved bill takes priority. Its JSON is processed instead of buying the selected item,
        // and the method returns without a new purchase.
        string pname = isSavedBillCheck();
        if (pname != null)
        {
            DebugMsg.Log("set_Charge ITEM = " + pname);
            InAppResult(getSavedBillJson(pname));
            return;
        }

        try
        {
            DateTime time = DateTime.Now;

            // 時刻をフォーマットする
            string str = time.ToString("yyyyMMdd_tt_hh_mm_ss");
            IABGoogle.purchase(pid, pid + "_" + purchase_item_idx + "_" + SystemInfo.deviceUniqueIdentifier + "_" + str);
        }
        catch (System.Exception e)
        {
            // Any exception thrown while starting the purchase closes the popup.
            Popup_Cash.view(false, -1);
            DebugMsg.Log("Purchase exception e=" + e.Message);
        }
    }


    void btn_Yes()
    {
        if (instance == null) return;

        set_Charge();

    }

    void btn_No()
    {
        if (instance == null)
            return;

        Popup_Cash.view(false, -1);
    }

    public bool is_Display()
    {
        return false;
    }

    public static void InAppResult(string msg)
    {
        DebugMsg.Log("InAppResult msg : " + msg);

        Dictionary<string, object> hash = RMiniJSON.Json.Deserialize(msg) as Dictionary<string, object>;

        DebugMsg.Log("result:" + hash["Result"]);

        // The JSON must carry "Result" as a numeric string; int.Parse throws on anything else.
        int result = int.Parse((string)hash["Result"]);

        // is_Skip_InAppResult returns false for every input, so processing always continues.
        if (is_Skip_InAppResult(result)) { return; }

        DebugMsg.Log("" + result);

        if (result == (int)IABGoogle.Result.OK)
        {
            // This progress dialog stays up until addItem or consumePurchaseFailed hides it.
            EtceteraAndroid.showProgressDialog(string.Empty, "Loading...");
            DebugMsg.Log("=====InAppResult_001");
            string receipt = get_Receipt(hash);

			// A Pname in the result replaces the stored id, so a replayed saved bill consumes its
			// own product rather than the one selected in the popup.
			string str = (string)hash["Pname"];
			if ( str != null )
				purchase_item_id = str;

            string pid = purchase_item_id;

            DebugMsg.Log(pid);

            IABGoogle.consumeProduct(pid);
        }
        else if (result == (int)IABGoogle.Result.User_Canceled)
        {
            // nothing
        }

        // Closes the popup for every result, including cancel and unknown codes.
        view(false, 0);
    }

    public static void set_error(string msg)
    {
        InAppResult(msg);

    }

    public static void set_BillCheck()
    {
    }


    public static void set_BillCheckAndroid()
    {
        DebugMsg.Log("== set BillCheck == ");
        IABGoogle.requestRemainPurchase();

    }
    /// <summary>
    /// A null pid is ignored; otherwise the saved entry is emptied and the flag is recomputed.
    /// </summary>
    public static void delete_BillCheck(string pid)
    {
        if (pid != null)
        {
            setSaveBillJson(pid, null);
        }
    }

    public static bool is_Skip_InAppResult(int result)
    {
        return false;
    }

    /// <summary>
    /// Builds "signature|signedData"; a missing key throws before anything is returned.
    /// </summary>
    public static string get_Receipt(Dictionary<string, object> hash)
    {
        string r = String.Empty;

        DebugMsg.Log("SignedData:" + hash["SignedData"].ToString());
        DebugMsg.Log("Signature:" + hash["Signature"].ToString());

        r = (string)hash["Signature"] + "|" + (string)hash["SignedData"];

        DebugMsg.Log("[Popup_Cash] get_Receipt (" + r + ")");

        return r;
    }


    public static void setSaveBillJson(string pname, string json)
    {
        // A null json blanks the stored entry and rescans, so isSavedBill drops only when no other
        // product still has saved data.
        if (json == null)
        {
            PlayerPrefs.SetString(pname, null);
            isSavedBillCheck();

        }
        else
        {
            PlayerPrefs.SetString(pname, json);
            isSavedBill = true;
        }
    }

    public static string getSavedBillJson(string pname)
    {
        if (PlayerPrefs.HasKey(pname))
        {
            return PlayerPrefs.GetString(pname);
        }
        return null;
    }

    /// <summary>
    /// Returns the first code, in IAB_CODE order, whose stored string is non-empty. For example, if
    /// entries 1 and 3 are saved it returns IAB_CODE[1]. It returns null and clears the flag when
    /// none is found.
    /// </summary>
    public static string isSavedBillCheck()
    {
        for (int i = 0; i < MAX_IAP_COUNT; i++)
        {
            if (PlayerPrefs.HasKey(Constant.IAB_CODE[i]))
            {
                if (PlayerPrefs.GetString(Constant.IAB_CODE[i]) != string.Empty)
                {
                    isSavedBill = true;
                    return Constant.IAB_CODE[i];
                }
            }
        }
        isSavedBill = false;
        return null;
    }


    /// <summary>
    /// Valid only for 0 to 4; any other value returns null.
    /// </summary>
    public static string getPidAsPname(int pid)
    {
        if (pid >= 0 && pid < 5)
            return Constant.IAB_CODE[pid];
        return null;
    }

    /// <summary>
    /// A null or unknown name returns 0, the same as the first product, so callers cannot tell it
    /// apart from a real match.
    /// </summary>
    public static int getPnameAsPid(string pname)
    {
        if (pname != null)
        {
            for (int i = 0; i < MAX_IAP_COUNT; i++)
            {
                if (Constant.IAB_CODE[i] == pname)
                {
                    DebugMsg.Log("INAPP RESULT:" + pname + "," + Constant.IAB_CODE[i]);
                    return i;
                }
            }
        }
        return 0;
    }

    /// <summary>
    /// Removes the saved entry for each of the first MAX_IAP_COUNT product codes that has a stored
    /// key.
    /// </summary>
    public static void delete_BillCheck_All()
    {
        for (int i = 0; i < MAX_IAP_COUNT; i++)
        {
            if (PlayerPrefs.HasKey(Constant.IAB_CODE[i]))
            {
                if (PlayerPrefs.GetString(Constant.IAB_CODE[i]) != null)
                {
                    PlayerPrefs.DeleteKey(Constant.IAB_CODE[i]);
                }
            }
        }
    }

    public static void consumePurchaseFailed()
    {
        EtceteraAndroid.hideProgressDialog();
        EtceteraAndroid.showToast(Data.data_list[MessageData.TXT_PURCHASE_FAIL].GetMessage(), true);
    }

	/// <summary>
	/// The msg argument is not read. The item granted is looked up from pname, and an unknown pname
	/// grants the index-0 item.
	/// </summary>
	public static void addItem(string pname, string msg)
	{
	    EtceteraAndroid.hideProgressDialog();
	    int starBallCode = Constant.CashItemStarBallCode[getPnameAsPid(pname)];
	    UICashShop.Instance.BuyItem(starBallCode);
	}
}
