/*
 * One row of the invite list. SetPhoneInfo fills it with a contact, shows a check mark for numbers
 * already invited and hides disabled rows. Pressing the row asks for confirmation and then sends
 * the SMS. The send callback records the number, updates missions and may open the mission or
 * achievement popups.
 */
using UnityEngine;

public class UIInviteItem : MonoBehaviour {
	/// <summary>
	/// {0} is the contact's name and {1} is the market redirect link.
	/// </summary>
	private const string TXT_SMS_MESSAGE = "{0}님께 평점 4.7/5.0의 터치히어로를 추천합니다.\n{1}";
	
	private string strAddrName;
	private string strPhoneNum;
	private bool bEnable = false;
	private bool bCheck = false;

	public UILabel txtName;
	public UISlicedSprite sprBtnBack;
	public PackedSprite sprCheck;
	
	public GameObject parent;
	
	/// <summary>
	/// parent defaults to the row's transform parent, so SetEnable can switch the whole row on or
	/// off.
	/// </summary>
	void Awake() {
		if (parent == null)
		{
			parent = transform.parent.gameObject;
		}
	}
	
	void Start()
	{
		if (parent == null) {
			parent = transform.parent.gameObject;
		}
	}
	
	void Update()
	{
		
	}
	
	/// <summary>
	/// A null name or number is stored as an empty string.
	/// </summary>
	public void SetPhoneInfo(string name, string number, bool enable)
	{
		// set name
		if (name != null) {
			strAddrName = name;
		}
		else {
			strAddrName = string.Empty;
		}
		
		// set phone number
		if (number != null) {
			strPhoneNum = number;
		}
		else {
			strPhoneNum = string.Empty;
		}
		
		if (txtName) {
			txtName.text = strAddrName;
		}
		
		// sms sending check
		if (enable)
		{
			// Enabled rows are checked only if GameData already holds this number. Disabled rows
			// are checked so that a press cannot send from them.
			if (GameData.Instance.CheckInvite(strPhoneNum)) {
				SetCheck(true);
			}
			else {
				SetCheck(false);
			}
		}
		else {
			SetCheck(true);
		}
		
		SetEnable(enable);
	}
	
	void OnPressSendSms()
	{
		// Sending needs an enabled row, a non-empty number, no check mark, and no other send in
		// progress.
		if (bEnable && strPhoneNum != null && strPhoneNum.Length > 0 && !bCheck && !UIInvite.Instance.bSending) {
			UIPopup.view(true, MessageData.MSG_SMSSEND);
			string msg1 = string.Format("{0}님에게 초대메세지를 보내겠습니까?\n\n(무료문자 소진시 비용이 발생할 수 있습니다)", strAddrName);
			UIPopup.Instance.setMessage(msg1);
			UIPopup.Instance.SetYesDelegate(YesDelegate);
		}
	}
	
	public void YesDelegate()	// 초대메시지 전송
	{
		UIPopup.view(false);

		string strSendMessage = string.Format(TXT_SMS_MESSAGE, strAddrName, Constant.MARKET_REDIRECT_URL);
	    Utility.SendMessage("android.telephony.touchhero", strPhoneNum, strSendMessage, new UtilityMobiEvent(GetDataFromSMS));
		// The row is checked and bSending is raised at once, which blocks repeat presses until
		// GetDataFromSMS runs.
		SetCheck(true);
		UIInvite.Instance.bSending = true;
		
		EtceteraAndroid.showProgressDialog(string.Empty, "Sending...");

		MHMain.Instance.sendSMSLog(Constant.MARKET_URL);
	}
	
    public void GetDataFromSMS(string msg)
	{
		// The null check covers the case where the invite list was closed before the callback
		// arrives.
		if (UIInvite.Instance != null) UIInvite.Instance.bSending = false;
		
		EtceteraAndroid.hideProgressDialog();

		// "-1" and "0" count as success. Any other value counts as a failure and clears the check
		// so the player can retry.
		if(msg == "-1" || msg == "0")
		{
			UIPopup.view(true);
			UIPopup.Instance.setMessage("메시지를 전송했습니다.");	
			SetCheck(true);
			
			// 전화번호 기록 
			GameData.Instance.AddInviteList(strPhoneNum);
			
			// 도전과제 체크
			GameData.Instance.CheckMissionClear(Mission.Invite_Master_Main, 1);	// 조건: 초대
			GameData.Instance.CheckMissionClear(Mission.Jem_Master_Main, GameData.Instance.MY_Diamond);	// 조건: 보석
			GameData.Instance.CheckMissionClear(Mission.Jem_Master_Sub, GameData.Instance.MY_Diamond);	// 조건: 보석
			
			// The mission popup opens when achievement slot 0 holds a main mission whose success
			// flag is set and whose list flag is clear.
			if (GameData.Instance.AchievementID[0] < Constant.MAIN_MISSION_CNT && !GameData.Instance.AchievementList[0] && GameData.Instance.AchievementSuccess[0])
				UIPopup_Mission.view(true);
			// Slots 1 to 3 open the achievement popup for any mission at or above MAIN_MISSION_CNT
			// with the same flag states.
			if ((GameData.Instance.AchievementID[1] >= Constant.MAIN_MISSION_CNT && !GameData.Instance.AchievementList[1] && GameData.Instance.AchievementSuccess[1]) ||
				(GameData.Instance.AchievementID[2] >= Constant.MAIN_MISSION_CNT && !GameData.Instance.AchievementList[2] && GameData.Instance.AchievementSuccess[2]) ||
				(GameData.Instance.AchievementID[3] >= Constant.MAIN_MISSION_CNT && !GameData.Instance.AchievementList[3] && GameData.Instance.AchievementSuccess[3]))
				UIAnievement.view(true);
		}
		else	// 전송 실패
		{
			SetCheck(false);
			UIPopup.view(true);
			UIPopup.Instance.setMessage("메시지를 전송하지 못했습니다.");	
		}
	}
	
	public void SetEnable(bool flag)
	{
		bEnable = flag;
		
		if (flag) {
			if (parent) {
				parent.SetActiveRecursively(true);
			}
		}
		else {
			if (parent) {
				parent.SetActiveRecursively(false);
			}
		}
	}
	
	public void SetCheck(bool flag)
	{
		bCheck = flag;
		
		// A true flag shows the check sprite (Hide(false)) and a false flag hides it.
		if (flag) {
			sprCheck.Hide(false);
		}
		else {
			sprCheck.Hide(true);
		}
	}
}
