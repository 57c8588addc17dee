/*
 * Shows the detail screen for the selected hero from the Prefabs/HeroStatus prefab: level, stat
 * gauges, skill text, name and upgrade cost. OnPressUpgrade spends diamonds, raises CharChange and
 * shows UpgradeEffect; the stats themselves are recalculated by CommitUpgrad as prototype value
 * times level, which then saves. Most reads use MHMain.Instance.currCursorIdx, while SetHero reads
 * MY_CharIdex. UIHeroSelect sets both to the same index before opening this screen. Back destroys
 * this screen and reopens hero selection.
 */
using UnityEngine;

public class UIHeroStatus : MonoBehaviour 
{
	
	public GameObject parent;
	public UILabel txtDia;
	public UILabel txtStarBall;
	
	public UILabel txtName;
	public UILabel txtNameShadow;
	public UILabel txtName_kr;
	public UILabel txtNameShadow_kr;
	public GameObject objName;
	public GameObject objName_kr;
	
	public UILabel txtLv;
	public UILabel txtSkill;
	public UISlider gaugePower;
	public UISlider gaugeSpeed;
	public UISlider gaugeJump;
	
	public UILabel txtUpgradeCost;
	public GameObject btnUpgrade;
	
	public PackedSprite head;
	public PackedSprite body;
	public GameObject fire;
	
	/// <summary>
	/// Price of the next upgrade, recomputed by every RefreshScreen.
	/// </summary>
	int nCost = 0;
	
	int nDiaCount;
	int nStarBallCount;
	
	public static UIHeroStatus Instance=null;
	
	public static void view(bool isflag)
	{
		if(isflag){
			if(Instance==null){
				GameObject c=(GameObject)Instantiate(Resources.Load("Prefabs/HeroStatus"));
				Instance=c.transform.Find("Script").GetComponent<UIHeroStatus>();
				Instance.parent=c;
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
		
		RefreshScreen();
		SetHero();
		
		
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
		
		// Back is ignored while a popup, the upgrade effect or a GCM popup is open.
		if(Input.GetKeyDown(KeyCode.Escape) && UIPopup.Instance == null && UpgradeEffect.Instance == null && UIPopup_GCM.Instance == null) {	
			OnPressBack();	
		} 
	}
	
	/// <summary>
	/// The reopened selection screen rebuilds its state from GameData in its own Start.
	/// </summary>
	void OnPressBack()
	{
		view(false);
		UIHeroSelect.view(true);
	}
	void OnPressShop()
	{
		MHMain.Instance.ShowItemShop(false);
	}
	/// <summary>
	/// Only diamonds and CharChange change here; the stats and the save are left to CommitUpgrad.
	/// </summary>
	void OnPressUpgrade()
	{
		if( GameData.Instance.CharChange[MHMain.Instance.currCursorIdx]+1 < Constant.MAX_CHAR_LEVEL ){
			if( GameData.Instance.MY_Diamond >= nCost ){
				GameData.Instance.MY_Diamond-=nCost;
				GameData.Instance.CharChange[MHMain.Instance.currCursorIdx]++;	
				// Called after CharChange is raised, so reaching level 10 shows the evolution.
				showUpgradeEffect();
				RefreshScreen();			
			}else{
				UIPopup.view(true,MessageData.MSG_JEM);
			}		
		}
	}
	
	void showUpgradeEffect(){
		if( GameData.Instance.CharChange[MHMain.Instance.currCursorIdx]+1 == Constant.MAX_CHAR_LEVEL ){
			UpgradeEffect.view( true, true );
		}else{
			UpgradeEffect.view( true, false );
		}
	}
	
	void RefreshScreen(){		
		nDiaCount=GameData.Instance.MY_Diamond;
		txtDia.text=nDiaCount.ToString();
		
		nStarBallCount=GameData.Instance.MY_Coin;
		txtStarBall.text=nStarBallCount.ToString();
		
		
		// Example: a CharChange of 2 shows level 3 and costs 3 × BASE_UPGRADE_COST diamonds.
		int nLvText = GameData.Instance.CharChange[MHMain.Instance.currCursorIdx]+1;
		txtLv.text = nLvText.ToString();
		
		nCost = nLvText*Constant.BASE_UPGRADE_COST;
		txtUpgradeCost.text = nCost.ToString();
		
		// Stats are scaled by 100, so a stat of 50 fills half a gauge.
		gaugePower.sliderValue=GameData.Instance.CharState[MHMain.Instance.currCursorIdx,Constant.CHAR_POWER]/100f;
		gaugeSpeed.sliderValue=GameData.Instance.CharState[MHMain.Instance.currCursorIdx,Constant.CHAR_SPEED]/100f;
		gaugeJump.sliderValue=GameData.Instance.CharState[MHMain.Instance.currCursorIdx,Constant.CHAR_JUMP]/100f;
		
		// Below max level the generic base skill text is shown. At max level the hero's own entry
		// (index+1 after the base) is shown and the upgrade button is hidden.
		if(nLvText < Constant.MAX_CHAR_LEVEL)
		{
			txtSkill.text = Data.data_list[MessageData.TXT_HEROSKILL_INFO].GetMessage();
		} else{
			txtSkill.text = Data.data_list[MessageData.TXT_HEROSKILL_INFO + MHMain.Instance.currCursorIdx + 1].GetMessage();
			
			btnUpgrade.SetActiveRecursively(false);
		}
		
		// Fills the name and shadow pair for the current language and hides the other language's
		// name object.
		if( MHMain.Instance.defalutLanguage == (int)Language.LANG_KO ){
			txtName_kr.text = Data.data_list[ MessageData.TXT_HERO_NAME + MHMain.Instance.currCursorIdx ].GetMessage();
			txtNameShadow_kr.text = Data.data_list[ MessageData.TXT_HERO_NAME + MHMain.Instance.currCursorIdx ].GetMessage();
			objName.SetActiveRecursively(false);
		}else{
			txtName.text = Data.data_list[ MessageData.TXT_HERO_NAME + MHMain.Instance.currCursorIdx ].GetMessage();
			txtNameShadow.text = Data.data_list[ MessageData.TXT_HERO_NAME + MHMain.Instance.currCursorIdx ].GetMessage();
			objName_kr.SetActiveRecursively(false);
		}		
	}
	
	/// <summary>
	/// At max level the head plays animation 10+index and the body plays index%10, which is the
	/// plain index for heroes 0-9. Example: hero 2 gets head 12, body 2, with fire shown.
	/// </summary>
	public void SetHero()
	{
		int viewID=0;
		if(GameData .Instance.CharChange[GameData.Instance.MY_CharIdex]+1>=Constant.MAX_CHAR_LEVEL)
		{
			viewID=10+GameData.Instance.MY_CharIdex;
			if(fire){
				fire.SetActiveRecursively(true);
			}
		}
		else
		{	
			viewID=GameData.Instance.MY_CharIdex;
			if(fire){
				fire.SetActiveRecursively(false);
			}
		}
		if(head){
			head.PlayAnim(viewID);
		}
		if(body){
			body.PlayAnim(viewID%10);
		}
	}
	
	
	
	/// <summary>
	/// Each stat becomes prototype × level; for example, prototype 10 with a CharChange of 3 gives
	/// 40.
	/// </summary>
	public void CommitUpgrad()
	{
		for(int n=0;n<(int)Hero_State.MAX;n++)
		{
			GameData.Instance.CharState[MHMain.Instance.currCursorIdx,n]= Constant.Char_ProtoState[MHMain.Instance.currCursorIdx,n]*(GameData.Instance.CharChange[MHMain.Instance.currCursorIdx]+1);	
		}
		
		RefreshScreen();
		
		// The main-menu hero sprite is refreshed only when max level is reached exactly, not on
		// later calls.
		if(GameData.Instance.CharChange[MHMain.Instance.currCursorIdx]+1 >= Constant.MAX_CHAR_LEVEL)
		{
			btnUpgrade.SetActiveRecursively(false);
		}
		if(GameData.Instance.CharChange[MHMain.Instance.currCursorIdx]+1 == Constant.MAX_CHAR_LEVEL)
		{
			SetHero();
			UIMainmenu.Instance.SetHero();
		}
		
		// The mission check receives the new level, and then both resources and hero info are
		// saved.
		GameData.Instance.CheckMissionClear(Mission.Upgrade_Master,GameData.Instance.CharChange[MHMain.Instance.currCursorIdx]+1);
		
		GameData.Instance.SaveResource();
		GameData.Instance.SaveHeroInfo();
	}

}
