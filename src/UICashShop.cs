/*
 * Runs the in-game cash shop as a single screen instance loaded from the Prefabs/Shop prefab and
 * opened or closed through the static view methods. Start and Update mirror the player's diamond
 * and coin totals from GameData into the labels, rewriting a label only when its value changes.
 * BuyItem turns an item code into a currency exchange: codes 9000-9004 add coins, and codes
 * 1000-1004 trade coins for diamonds. Either a caller passes the code directly, or SetBuyItemCode
 * stores it first and the parameterless BuyItem uses it; every purchase attempt resets the stored
 * code to 0.
 */
using UnityEngine;

public class UICashShop : MonoBehaviour 
{
	public GameObject parent;
	
	/// <summary>
	/// Page selector read by showPage: 0 hides the gem shop panel, and any other value shows it.
	/// </summary>
	public int currentPage;
	public UILabel txtDia;
	public UILabel txtStarBall;
	
	/// <summary>
	/// Last values written to the labels, compared each frame against GameData so the text is only
	/// rebuilt on change.
	/// </summary>
	int nDiaCount;
	int nStarBallCount;
	
	public GameObject objJemShop;
	public GameObject objStarBallShop;
	
	/// <summary>
	/// Pending purchase code used by the parameterless BuyItem; BuyItem sets it back to 0 after
	/// every attempt.
	/// </summary>
	int itemCode;
	
	/// <summary>
	/// When set, closing the shop re-enables the main menu's back button.
	/// </summary>
	public bool isMainMenu;
	
	
	public GameObject objFree;
	public GameObject imgFreeKr;
	public GameObject imgFreeEn;
	

	
	public static UICashShop Instance=null;
	/// <summary>
	/// The first open instantiates the prefab and finds the component on its "script" child;
	/// currentPage is set before Start runs, so Start's showPage applies it. If the shop is already
	/// open, only the page is switched. Unity's overloaded null check makes Instance compare equal
	/// to null once the prefab is destroyed.
	/// </summary>
	public static void view(bool isflag,int nPage=0)
	{
		if(isflag){
			if(Instance==null){
				GameObject c=(GameObject)Instantiate(Resources.Load("Prefabs/Shop"));
				Instance=c.transform.Find("script").GetComponent<UICashShop>();
				Instance.parent=c;
				Instance.currentPage=nPage;			
			}
			else{
				Instance.currentPage=nPage;
				Instance.showPage();			
			}
		}
		else{
			if(Instance!=null){
				Destroy(Instance.parent);
			}
		}
		
	}
	
	/// <summary>
	/// In the already-open case, showPage runs before isMainMenu is stored; showPage does not read
	/// isMainMenu.
	/// </summary>
	public static void view(bool isflag, int nPage, bool isMainMenu){
		if(isflag){
			
			if(Instance==null){
				GameObject c=(GameObject)Instantiate(Resources.Load("Prefabs/Shop"));
				Instance=c.transform.Find("script").GetComponent<UICashShop>();
				Instance.parent=c;
				Instance.currentPage=nPage;	
				Instance.isMainMenu = isMainMenu;		
			}
			else{
				Instance.currentPage=nPage;
				Instance.showPage();			
				Instance.isMainMenu = isMainMenu;
			}
		}
		else{
			if(Instance!=null){
				Destroy(Instance.parent);
			}
		}
	}
	
	
	// Use this for initialization
	void Start () 
	{	
		nDiaCount=GameData.Instance.MY_Diamond;
		txtDia.text=nDiaCount.ToString();
		
		nStarBallCount=GameData.Instance.MY_Coin;
		txtStarBall.text=nStarBallCount.ToString();
		
		showPage();
		// Korean shows the Korean free-charge image. Other languages show objFree with the English
		// image only when useRecommendMenu is 1; otherwise the whole objFree object is hidden.
		if( MHMain.Instance.defalutLanguage == (int)Language.LANG_KO ){
			if(imgFreeEn){
				imgFreeEn.active = false;
			}
			if(imgFreeKr){
				imgFreeKr.active = true;
			}
		}else if( Constant.useRecommendMenu == 1){
			objFree.SetActiveRecursively(true);
			if(imgFreeEn){
				imgFreeEn.active = true;
			}
			if(imgFreeKr){
				imgFreeKr.active = false;
			}
		}else{
			objFree.SetActiveRecursively(false);
		}
		
		
	}
	
	// Update is called once per frame
	void Update () 
	{
		if(nDiaCount!=GameData.Instance.MY_Diamond)
		{
			nDiaCount=GameData.Instance.MY_Diamond;
			txtDia.text=nDiaCount.ToString();
		}
		
		if(nStarBallCount!=GameData.Instance.MY_Coin)
		{
			nStarBallCount=GameData.Instance.MY_Coin;
			txtStarBall.text=nStarBallCount.ToString();
		}		
		
		// Escape closes the shop only when none of these popups exist, so the back key reaches an
		// open popup first.
		if(Input.GetKeyDown(KeyCode.Escape) && Popup_Cash.instance == null && UIFreeCharge.Instance == null && UIInvite.Instance == null && PopupCashTstore.instance == null && PopupCashPRIVILIX.instance == null && UIPopup.Instance == null && UIPopup_Mission.Instance == null && UIPopup_GCM.Instance == null ) {	
			OnPressExit();	
		} 
	}
	
	void OnPressExit(){
		view(false);
		if(isMainMenu){
			UIMainmenu.Instance.useBackbtn = true;
		}
	}
	public void BuyItem()
	{
		BuyItem(itemCode);
	}
	public void BuyItem(int ItemCode)
	{
		// Closes the confirmation popup before the result popup is opened.
		UIPopup.view(false);
		DebugMsg.Log("BuyItem: "+ItemCode);
		switch(ItemCode)
		{
			case 9000:
			case 9001:
			case 9002:
			case 9003:
			case 9004:
				
				// Example: code 9002 gives index 2 and adds CashItemRewordStarBall[2] coins,
				// capped at COIN_MAX. This branch checks no price.
				int ck_idx=ItemCode-9000;
				GameData.Instance.MY_Coin=Mathf.Min(GameData.Instance.MY_Coin+Constant.CashItemRewordStarBall[ck_idx],Constant.COIN_MAX);
				GameData.Instance.SaveResource();
				UIPopup.view(true,MessageData.MSG_COMPLETED_BUY);
				
				break;
			case 1000:
			case 1001:
			case 1002:
			case 1003:
			case 1004:
				// Example: code 1003 needs CashItemPrice[3] coins; it subtracts them and adds
				// CashItemReword[3] diamonds. Any diamonds above DIAMOND_MAX are dropped.
				int jem_idx=ItemCode-1000;
				if(Constant.CashItemPrice[jem_idx]<= GameData.Instance.MY_Coin)
				{
					GameData.Instance.MY_Coin=GameData.Instance.MY_Coin-Constant.CashItemPrice[jem_idx];
					GameData.Instance.MY_Diamond=Mathf.Min(GameData.Instance.MY_Diamond+Constant.CashItemReword[jem_idx],Constant.DIAMOND_MAX);
					GameData.Instance.SaveResource();
					UIPopup.view(true,MessageData.MSG_COMPLETED_BUY);
				
					// The mission is checked against the new diamond total. If the first
					// achievement entry then meets these conditions, closing the purchase popup
					// opens the mission popup through CloseEffectDelegate.
					GameData.Instance.CheckMissionClear(Mission.Jem_Master_Main,GameData.Instance.MY_Diamond);
					if(GameData.Instance.AchievementID[0]  <Constant.MAIN_MISSION_CNT && !GameData.Instance.AchievementList[0] && GameData.Instance.AchievementSuccess[0] && UIPopup.Instance){
						UIPopup.Instance.SetCloseDelegate( new PopupDelegate(CloseEffectDelegate) );
					}
					
				}
				else
				{
					UIPopup.view(true,MessageData.MSG_STARBALL);
				}
				
				break;
		}
		// Codes outside both ranges change nothing, but they still clear the stored code.
		Instance.SetBuyItemCode(0);
	}
	void OnPressShop(){
		currentPage=0;
		showPage();
	}
	
	void OnPressJemShop()
	{
		currentPage=1;
		showPage();
	}
	/// <summary>
	/// Only objJemShop is toggled here; objStarBallShop stays as the prefab left it.
	/// </summary>
	public void showPage()
	{
		if(currentPage==0)
		{
			if(objJemShop){
				objJemShop.SetActiveRecursively(false);
			}
		}
		else
		{
			if(objJemShop){
				objJemShop.SetActiveRecursively(true);
			}
		}
	}
	public void SetBuyItemCode(int code) {
		itemCode = code;	
	}
	
	/// <summary>
	/// English opens the recommendation screen; every other language opens the free-charge screen.
	/// </summary>
	void OnPressFree(){
		if( MHMain.Instance.defalutLanguage == (int)Language.LANG_EN ){
			UISelectRecommend.view(true);
		}else{
			UIFreeCharge.view(true);
		}
	}
	
	public void CloseEffectDelegate(){
		UIPopup.view(false);
		UIPopup_Mission.view(true);
	}
}
