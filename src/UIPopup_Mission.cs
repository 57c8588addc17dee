/*
 * Shows the main mission clear popup for achievement slot 0 and the next main mission, created
 * from a prefab through a single static instance. Start fills the description and the coin reward,
 * then SetNextMission either shows the next mission item or hides it when main missions are
 * exhausted. Closing re-checks several missions and may reopen the popup at once if slot 0 has
 * again succeeded without its reward being taken. GetReward pays the coins, marks the slot
 * rewarded and creates the following mission, saving both.
 */
using UnityEngine;

public class UIPopup_Mission : MonoBehaviour {
	public GameObject parent;

	public UILabel txtMainInfo;
	public UILabel txtReward;
	public UILabel txtNextPageInfo;

	public UIMissionItem objMissionItem;
	
	public static UIPopup_Mission Instance = null;
	public static void view(bool isflag) {
        if(isflag) {
            if(Instance == null) {
                GameObject go = (GameObject)Instantiate(Resources.Load("Prefabs/Popup_MainMission"));
                Instance = go.transform.Find("script").GetComponent<UIPopup_Mission>();                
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
		// A Unity object reference converts to false when unassigned or destroyed, so missing
		// labels are skipped.
		if(txtMainInfo) {
			txtMainInfo.text = Data.data_list[MessageData.TXT_MISSION_CLEAR_DESC].GetMessage();
		}
		if(txtReward) {
			// The reward shown is the coin amount that GetReward will add for the same
			// AchievementID[0].
			txtReward.text = Constant.Achievement_Reward[ GameData.Instance.AchievementID[0]].ToString();
		}
		SetNextMission();	
	}
	void Update()
	{
		if(Input.GetKeyDown(KeyCode.Escape)) {
			// Escape is ignored while the rating prompt, the generic popup or the GCM popup is
			// open, so only the topmost popup reacts.
			if(UIPopup_AskForReview.Instance == null && UIPopup.Instance == null && UIPopup_GCM.Instance == null) {
				OnPressBack();
			}
		}
	}

	public void OnPressBack() {
		// The popup is destroyed first so Instance is null and the view(true) below can build a
		// fresh copy.
		view(false);
		GameData.Instance.CheckMissionClear(Mission.Jem_Master_Main, GameData.Instance.MY_Diamond);
		// Opening either hero in CharOpen slot 1 or 2 counts toward the first new-hero mission.
		if(GameData.Instance.CharOpen[1] || GameData.Instance.CharOpen[2]) {
			GameData.Instance.CheckMissionClear(Mission.New_Hero1, 1);	
		}
		if(GameData.Instance.isOpenChar()) {
			GameData.Instance.CheckMissionClear(Mission.New_Hero2, 1);	
		}

		// Reopens for a newly cleared main mission: slot 0 must be below MAIN_MISSION_CNT,
		// succeeded, and not yet rewarded.
		if(GameData.Instance.AchievementID[0] < Constant.MAIN_MISSION_CNT && GameData.Instance.AchievementList[0] == false 
			&& GameData.Instance.AchievementSuccess[0] == true ) {
			view(true);
		}
	}

	public void GetReward() {
		GameData.Instance.MY_Coin += Constant.Achievement_Reward[ GameData.Instance.AchievementID[0]];
		GameData.Instance.SaveResource();
		// Marking the slot rewarded before CreateMission keeps the reopen check in OnPressBack
		// from firing for the mission just paid.
		GameData.Instance.AchievementList[0] = true;
		GameData.Instance.CreateMission(0);
		GameData.Instance.SaveMission();
	}

	public void SetNextMission() {
		if(objMissionItem) {
			Debug.Log("SetNextMission : " + GameData.Instance.AchievementID[0]);
			// At AchievementID[0] of 6 or more no next mission is shown; below that, a -1 from
			// GetNextMainMissionId also hides the item.
			if(GameData.Instance.AchievementID[0] < 6) {
				int missionId = GameData.Instance.GetNextMainMissionId();
				Debug.Log("new mission : " + missionId);
				if( missionId != -1) {
					objMissionItem.SetMission(missionId, 0, false);
				}
				else {
					objMissionItem.gameObject.SetActiveRecursively(false);
				}
			}
			else {
				objMissionItem.gameObject.SetActiveRecursively(false);
			}
		}
		if(txtNextPageInfo) {
			// Uses the same threshold of 6 to choose between the "next mission" text and the "all
			// clear" text.
			if(GameData.Instance.AchievementID[0] < 6) {
				txtNextPageInfo.text = Data.data_list[MessageData.TXT_MISSION_NEXT_DESC].GetMessage();
			}
			else {
				txtNextPageInfo.text = Data.data_list[MessageData.TXT_MISSION_ALL_CLEAR].GetMessage();	
			}
		}
	}
}
