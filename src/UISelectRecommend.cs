/*
 * Runs the friend invitation screen: it sends an invite message to friends through the Facebook
 * controller and rewards the player with a chance-based prize. OnPressFaceBook logs in first if
 * needed, with CBFacebookLogIn sending once login succeeds. CBSendFacebookMessage counts
 * recipients in the reply, then calls SetReward, which picks coins, diamonds or nothing, stores
 * the result text and plays a card animation through ShowEffect. ShowResultPopup displays that
 * text with CloseEffectDelegate as its close handler, which hides the card, re-checks the diamond
 * mission and may open the mission popup. The popup itself is a single static instance built from
 * a prefab by view.
 */
using UnityEngine;
using System;




public class UISelectRecommend : MonoBehaviour {
	public GameObject parent;

	public UILabel txtDesc;

	public GameObject btnEmail;
	public GameObject btnSms;
	public GameObject objCard;
	public PackedSprite sprCard;
	/// <summary>
	/// Invite title and body are read in Start and reused by both send paths; strResultMsg is
	/// written by SetReward and read by ShowResultPopup.
	/// </summary>
	private string strMessage;
	private string strTitle;
	private string strResultMsg;
	public UILabel txtButton;
	public static UISelectRecommend Instance = null;
	public static void view(bool isflag) {
        if(isflag) {
            if(Instance == null) {
                GameObject go = (GameObject)Instantiate(Resources.Load("Prefabs/Recommend"));
                Instance = go.transform.Find("script").GetComponent<UISelectRecommend>();                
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
	void Start() {
		if(txtDesc != null ) {
			txtDesc.text =  Data.data_list[MessageData.TXT_RECOMMEND_INFO].GetMessage();
		}
		if(btnEmail != null) {
			// Email and SMS buttons and the card are hidden at start, leaving Facebook as the
			// invite path.
			btnEmail.SetActiveRecursively(false);
		}
		if(btnSms != null) {
			btnSms.SetActiveRecursively(false);
		}

		strMessage = Data.data_list[MessageData.TXT_RECOMMEND_DESC].GetMessage();
		strTitle = Data.data_list[MessageData.TXT_RECOMMEND_TITLE].GetMessage();

		if(objCard != null) {
			objCard.SetActiveRecursively(false);
		}
		txtButton.text =  Data.data_list[MessageData.TXT_RECOMMEND_BUTTON].GetMessage();
	}
	void Update() 
	{ 
		if(Input.GetKeyDown(KeyCode.Escape)) {
			if(UIPopup.Instance == null && UIPopup_Mission.Instance == null && UIPopup_GCM.Instance == null) {
				// While the reward card is shown, Escape is swallowed so the result sequence
				// cannot be closed halfway.
				if(objCard.active) {
					return ;
				}
				OnPressClose();
			}
		}
		
	}

	/// <summary>
	/// Below the daily limit the coin chance is 20 plus 8 per value, capped at 100; diamonds take
	/// half of what remains and the rest is a miss. Example: value 6 gives 68, so rand below 68
	/// pays one coin, below 68 + 32/2 = 84 pays diamonds, otherwise nothing. At or above the limit
	/// the coin threshold stays 0 and the diamond threshold becomes 50.
	/// </summary>
	private void SetReward(int value) {
		solvilor.MInt rewardPercent = 0;
		int nType = 0;
		if(GameData.Instance.RecommendCount < Constant.MAX_RECOMMEND_FOR_DAY) {
			rewardPercent = 20;
			if(value > 0) {
				rewardPercent += value*8;
				rewardPercent = Mathf.Min(rewardPercent, 100);
			}			
		}
		int rand = MiniUtils.MY_RandSpace(0, 100);
		if(rand < rewardPercent) {
			solvilor.MInt reward = 1;
			strResultMsg = string.Format(Data.data_list[MessageData.TXT_REWARD_STARBALL].GetMessage(), 1);
			GameData.Instance.MY_Coin += reward;
			GameData.Instance.SaveResource();
			nType = 1;
		}
		else if(rand < rewardPercent + (100-rewardPercent)/2) {
			// Diamond prizes are 100 times a value from MiniUtils.MY_RandSpace(1, 6).
			solvilor.MInt reward = 100 * MiniUtils.MY_RandSpace(1, 6);
			strResultMsg = string.Format(Data.data_list[MessageData.TXT_REWARD_DIA].GetMessage(), reward);
			GameData.Instance.MY_Diamond += reward;
			GameData.Instance.SaveResource();
			nType = 2;
		}else {
			strResultMsg = Data.data_list[MessageData.TXT_REWARD_FAIL].GetMessage();
		}
		// nType selects the card animation: 0 for a miss, 1 for coins, 2 for diamonds.
		ShowEffect(nType);
	}

	private void OnPressFaceBook() {
		// Without a session, login is started and sending is left to CBFacebookLogIn; with a valid
		// session the message is sent here directly.
		if( ! FacebookController.isSession) {			
			FacebookController.FB_login(CBFacebookLogIn);
		}
		if(FacebookController.isSession) {
			FacebookController.FB_sendMessage2Friends(strTitle, strMessage, CBSendFacebookMessage );	
		}
	}	
	private void OnPressClose() {
        view(false);
    }
	
	public void CBSendFacebookMessage(string message) {
		// The listener callback is cleared first so this handler runs once per send.
		FacebookListener.setCB(null);
		DebugMsg.Log("CBSendFacebookMessage:" + message);
		if (message != null) {
			// The reply is split on "=" and "&"; each piece containing "to" counts one invite.
			// Example: "request=1&to[0]=2&to[1]=3" gives six pieces and two invites, so SetReward
			// receives 6.
			string[] parts = message.Split(new string[] { "=", "&" }, StringSplitOptions.None);
			int iInvite = 0;
			if (parts.Length > 0) {
				for (int i = 0; i < parts.Length; i++) {
					if (parts[i].IndexOf("to") != -1) {
						if (i + 1 < parts.Length) DebugMsg.Log("FB_CBsendMessage:" + parts[i + 1]);
						iInvite++;
					}
				}
				if (iInvite > 0) {
					SetReward(parts.Length);
					GameData.Instance.CheckMissionClear(Mission.Invite_Master_Main, iInvite);
					GameData.Instance.CheckMissionClear(Mission.Invite_Master_Sub, iInvite);
					
					bool bClearCheck = false;
					// Any non-main achievement slot that succeeded but is not yet rewarded opens
					// the achievement screen.
					for(int i = 0; i < Constant.MAX_ACHIEVEMENT_LIST; i++) {
						if(GameData.Instance.AchievementID[i] >= Constant.MAIN_MISSION_CNT && GameData.Instance.AchievementList[i] ==false 
						&& GameData.Instance.AchievementSuccess[i] == true) {
							bClearCheck = true;
						}
					}
					if(bClearCheck) {
						UIAnievement.view(true);
					}
				}
				// A nonempty reply with no recipients is shown to the player as a toast.
				if (iInvite == 0 && message.Length > 0) {
					EtceteraAndroid.showToast(message, false);	
				}
			} else
				return;
		} else {
			return;
		}
	}
	
	public void CBFacebookLogIn(string message) {
		FacebookController.isSessionValid();
		FacebookController.SET_BIT(19);
		// A non-null message is a login failure and nothing is sent; null means success, so the
		// invite is sent.
		if( message != null) {
			FacebookController.SET_BIT(17);
			DebugMsg.Log("CBFacebookLogIn -  fail"  + message);
		} else {
			FacebookController.SET_BIT(12);
			FacebookController.FB_sendMessage2Friends(strTitle,strMessage, CBSendFacebookMessage );
		}
	}

	public void ShowResultPopup() {
        UIPopup.view(true);
        UIPopup.Instance.setMessage(strResultMsg);
		// Closing the result popup runs CloseEffectDelegate, which also hides the card and ends
		// the reward sequence.
		UIPopup.Instance.SetCloseDelegate(CloseEffectDelegate);
	}

	public  void CloseEffectDelegate() {
		UIPopup.view(false);
		HideEffect();
		GameData.Instance.CheckMissionClear(Mission.Jem_Master_Main, GameData.Instance.MY_Diamond);
		// Same slot-0 check as UIPopup_Mission.OnPressBack, so a main mission newly cleared by the
		// diamond prize opens the mission popup.
		if(GameData.Instance.AchievementID[0] < Constant.MAIN_MISSION_CNT && GameData.Instance.AchievementList[0] ==false 
			&& GameData.Instance.AchievementSuccess[0] == true ) {
			UIPopup_Mission.view(true);
		}
	}

	public void HideEffect() {
		if(objCard != null) {
			objCard.SetActiveRecursively(false);
		}
	}
	public void ShowEffect(int type) {
		if(objCard != null) {
			objCard.SetActiveRecursively(true);
			// The animation index equals the reward type passed from SetReward.
			if(sprCard != null)	sprCard.PlayAnim(type);
		}		
	}
}
