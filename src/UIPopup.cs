/*
 * Shows a single shared message popup with either Yes/No or OK buttons. view(true, idx) creates it
 * with a message index, and view(true) leaves the index at -1, so the caller supplies the text
 * through setMessage. Start picks the text and the button set, and OnPressYes dispatches on
 * msgIndex. If a close delegate is set, OnPressNo and OnPressOk run it instead of closing. The
 * exit branch cancels earlier scheduled notifications, schedules new ones, stores their ids in
 * PlayerPrefs and quits.
 */
using UnityEngine;

public class UIPopup : MonoBehaviour {

	public GameObject parent;
	public GameObject objYesNo, objOk;
	public UILabel message;
	private string msgInfo;
    /// <summary>
    /// If set, closeDelegate replaces the default close in OnPressNo and OnPressOk, and the
    /// delegate is then responsible for closing. yesDelegate is used only for MSG_SMSSEND.
    /// </summary>
    private PopupDelegate closeDelegate;
    private PopupDelegate yesDelegate;

	public static UIPopup Instance = null;
	
	public static void view(bool isflag, int idx)
	{
		if( isflag ) {
			if( Instance == null ) {
				GameObject obj = (GameObject)Instantiate( Resources.Load("Prefabs/Popup") );
				Instance = obj.transform.Find("script").GetComponent<UIPopup>();
				Instance.parent = obj;
                // The index is set only when the popup is first created; a view call while it is
                // open keeps the old index and text.
                Instance.msgIndex = idx;

            }
        }
        else {
			if( Instance != null ) {
				Destroy(Instance.parent);
                Instance = null;
            }
        }
    }

    public static void view(bool isflag)
    {
        if (isflag)
        {
            if (Instance == null)
            {
                GameObject obj = (GameObject)Instantiate(Resources.Load("Prefabs/Popup"));
                Instance = obj.transform.Find("script").GetComponent<UIPopup>();
                // msgIndex stays -1 here, so Start shows OK only and expects setMessage to have
                // supplied the text.
                Instance.parent = obj;
            }
        }
        else
        {
            if (Instance != null)
            {
                Destroy(Instance.parent);
                Instance = null;
            }
        }
    }

    int msgIndex = -1;

	// Use this for initialization
	void Awake () {
        
	}

	void Start () {
		// Text from setMessage takes priority, and data_list is consulted only when none was
		// given.
		if(msgInfo == null)
		{
            // Both hero-unlock messages format in the gem cost of the hero at MHMain's current
            // cursor index.
            if (msgIndex != MessageData.MSG_OPEN_HERO && msgIndex != MessageData.MSG_OPEN_HERO_JEM)
                msgInfo = Data.data_list[msgIndex].GetMessage();
            else
                msgInfo = string.Format(Data.data_list[msgIndex].GetMessage(), Constant.needJemForChar[MHMain.Instance.currCursorIdx]);
        }
        message.text = msgInfo;
		// MSG_COMPLETED_BUY, TXT_UPGRADE_VERSION2 and -1 show only OK; every other index shows
		// Yes/No.
		if(msgIndex != MessageData.MSG_COMPLETED_BUY && msgIndex != MessageData.TXT_UPGRADE_VERSION2 && msgIndex != -1)
			objOk.SetActiveRecursively(false);
		else
			objYesNo.SetActiveRecursively(false);
	}
	
	// Update is called once per frame
	void Update () {

		// The back key cannot dismiss the TXT_UPGRADE_VERSION2 popup; for other popups it behaves
		// like No.
		if (Input.GetKeyDown (KeyCode.Escape) && UIPopup_GCM.Instance == null && msgIndex != MessageData.TXT_UPGRADE_VERSION2)
			OnPressNo();
	}

	public void OnPressYes()
	{
		switch(msgIndex)
		{
		    case MessageData.MSG_JEM : //jem page
					// The popup closes before the cash shop opens on the matching tab.
					view(false);
					UICashShop.view(true, (int)Constant.L_CASHSHOP_TYPE.STARBALL);
					break;
		    case MessageData.MSG_STARBALL : 	//gold page
					view(false);
					UICashShop.view(true, (int)Constant.L_CASHSHOP_TYPE.GOLD);
					break;
		    case MessageData.MSG_OPEN_HERO :
                case MessageData.MSG_OPEN_HERO_JEM:
					// The hero-unlock branch leaves this popup open; UnlockHero runs while it is
					// still showing.
					UIHeroSelect.Instance.UnlockHero();
					break;
		    case MessageData.MSG_COMPLETED_BUY : //no button
					break;
		    case MessageData.MSG_BUY_JEM : //yes button
					UICashShop.Instance.BuyItem();
					break;
		    case MessageData.MSG_BUY_STARBALL : //yes button
					UICashShop.Instance.BuyItem();
					break;
		    case MessageData.MSG_EXIT : //quit button
                DebugMsg.Log("Game Exit : "+Constant.useNotification);
                if (Constant.useNotification == 1)
                {
                    // Notification ids saved on the last exit are cancelled first, so repeated
                    // exits do not pile up schedules. A stored 0 means nothing was scheduled.
                    int noti1 = 0, noti2 = 0, noti3 = 0;
                    if (PlayerPrefs.HasKey("Noti1"))
                    {
                        noti1 = PlayerPrefs.GetInt("Noti1");
                        if (noti1 != 0)
                        {
                            EtceteraAndroid.cancelNotification(noti1);
                        }
                    }
                    if (PlayerPrefs.HasKey("Noti1"))
                    {
                        noti2 = PlayerPrefs.GetInt("Noti2");
                        if (noti2 != 0)
                        {
                            EtceteraAndroid.cancelNotification(noti2);
                        }
                    }
                    if (PlayerPrefs.HasKey("Noti1"))
                    {
                        noti3 = PlayerPrefs.GetInt("Noti3");
                        if (noti3 != 0)
                        {
                            EtceteraAndroid.cancelNotification(noti3);
                        }
                    }

                    // Resetting the ids means any notification not scheduled below is saved as 0
                    // and skipped on the next cancel pass.
                    noti1 = 0; noti2 = 0; noti3 = 0;

                    int hero = GameData.Instance.isOpenCharForJem();
                    DebugMsg.Log("Noti111 : " + hero);

                    if (hero != 0)
                    {
                        // Random.Range with int bounds excludes the upper bound, so ridx is 0, 1
                        // or 2 and picks one of three text variants.
                        int ridx = UnityEngine.Random.Range(0, 3);
                        string title = string.Format(Data.noti_list[MessageData.NOTI_OPEN_HERO + ridx].GetTitle(), Data.data_list[MessageData.TXT_HERO_NAME + hero].GetMessage());
                        noti1 = EtceteraAndroid.scheduleNotification(10, title, Data.noti_list[MessageData.NOTI_OPEN_HERO + ridx].GetDesc(), title, string.Empty);
                    }
                    if (GameData.Instance.isUpgradeCharForDia())
                    {
                        int ridx = UnityEngine.Random.Range(0, 3);
                        string title = Data.noti_list[MessageData.NOTI_UPGRADE_HERO + ridx].GetTitle();
                        noti2 = EtceteraAndroid.scheduleNotification(90, title, Data.noti_list[MessageData.NOTI_UPGRADE_HERO + ridx].GetDesc(), title, "my-special-data");
                    }
                    if (Constant.useRecommendMenu == 1)
                    {
                        string title = Data.noti_list[MessageData.NOTI_FREE_STARBALL].GetTitle();
                        noti3 = EtceteraAndroid.scheduleNotification(86400, title, Data.noti_list[MessageData.NOTI_FREE_STARBALL].GetDesc(), title, string.Empty);
                    }

                    DebugMsg.Log("scheduleNotification id : " + noti1 + ", " + noti2 + ", " + noti3);

                    // The new ids are saved so that the next exit can cancel them.
                    PlayerPrefs.SetInt("Noti1", noti1);
                    PlayerPrefs.SetInt("Noti2", noti2);
                    PlayerPrefs.SetInt("Noti3", noti3);
                    PlayerPrefs.Save();

                    // Invoke calls a method named AppQuit on this component after 0.5 seconds,
                    // once the prefs have been saved.
                    Invoke("AppQuit", 0.5f);
                }
                else
                {

                    Application.Quit();
                }
					break;
				case MessageData.TXT_UPGRADE_VERSION1:
	                // Without a server config nothing happens, and the popup stays open.
	                if (Constant.SERVERCONFIG != null)
                    {
                        Application.OpenURL(Constant.MARKET_URL);

                        Application.Quit();
                    }
                    break;

                case MessageData.MSG_SMSSEND:

                    if (yesDelegate != null)
                    {
                        yesDelegate();
                    }
                    break;

		}
	}
	
	public void OnPressNo()
	{
        if (closeDelegate == null)
        {
            view(false);

            // Closing a buy popup resets the cash shop's selected item to the default star-ball
            // code.
            if (msgIndex == MessageData.MSG_BUY_JEM || msgIndex == MessageData.MSG_BUY_STARBALL)
                UICashShop.Instance.SetBuyItemCode((int)Constant.L_DEFAULT.STARBALL);
        }
        else
        {
            closeDelegate();
        }
	}

    public void OnPressOk()
    {
        if (closeDelegate == null)
        {
            // The OK button of the forced upgrade popup opens the market page and quits, instead
            // of closing.
            if (msgIndex == MessageData.TXT_UPGRADE_VERSION2) //Android market back key
            {
                if (Constant.SERVERCONFIG != null)
                {
						Application.OpenURL(Constant.MARKET_URL);

                    Application.Quit();
                }
            }
            else
            {
                view(false);
            }
        }
        else
        {
            closeDelegate();
        }
    }

	/// <summary>
	/// Must be called before Start runs, because Start copies msgInfo into the label only once.
	/// </summary>
	public void setMessage(string msg)
	{
		msgInfo = msg;

		if (Constant.debug_mode)
		{
			DebugMsg.Log("msg : " + msgInfo);
		}
			
	}

    public void SetCloseDelegate(PopupDelegate cb)
    {
        closeDelegate = cb;
    }

    public void SetYesDelegate(PopupDelegate cb)
    {
        yesDelegate = cb;
    }
}
