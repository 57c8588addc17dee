/*
 * Shows an achievement banner for each achievement that is newly completed and not yet shown,
 * among those whose ID is at least MAIN_MISSION_CNT. Start shows the first one found, without
 * animation. EndAchievement finds the next such entry and replays the animation, or closes the
 * banner and sorts the missions. Each entry shown is marked as shown, pays its coin reward capped
 * at COIN_MAX, saves resources and has a new mission created in its slot. Marking the entry as
 * shown is what lets each scan move on to the next one.
 */
using UnityEngine;

public class UIAnievement : MonoBehaviour {

	public GameObject parent;
	
	public UILabel AchievementInfo;
	public UILabel AchievementTitle;
	
	public static UIAnievement Instance = null;
	
	/// <summary>
	/// view(true) creates the banner only when Instance is null.
	/// </summary>
	public static void view(bool isflag)
	{
		if( isflag ) {
			if( Instance == null ) {
				GameObject obj = (GameObject)Instantiate( Resources.Load("Prefabs/Achievement") );
				Instance = obj.transform.Find("AchievementBox").GetComponent<UIAnievement>();
				Instance.parent = obj;
			}
		}
		else {
			if( Instance != null ) {
				Destroy(Instance.parent);
			}
		}
	}
	
	// Use this for initialization
	void Start () {

		int firstIndex = -1;

		for (int i = 0; i < Constant.MAX_ACHIEVEMENT_LIST; i++)
		{
			DebugMsg.Log("state " + GameData.Instance.AchievementList[i] + "/" + GameData.Instance.AchievementSuccess[i]);
		}

		for(int i = 0; i < Constant.MAX_ACHIEVEMENT_LIST; i++){
			// An entry qualifies only when its ID is at least MAIN_MISSION_CNT, it has not been
			// shown yet (AchievementList false) and it has succeeded.
			if(GameData.Instance.AchievementID[i] >= Constant.MAIN_MISSION_CNT && (GameData.Instance.AchievementList[i]==false) && GameData.Instance.AchievementSuccess[i]){
                firstIndex = i;
                break;
			}
		}

		NextAchievement(firstIndex, false);
	}
	
	// Update is called once per frame
	void Update () {
	
	}

	void EndAchievement()
	{
		DebugMsg.Log("EndAchievement");

		int nextIndex = -1;
		for(int i = 0; i < Constant.MAX_ACHIEVEMENT_LIST; i++){
			if(GameData.Instance.AchievementID[i] >= Constant.MAIN_MISSION_CNT && (GameData.Instance.AchievementList[i]==false) && GameData.Instance.AchievementSuccess[i]){
                nextIndex = i;
                break;
			}
		}

		if (nextIndex >= 0)
		{
			// Stops the running clip first, so the Play call in NextAchievement starts the
			// animation from the beginning.
			this.gameObject.animation.Stop();
			NextAchievement(nextIndex, true);
		}
		else
		{
			view(false);
			// Missions are sorted only after the last pending achievement has been shown.
			GameData.Instance.SortMission ();
		}
	}

	public void NextAchievement(int index, bool bAnimation)
	{
		DebugMsg.Log ("NextAchievement:"+index);
		// Achievements with an ID above 6 have info text with a placeholder, filled from
		// AchievementCond. Lower IDs use the text as it is.
		if( GameData.Instance.AchievementID[index] > 6 ) {
			AchievementInfo.text 		= 	string.Format( Data.data_mission[MessageData.TXT_ACHIEVEMEN_INFO + GameData.Instance.AchievementID[index] ].GetMessage() , GameData.Instance.AchievementCond[index] );
		}
		else {
			AchievementInfo.text 		= 	Data.data_mission[MessageData.TXT_ACHIEVEMEN_INFO + GameData.Instance.AchievementID[index] ].GetMessage();
		}
		AchievementTitle.text 		= 	Data.data_mission[ GameData.Instance.AchievementID[index] ].GetMessage();

		if(bAnimation)
			gameObject.animation.Play("Achievement");
		
		// Flagging the entry as shown keeps the next EndAchievement scan from picking it again.
		GameData.Instance.AchievementList[index] = true;
		// The reward is looked up by achievement ID and capped. For example, 990 coins plus a
		// reward of 20 with a cap of 1000 gives 1000.
		GameData.Instance.MY_Coin = Mathf.Min(GameData.Instance.MY_Coin + Constant.Achievement_Reward[GameData.Instance.AchievementID[index]], Constant.COIN_MAX);
		GameData.Instance.SaveResource();
		GameData.Instance.CreateMission(index);
	}
}
