/*
 * Shows a popup that sends the player to the market page or dismisses the prompt, built from a
 * prefab on demand. The static view method creates or destroys a single instance. Awake fills the
 * labels from localized message data. Each button closes the popup; the market button and the "no"
 * button also record the choice through GameData.
 */
using UnityEngine;


public class UIPopup_AskForReview : MonoBehaviour {
	public GameObject parent;

	public UILabel txtReview;
	public UILabel txtClose;
	public UILabel txtLater;
	public UILabel txtDesc;	
	
	/// <summary>
	/// Holds the only live popup; it is set by view(true) and cleared by view(false), and other
	/// popups check it to decide whether Escape belongs to them.
	/// </summary>
	public static UIPopup_AskForReview Instance = null;
	/// <summary>
	/// view(true) does nothing if a popup already exists, so repeated calls never stack copies;
	/// view(false) destroys the whole prefab root stored in parent, not just the script's child
	/// object.
	/// </summary>
	public static void view(bool isflag) {
        if(isflag) {
            if(Instance == null) {
                GameObject go = (GameObject)Instantiate(Resources.Load("Prefabs/Popup_Evaluation"));
                // The script sits on a child named "script", so parent keeps the instantiated root
                // for later destruction.
                Instance = go.transform.Find("script").GetComponent<UIPopup_AskForReview>();
                Instance.parent = go;
			}
		}
		else {
			if(Instance != null) {
				Destroy(Instance.parent);
				Instance = null;
			}
		}
	}	
	void Awake() {
		
		txtReview.text = Data.data_list[MessageData.TXT_ASKFORREVIEW_BTN].GetMessage();
		txtLater.text = Data.data_list[63].GetMessage();
		txtClose.text = Data.data_list[64].GetMessage();
		txtDesc.text = Data.data_list[MessageData.TXT_REVIEW_TITLE].GetMessage() + "\n" + Data.data_list[MessageData.TXT_REVIEW_INFO].GetMessage();
	}

	void Start() {
	}
	void Update()
	{
		// Escape acts as "later" only while no GCM popup is open, leaving that key to the popup on
		// top.
		if(Input.GetKeyDown(KeyCode.Escape)) {
			if(UIPopup_GCM.Instance == null) {
				OnButtonRemindMeLater();
			}
		}
	}

	public void OnButtonWillOpenMarket() {
		// The choice is recorded and the popup closed before the external URL is opened.
		GameData.Instance.gotoReview();
		view(false);
		Application.OpenURL(Constant.MARKET_URL);
	}
	
	public void OnButtonNo() {
		view(false);
		GameData.Instance.SaveReview(0);
	}
	
	public void OnButtonRemindMeLater() {
		view(false);
	}
}
