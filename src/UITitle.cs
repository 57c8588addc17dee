/*
 * Drives the title screen. It plays the background music when enabled, shows the Korean title
 * sprite only for Korean, and hides the mark unless MARKET_CODE is "KS" or "KN". The back key must
 * be pressed twice within three seconds to quit. A touch loads the MainMenu scene.
 */
using UnityEngine;

public class UITitle : MonoBehaviour {
	public UISprite sprTitleEn;
	public UISprite sprTitleKr;
	public GameObject objMark;

	bool isAppQuit = false;
	float exitTime = 0.0f;

	// Use this for initialization
	void Start () {

        GameData gd = GameData.Instance;
        MHMain mm = MHMain.Instance;

		if (GameData.Instance.SoundBGM == (int)GameData.L_ENABLE.ON&& audio != null) {
			audio.Play ();
		}

        if (mm != null && mm.defalutLanguage == (int)Language.LANG_KO)
        {
            sprTitleKr.active = true;
        }
        else
        {
            sprTitleKr.active = false;
        }

        if (Constant.MARKET_CODE != "KS" && Constant.MARKET_CODE != "KN")
        {
            objMark.active = false;
        }
	}
	
	// Update is called once per frame
	void Update () {
		// The first press shows the exit toast and opens the window; a second press while it is
		// open quits. Presses are ignored while an invite or GCM popup is showing.
		if ( Input.GetKeyDown (KeyCode.Escape) && UIInvite.Instance == null  && UIPopup_GCM.Instance == null)
		{
			if (isAppQuit)
			{
				MHMain.AppQuit();
				return;
			}
			else
			{
				isAppQuit = true;
				exitTime = 0.0f;
				EtceteraAndroid.showToast(Data.data_list[MessageData.TXT_EXIT].GetMessage(), false);
			}
		}

		if (isAppQuit)
		{
			exitTime += Time.deltaTime;

			// After 3 seconds without a second press the window closes, and the next press shows
			// the toast again.
			if (exitTime >= 3f)
			{
				isAppQuit = false;
			}
		}
	}

	void OnTouchScreen()
	{
		Application.LoadLevel("MainMenu");
	}
}
