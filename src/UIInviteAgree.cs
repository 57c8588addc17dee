/*
 * Asks the player to agree to sending invites. Agreeing saves inviteAgree as 1 and moves from the
 * free-coin panel to the invite list. Denying only closes this prompt.
 */
using UnityEngine;

public class UIInviteAgree : MonoBehaviour {
	public static UIInviteAgree Instance = null;	
	public GameObject parent;
	
	public static void view(bool isflag)
	{
		if (isflag)	{
			if (Instance == null) {	
				GameObject obj = (GameObject)Instantiate(Resources.Load("Prefabs/Agreement"));
				Instance = obj.transform.Find("script").GetComponent<UIInviteAgree>();		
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

	}
	
	private void OnPressAgree()	// 동의
	{	
		GameData.Instance.inviteAgree = 1;
		GameData.Instance.SaveInviteInfo();
		
		view(false);
		// The free-coin panel closes too, so the invite list replaces it.
		UIFreeCharge.view(false);
		UIInvite.view(true);
	}
	
	private void OnPressDeny()	// 비동의
	{	
		view(false);
	}
}
