using UnityEngine; 

public class UIMissionItem : MonoBehaviour
{
	public GameObject MissionClear;
	public GameObject MissionActive;
	public UILabel txtTitle;
	public UILabel txtInfo;
	public UILabel txtReward;
	
	void Start ()
	{

	}

	void Update ()
	{

	}
	
	/// <summary>
	/// idx indexes data_mission for the title, and TXT_ACHIEVEMEN_INFO + idx for the description. IDs above 3 have a
	/// description that takes cond as format argument {0}.
	/// </summary>
	public void SetMission(int idx, int cond, bool isClear)
	{
		if(idx >= 0){
			if(txtTitle)
				txtTitle.text = Data.data_mission[idx].GetMessage();
			if(txtInfo){
				if(idx > 3){
					txtInfo.text = System.String.Format(Data.data_mission[MessageData.TXT_ACHIEVEMEN_INFO + idx].GetMessage(), cond);	
				}else{
					txtInfo.text = Data.data_mission[MessageData.TXT_ACHIEVEMEN_INFO + idx].GetMessage();	
				}
			}
			if(txtReward)
				txtReward.text = Constant.Achievement_Reward[idx].ToString();
		}
		// The clear state is applied even for a negative idx, where all texts are left unchanged.
		SetClear(isClear);
	}
	
	public void SetClear(bool isClear)
	{	
		if(isClear){
			if(MissionClear)
				MissionClear.SetActiveRecursively(true);
			if(MissionActive)
				MissionActive.SetActiveRecursively(false);
		}else{
			if(MissionClear)
				MissionClear.SetActiveRecursively(false);
			if(MissionActive)
				MissionActive.SetActiveRecursively(true);
		}
	}
}
