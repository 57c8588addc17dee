/*
 * Shop button tied to one ItemCode. Codes from 9000 to 9004 are cash purchases: Start shows the
 * dollar or won icon and the price for the current market and language, and a press opens that
 * market's purchase popup. Codes from 1000 to 1004 are bought with coins and ask for confirmation
 * only when the player can afford them. A press records the code on rootUI, and BuyItem later
 * passes it to rootUI.BuyItem.
 */
using UnityEngine;

public class UIButtonBuyItem : MonoBehaviour
{
    public UICashShop rootUI = null;

    public int ItemCode = 0;

    public GameObject objDollar = null;
    public GameObject objWon = null;
    public UILabel strPrice = null;

	void Start ()
    {
        // Only cash codes get price setup; the price index is ItemCode - 9000, so 9003 reads index
        // 3.
        if (ItemCode >= 9000)
        {
            if (objDollar != null)
            {
                // The won icon is shown for KS and KN, and for KG only with Korean as the
                // language; the dollar icon is the exact opposite in every case.
                if (Constant.MARKET_CODE == "KS" || Constant.MARKET_CODE == "KN")
                {
                    objDollar.active = false;
                }
                else if (Constant.MARKET_CODE == "KG")
                {
                    if(MHMain.Instance.defalutLanguage == (int)Language.LANG_KO)
						objDollar.active = false;
					else
						objDollar.active = true;
                }
                else
                {
                    objDollar.active = true;
                }
            }

            if (objWon != null)
            {
                if (Constant.MARKET_CODE == "KS" || Constant.MARKET_CODE == "KN")
                {
                    objWon.active = true;
                }
                else if (Constant.MARKET_CODE == "KG")
                {
                    if(MHMain.Instance.defalutLanguage == (int)Language.LANG_KO)
						objWon.active = true;
					else
						objWon.active = false;
                }
                else
                {
                    objWon.active = false;
                }
            }

            if (strPrice != null)
            {
                int idx = ItemCode - 9000;
                if (Constant.MARKET_CODE == "KS" || Constant.MARKET_CODE == "KN" || 
					(Constant.MARKET_CODE == "KG" && MHMain.Instance.defalutLanguage == (int)Language.LANG_KO ))
                {
                    // Won prices get thousands separators, so 3300 is shown as "3,300".
                    strPrice.text = string.Format("{0:#,##0}", Constant.IAB_PRICE_KO[idx]);
                }
                else
                {
                    strPrice.text = Constant.IAB_PRICE[idx].ToString();
                }
            }
        }
	}
	
	// Update is called once per frame
	void Update () {
	
	}

    void OnPressBuyItem()
    {
        switch (ItemCode)
        {
            // 캐쉬아이템 ㄲㄲ,
            case 9000:
            case 9001:
            case 9002:
            case 9003:
            case 9004:
                if (rootUI != null)
                {
                    // The code is recorded on rootUI before the popup opens, so the later purchase
                    // step can tell which item was chosen.
                    rootUI.SetBuyItemCode(ItemCode);
                }

                int idx = ItemCode - 9000;
                if (Constant.MARKET_CODE == "KG")
                {
                    Popup_Cash.view(true, idx);
                }
                else if (Constant.MARKET_CODE == "KS")
                {
                    PopupCashTstore.view(true, idx);
                }
                else if (Constant.MARKET_CODE == "KN")
                {
                    PopupCashPRIVILIX.view(true, idx);
                }
                else
                {
                    // Markets other than KG, KS and KN get only a message showing the star ball
                    // reward for that index.
                    UIPopup.view(true, MessageData.MSG_BUY_STARBALL);
                    string msg = string.Format(Data.data_list[MessageData.MSG_BUY_STARBALL].GetMessage(), Constant.CashItemRewordStarBall[idx]);
                    UIPopup.Instance.setMessage(msg);
                }

                break;

            // 별조각 아이템 ㄲㄲ
            case 1000:
            case 1001:
            case 1002:
            case 1003:
            case 1004:
                int jem_idx = ItemCode - 1000;
                // 구매하기

                if (Constant.CashItemPrice[jem_idx] <= GameData.Instance.MY_Coin)
                {
                    if (rootUI != null)
                    {
                        rootUI.SetBuyItemCode(ItemCode);
                    }
                    UIPopup.view(true, MessageData.MSG_BUY_JEM);
					string msg = string.Format(Data.data_list[MessageData.MSG_BUY_JEM].GetMessage(), Constant.CashItemReword[jem_idx], Constant.CashItemPrice[jem_idx]);
                    UIPopup.Instance.setMessage(msg);
                }
                else
                {
                    UIPopup.view(true, MessageData.MSG_STARBALL);
                }
                break;
        }
    }


    // 개별 아이템 구매 요청 함수
    public void BuyItem()
    {
        if (rootUI != null)
        {
            DebugMsg.Log("ItemCode: " + ItemCode);
            // Without a rootUI nothing is sent.
            rootUI.BuyItem(ItemCode);
        }
    }

}
