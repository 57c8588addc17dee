/*
 * Shows a one-message popup from a prefab, with a single static instance managed by view. A caller
 * opens it with view(true) and passes text through setMessage. Start copies the stored text into
 * the label once, turning null into an empty string. Escape or the OK button destroys it.
 */
using UnityEngine;

public delegate void GcmDelegate(string msg);

public class UIPopup_GCM : MonoBehaviour {
	public GameObject parent;
	public UILabel message;
	private string msgInfo;
	
	public static UIPopup_GCM Instance = null;
	public static void view(bool isflag) {
        if(isflag) {
            if(Instance == null) {
                GameObject go = (GameObject)Instantiate(Resources.Load("Prefabs/Popup_GCM"));
                Instance = go.transform.Find("script").GetComponent<UIPopup_GCM>();                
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
	void Start(){
		// Start runs after the frame in which view(true) instantiates the prefab, so setMessage
		// called right after view(true) is shown; a call after Start only updates msgInfo, not the
		// label.
		if(msgInfo == null) {
			msgInfo = string.Empty;
		}
		if(message != null ) {
			message.text = msgInfo;
		}
		
	}
	void Update()
	{
		// Escape closes this popup unconditionally; other popups skip their own Escape handling
		// while Instance is set.
		if(Input.GetKeyDown(KeyCode.Escape)) {
			view(false);
		}
	}
	
	public void setMessage(string msg) {
		msgInfo = msg;
		if(Constant.debug_mode) {
			DebugMsg.Log("msg : " + msgInfo);
		}
	}
	
	public void OnPressOk() {
		view(false);
	}
}
