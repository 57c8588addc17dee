/*
 * Shows the upgrade effect on a timer. view(true, isEffect) loads the Upgrade prefab once, and
 * isEffect decides in Start whether txtEvolution stays visible. Update adds up time: after 2
 * seconds it commits the hero upgrade once through UIHeroStatus, and after 4.5 seconds it closes
 * itself and may open the mission popup.
 */
using UnityEngine; 

public class UpgradeEffect : MonoBehaviour
{
	public static UpgradeEffect Instance = null;

	public GameObject parent;
	public GameObject txtEvolution;
	public bool	bEffect;
	
	float currTime;
	bool isUpgrade;
	
	// open Panel
	public static void view(bool isflag, bool isEffect)
	{
		if (isflag) {

			if (Instance == null) {
				GameObject temp = (GameObject)Instantiate(Resources.Load("Prefabs/Upgrade"));
				Instance = temp.transform.Find("script").GetComponent<UpgradeEffect>();
				Instance.parent = temp;
				
				Instance.bEffect = isEffect;
			}
		}	
		else {
			if (Instance != null)
			{
				Destroy (Instance.parent);
				// Instance is cleared so that view(true) can create a new effect later.
				Instance = null;
			}
		}
	}
	

	void Awake ()
	{

	}
	
	void Start ()
	{
			if(!bEffect)
				txtEvolution.SetActiveRecursively(false);
	}
	
	void Update ()
	{		
		currTime += Time.deltaTime;
		
		// The 4.5-second check comes first; the isUpgrade flag keeps the commit in the other
		// branch from running more than once.
		if(currTime > 4.5f) {
			currTime = 0.0f;
			view(false, false);
			
			// This is the same condition UIMainmenu.CheckMissionPopup uses to decide whether to
			// show the mission popup.
			if((GameData.Instance.AchievementID[0] < Constant.MAIN_MISSION_CNT) && !GameData.Instance.AchievementList[0] && GameData.Instance.AchievementSuccess[0])
				UIPopup_Mission.view(true);
		}else if(currTime > 2.0f && isUpgrade == false){
			isUpgrade = true;
			UIHeroStatus.Instance.CommitUpgrad();
		}			
	}

}
