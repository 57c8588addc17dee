/*
 * Lists device contacts for SMS invites ten per page in fixed UIInviteItem slots. Awake parses the
 * contact JSON and keeps only valid mobile entries. Start and the paging buttons fill the slots
 * through SetPage. Update keeps the total-invite label in sync with GameData. The shared bSending
 * flag lets only one item send at a time.
 */
using System.Collections.Generic;
using RMiniJSON;
using UnityEngine;

public class UIInvite : MonoBehaviour {
	public static UIInvite Instance = null;	
	public GameObject parent;
	/// <summary>
	/// This must match the number of itemAddr slots, because SetPage indexes the array from 0 to
	/// ITEM_PER_PAGE-1.
	/// </summary>
	const int ITEM_PER_PAGE = 10;
	public int nTotalInviteCount = 0;
	public int nTotalAddrCount; 
	public int nCurrPage;
	public UILabel txtTotalCount;
	
	public UIInviteItem[] itemAddr = new UIInviteItem[ITEM_PER_PAGE];
	// 실제 전화번호 목록
	public List<object> ContactData = new List<object>();
	/// <summary>
	/// Items raise this flag while an SMS is pending, and the send callback or an app pause clears
	/// it.
	/// </summary>
	public bool bSending = false;
	
	public static void view(bool isflag)
	{
		if (isflag)	{
			if (Instance == null) {	
				GameObject obj = (GameObject)Instantiate(Resources.Load("Prefabs/Invite"));
				Instance = obj.transform.Find("script").GetComponent<UIInvite>();		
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
	
	void Awake() 
    {
		// Awake runs before Start, so ContactData is filled before the first SetPage.
		string strContact = Utility.GetContactList();
		if (strContact != null && strContact.Length > 0) {
			// If the JSON is not a list, deserializedObj is null and the contact list stays empty.
			List<System.Object> deserializedObj = Json.Deserialize(strContact) as List<System.Object>;
            
			if (deserializedObj != null)
            {
                // A contact is kept only if its Name is non-empty and its Number starts with 010
                // or 011.
                foreach (Dictionary<string, System.Object> contactItem in deserializedObj)
                {
					string strAddrName = null, strAddrNum = null;
					bool bValidData = false;
					
                    if(contactItem.ContainsKey("Name"))
					{
						strAddrName = contactItem["Name"].ToString();
						if (strAddrName.Length > 0 && contactItem.ContainsKey("Number")) { bValidData = true; } else { bValidData = false; }
					}
                    if(bValidData && contactItem.ContainsKey("Number"))
					{
						strAddrNum = contactItem["Number"].ToString();
						if (strAddrName.Length > 0) { 
							if (strAddrNum.StartsWith("010") || strAddrNum.StartsWith("011")) { bValidData = true; }
							else {
								bValidData = false; 
							}
						}
					}
					
					if (bValidData) { 
						ContactData.Add(contactItem); 
					}
                }
				
				// The count stays 0 when there are no contacts or the contact string is empty.
				nTotalAddrCount = ContactData.Count;
            }
		}
    }
	
	void Start()
	{
		nCurrPage = 0;
		nTotalInviteCount = 0;
		
		nTotalInviteCount = GameData.Instance.getTotalInvite();
		if (txtTotalCount != null) {
			txtTotalCount.text = nTotalInviteCount.ToString();
		}
		
		SetPage();
	}
	
	void Update()
	{	
		if(Input.GetKeyDown(KeyCode.Escape))
		{
			if (UIPopup.Instance == null && UIPopup_GCM.Instance == null) { view(false); }
		}
		
		// GameData is checked every frame so the label updates right after an item records a sent
		// invite.
		if (nTotalInviteCount != GameData.Instance.getTotalInvite()) {
			
			nTotalInviteCount = GameData.Instance.getTotalInvite();
			
			if (txtTotalCount != null) {
				txtTotalCount.text = nTotalInviteCount.ToString();
			}
		}
	}
	
	private void OnPressClose()
	{
		view(false);
	}
	
	private void OnPressUpPage()	// ▲
	{	
		if (nCurrPage > 0)  {
			nCurrPage--; 
			SetPage();
		}
		else {
			// lastPage is ceil(count/10)-1. For 23 contacts it is 2+1-1 = 2, so pages run 0 to 2.
			// Pressing up on page 0 wraps to the last page, and 0 contacts gives -1, which is
			// clamped to 0.
			int lastPage = (nTotalAddrCount / ITEM_PER_PAGE) + ((nTotalAddrCount % ITEM_PER_PAGE) == 0 ? 0 : 1) - 1; 
			nCurrPage = Mathf.Max(lastPage, 0);
			SetPage();
		}
	}
	
	private void OnPressDownPage()	// ▼
	{	
		int lastPage = (nTotalAddrCount / ITEM_PER_PAGE) + ((nTotalAddrCount % ITEM_PER_PAGE) == 0 ? 0 : 1) - 1; 
		
		// Pressing down on the last page wraps to page 0. With no contacts lastPage is -1, so the
		// page stays 0.
		if (nCurrPage < lastPage)  { 
			nCurrPage++; 
			SetPage();
		}
		else {
			nCurrPage = 0;
			SetPage();
		}
	}

	void SetPage()
	{
		for (int i = 0; i < ITEM_PER_PAGE; i++) {
			if (itemAddr[i] != null) {
				int nIndex = 0;
				// The index is page*10+slot. For example, page 2, slot 3 shows contact 23. Slots
				// past the end are cleared and disabled.
				nIndex = nCurrPage * ITEM_PER_PAGE + i;
				if (nTotalAddrCount > nIndex) {
						
						Dictionary<string, System.Object> contact = (Dictionary<string, System.Object>)ContactData[nIndex];
						string strName = contact["Name"].ToString();
						string strNum = contact["Number"].ToString();
						
						itemAddr[i].SetPhoneInfo(strName, strNum, true);
				}
				else {
					itemAddr[i].SetPhoneInfo(string.Empty, string.Empty, false);
				}
			}
		}
	}
	
	void OnApplicationPause(bool pause)
	{		
		if (pause) 
		{
			// While the app is paused, the pending-send flag is cleared and the progress dialog is
			// hidden, so the list does not stay blocked.
			bSending = false;
			EtceteraAndroid.hideProgressDialog();
		}
	}
}
