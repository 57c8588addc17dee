/*
 * Shows a free-coin panel where the player can start SMS invites or open one of two promotional
 * download links. The static view call creates or destroys the panel's prefab and keeps one shared
 * Instance. Opening a link sets a flag in memory. When the app resumes from pause, each flagged
 * link grants its coin reward once, and a persisted flag blocks any later grant.
 */
using UnityEngine;

public class UIFreeCharge : MonoBehaviour {
	public static UIFreeCharge Instance = null;	
	public GameObject parent;
	private bool bDownloadReward1;
	private bool bDownloadReward2;
	
	/// <summary>
	/// The prefab root is kept in parent so that closing destroys the whole prefab and not only the
	/// "script" child. Calling view(true) again while the panel is open does nothing.
	/// </summary>
	public static void view(bool isflag)
	{
		if (isflag)	{
			if (Instance == null) {	
				GameObject obj = (GameObject)Instantiate(Resources.Load("Prefabs/FreeCharge"));
				Instance = obj.transform.Find("script").GetComponent<UIFreeCharge>();		
				Instance.parent = obj;
			}
		}
		else {
			if (Instance != null) {
				Destroy(Instance.parent);				
				Instance = null;				
			}
		}
	}
	
	void Start()
	{
	}
	
	void Update()
	{	
		if(Input.GetKeyDown(KeyCode.Escape))
		{
			// Escape closes this panel only when no general or GCM popup is open, so the back key
			// closes the topmost popup first.
			if(UIPopup.Instance == null && UIPopup_GCM.Instance == null)
				OnPressClose();
		}
	}
	
	private void OnPressClose()
	{
		view(false);
	}
	
	private void OnPressSMS()	// 초대하기
	{	
		// When inviteAgree is 0, the consent screen is shown first. Otherwise this panel closes
		// and the invite list opens.
		if (GameData.Instance.inviteAgree == 0) {
			UIInviteAgree.view(true);
		}
		else {
			view(false);
			UIInvite.view(true);
		}
	}
	
	private void OnPressFreeDownload1()	// 진짜사나이
	{	
		UIPopup.view(true);
		string msg1 = "진짜 사나이들의 진짜 야구 코드마루 프로야구 2013";
		UIPopup.Instance.setMessage(msg1);
		// The link opens through the popup's close delegate, so the page appears only after the
		// player dismisses the message.
		UIPopup.Instance.SetCloseDelegate(closeFreeDownloadDeleagate1);
	}
	
	private void OnPressFreeDownload2()	// 소울카드
	{	
		UIPopup.view(true);
		string msg1 = "대한민국 최강 TCG의 귀환! 소울카드마스터4";
		UIPopup.Instance.setMessage(msg1);
		UIPopup.Instance.SetCloseDelegate(closeFreeDownloadDeleagate2);
	}
	
	void closeFreeDownloadDeleagate1()	
	{
		UIPopup.view(false);
		
		OpenDownloadPage(0, Constant.Link_URL_300);
		// Only this in-memory flag is set here. The coins are granted in OnApplicationPause when
		// the app comes back to the foreground.
		bDownloadReward1 = true;
	}
	
	void closeFreeDownloadDeleagate2()	
	{
		UIPopup.view(false);
		
		OpenDownloadPage(1, Constant.Link_URL_200);
		bDownloadReward2 = true;
	}
	
	void OpenDownloadPage(string downUrl)
	{
		string requestUrl = "http://touch-hero.example/banner/cpi.php?a=" + SystemInfo.deviceUniqueIdentifier + "&b=" + downUrl;
		Application.OpenURL(requestUrl);	
	}
	
	void OpenDownloadPage(int type,string downUrl)
	{
		// Type 0 is logged under the "free300" tag and any other type under "free200" before the
		// link opens.
		if(type==0)
		{
			MHMain.Instance.sendCPILog("free300", downUrl);	
		}
		else
		{
			MHMain.Instance.sendCPILog("free200", downUrl);	
		}
		Application.OpenURL(downUrl);	
	}
	
	void OnApplicationPause(bool pause)
	{		
		// pause false means the app is resuming. The reward needs both a link opened in this
		// session and a saved nRewardDownload flag of 0. The saved flag becomes 1, so the reward
		// is given once even though the memory flag stays true.
		if (!pause)	{
			if (bDownloadReward1 && GameData.Instance.nRewardDownload1 == 0) {
				// The sum is capped at COIN_MAX. Coins already near the cap rise only to COIN_MAX.
				GameData.Instance.MY_Coin = Mathf.Min(GameData.Instance.MY_Coin + Constant.RewardDownload1, Constant.COIN_MAX);
				GameData.Instance.SaveResource();
				GameData.Instance.nRewardDownload1 = 1;
				GameData.Instance.SaveInviteInfo();
				
				string msg2 = string.Format(Data.data_list[MessageData.TXT_REWARD_STARBALL].GetMessage(), Constant.RewardDownload1);
				
				UIPopup.view(true);
				UIPopup.Instance.setMessage(msg2);
			}
			
			if (bDownloadReward2 && GameData.Instance.nRewardDownload2 == 0) {
				GameData.Instance.MY_Coin = Mathf.Min(GameData.Instance.MY_Coin + Constant.RewardDownload2, Constant.COIN_MAX);
				GameData.Instance.SaveResource();
				GameData.Instance.nRewardDownload2 = 1;
				GameData.Instance.SaveInviteInfo();

				string msg2 = string.Format(Data.data_list[MessageData.TXT_REWARD_STARBALL].GetMessage(), Constant.RewardDownload2);
				
				UIPopup.view(true);
				UIPopup.Instance.setMessage(msg2);
			}
		}	
	}
}
