/*
 * Shows the mission list. view(true) loads the MissionList prefab and keeps the UIMission found on
 * its script child. Start fills in the description text, then passes each slot's ID and condition
 * from GameData to its UIMissionItem. Closing with Escape or the back button destroys the prefab
 * root and turns the main menu's Escape handling back on.
 */
using UnityEngine; 

public class UIMission : MonoBehaviour
{
	private const int MAX_MISSION = Constant.MAX_ACHIEVEMENT_LIST;
	
	public static UIMission Instance = null;

	public GameObject parent;
	
	public UILabel txtDesc;

	public UIMissionItem[] itemMission = new UIMissionItem[MAX_MISSION];
	public GameObject[] MissionClear = new GameObject[MAX_MISSION];
	public GameObject[] MissionActive = new GameObject[MAX_MISSION];
	public UILabel[] txtTitle = new UILabel[MAX_MISSION];
	public UILabel[] txtInfo = new UILabel[MAX_MISSION];
	
	
	// open Panel
	public static void view(bool isflag)
	{
		if (isflag) {

			if (Instance == null) {
				GameObject temp = (GameObject)Instantiate(Resources.Load("Prefabs/MissionList"));
				Instance = temp.transform.Find("script").GetComponent<UIMission>();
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
		if(txtDesc != null)
			txtDesc.text = Data.data_list[MessageData.TXT_MISSION_INFO].GetMessage();
		
		InitScreen();
	}

	void Update ()
	{
		// Escape is ignored while the UIPopup_GCM popup is open.
		if (Input.GetKeyDown(KeyCode.Escape)  && UIPopup_GCM.Instance == null)
		{
			OnPressBack();
		}	
	}
	
	void OnPressBack()
	{
		view(false);
		UIMainmenu.Instance.useBackbtn = true;
	}
	
	void InitScreen()
	{
		int i = 0;
		for(i = 0; i < MAX_MISSION; i++)
		{
			// Slots left empty in the inspector are skipped.
			if(itemMission[i] != null)	// 있는지 확인해서
			{
				bool isClear = false;
				// A negative ID marks a cleared mission. For example, -1 sets isClear to true, and
				// UIMissionItem then leaves the texts unchanged but still shows the cleared state.
				if(GameData.Instance.AchievementID[i] >= 0){
					isClear = false;
				}else{
					isClear = true;
				}
				itemMission[i].SetMission(GameData.Instance.AchievementID[i], GameData.Instance.AchievementCond[i], isClear);
			}
		}
	}
}
