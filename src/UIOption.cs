/*
 * Shows the options panel, loaded once by view(true) from the Option prefab. It toggles music and
 * sound effects between 0 and 1, saves both settings through GameData.SaveOption, shows the app
 * version, and opens an email composer. Leaving the panel destroys it and calls ShowMainMenu.
 */
using UnityEngine; 

public class UIOption : MonoBehaviour
{
	public static UIOption Instance = null;
	
	/// <summary>
	/// SoundBGM and SoundEFF are used directly as indexes into this array, so they must be 0 or 1.
	/// </summary>
	public static string[] strOption = {"Off", "On"};
	public GameObject parent;
	
	public UILabel txtBGM;
	public UILabel txtEff;
	public UILabel txtVersion;
	
	// open Panel
	public static void view(bool isflag)
	{
		if (isflag) {

			if (Instance == null) {
				GameObject temp = (GameObject)Instantiate(Resources.Load("Prefabs/Option"));
				Instance = temp.transform.Find("script").GetComponent<UIOption>();
				Instance.parent = temp;
			}
		}	
		else {
			if (Instance != null)
				Destroy (Instance.parent);
		}
	}

	void Start ()
	{
		txtBGM.text = strOption[GameData.Instance.SoundBGM];
		txtEff.text = strOption[GameData.Instance.SoundEFF];
		
		{
			// Example: with App_Version 1234, version is 234 and the label reads "2.3.4".
			int version = Constant.App_Version - 1000;
			txtVersion.text = string.Empty + version/100 + "." + version%100/10 + "." + version%10;
		}
	}

	void Update ()
	{
		if (Input.GetKeyDown(KeyCode.Escape) && UIPopup_GCM.Instance == null)
		{
			OnPressExit();
		}	
	}
	
	void OnPressExit()
	{
		view(false);
		UIMainmenu.Instance.ShowMainMenu();
	}
	
	void OnPressSoundBGM()
	{
		if (GameData.Instance.SoundBGM == 1) {
			// BGMStop acts only while SoundBGM is 1, so it must run before the setting is cleared.
			// BGMPlay runs after the setting is set for the same reason.
			UIMainmenu.Instance.BGMStop();
			GameData.Instance.SoundBGM = 0;
		} else {
			GameData.Instance.SoundBGM = 1;
			UIMainmenu.Instance.BGMPlay();
		}
		txtBGM.text = strOption[GameData.Instance.SoundBGM];
		
		GameData.Instance.SaveOption();
	}
	
	void OnPressSoundEffect()
	{
		if (GameData.Instance.SoundEFF == 1) {
			GameData.Instance.SoundEFF = 0;
			// Effect volume goes through NGUITools.soundVolume rather than an AudioSource.
			NGUITools.soundVolume = 0;
		} else {
			GameData.Instance.SoundEFF = 1;
			NGUITools.soundVolume = 1;
		}
		
		txtEff.text = strOption[GameData.Instance.SoundEFF];
		
		GameData.Instance.SaveOption();
	}
	
	void OnPressEmail()
	{
		// The device's unique identifier fills the {0} slot in CS_MESSAGE.
		string strCSMSG = System.String.Format(Constant.CS_MESSAGE, SystemInfo.deviceUniqueIdentifier);
		DebugMsg.Log(strCSMSG);
	     EtceteraAndroid.showEmailComposer(Constant.CS_ADDRESS, Constant.CS_TITLE, strCSMSG, true);
	}
}
