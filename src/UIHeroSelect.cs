/*
 * Shows the hero selection screen from the Prefabs/HeroSelect prefab, with one cursor, level label
 * and sprite pair per hero slot. MHMain.Instance.currCursorIdx is the shared selection: this
 * screen moves it, and UnlockHero, UnlockResult and UIHeroStatus read it. Tapping a different hero
 * moves the cursor and swaps the buy or status buttons. Tapping the selected hero again shows an
 * unlock prompt if the hero is locked, or opens UIHeroStatus if it is open. Unlocking runs through
 * UnlockHero, which checks funds, and then UnlockResult, which deducts currency, marks the hero
 * open and saves.
 */
using UnityEngine;

public class UIHeroSelect : MonoBehaviour 
{

	/// <summary>
	/// Every per-hero array is indexed by the same hero number used in GameData.CharOpen,
	/// CharChange and CharState.
	/// </summary>
	const int MAX_HERO=Constant.CHAR_NUM;
	public GameObject parent;
	
	
	public UILabel txtDia;
	public UILabel txtStarBall;
	
	public UILabel btnStatus;
    public UILabel txtCost;
	public GameObject btnStarball;
	public GameObject btnJem;
	
	int nDiaCount;
	int nStarBallCount;
	
	
	public UILabel txtHeroInfo;
	
	public UILabel[] txtHeroLv = new UILabel[MAX_HERO];
	public PackedSprite[] sprHeroHead = new PackedSprite[MAX_HERO];
	public PackedSprite[] sprHeroBody = new PackedSprite[MAX_HERO];
	
	public GameObject[] objCursor = new GameObject[MAX_HERO];
	public GameObject[] objFire = new GameObject[MAX_HERO];
	
	
	public static UIHeroSelect Instance=null;
	
	public static void view(bool isflag)
	{
		if(isflag){
			if(Instance==null){
				GameObject c=(GameObject)Instantiate(Resources.Load("Prefabs/HeroSelect"));
				Instance=c.transform.Find("Script").GetComponent<UIHeroSelect>();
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
		nDiaCount=GameData.Instance.MY_Diamond;
		txtDia.text=nDiaCount.ToString();
		
		nStarBallCount=GameData.Instance.MY_Coin;
		txtStarBall.text=nStarBallCount.ToString();
	
		// Locked heroes are drawn in black, and open heroes at max level play head animation 1.
		// The shown level is CharChange+1, so a CharChange of 4 displays "5".
		for(int n=0;n<MAX_HERO;n++)
		{	
			if(!GameData.Instance.CharOpen[n])
			{
				sprHeroHead[n].SetColor(Color.black);
				sprHeroBody[n].SetColor(Color.black);
			}
			else
			{
				if( GameData.Instance.CharChange[n]+1 >= Constant.MAX_CHAR_LEVEL)
				{
					sprHeroHead[n].PlayAnim(1);	
				}
			}
			
			objCursor[n].SetActiveRecursively(false);
			int nLvText = GameData.Instance.CharChange[n]+1;				
			txtHeroLv[n].text = nLvText.ToString();
		}
		
		// The cursor starts on the saved hero, MY_CharIdex.
		MHMain.Instance.currCursorIdx=GameData.Instance.MY_CharIdex;	
		
		objCursor[MHMain.Instance.currCursorIdx].SetActiveRecursively(true);
		
		if( txtHeroInfo )
		{
			// Hero skill texts start one entry past TXT_HEROSKILL_INFO, because UIHeroStatus shows
			// that base entry below max level; hero 2 therefore reads entry base+3.
			string strInfo = string.Format("(LV 10) {0}", Data.data_list[MessageData.TXT_HEROSKILL_INFO + MHMain.Instance.currCursorIdx+1].GetMessage() );
			txtHeroInfo.text = strInfo;
		}
		
		
		DebugMsg.Log(" open"+GameData.Instance.CharOpen[MHMain.Instance.currCursorIdx]);
		// For a locked hero, the price comes from needJemForChar whichever currency charBuyType
		// selects, and only the matching buy button is shown.
		if(!GameData.Instance.CharOpen[MHMain.Instance.currCursorIdx])
		{
			btnStatus.active=false;
            txtCost.text=Constant.needJemForChar[MHMain.Instance.currCursorIdx].ToString();
			txtCost.active = true;
			if(Constant.charBuyType[MHMain.Instance.currCursorIdx]==eCURRENCY.JEM)
			{
				btnJem.active=true;
				btnStarball.active=false;	
			}
			else
			{	
				btnJem.active=false;
				btnStarball.active=true;	
			}
		}
		else
		{
			btnStatus.active=true;
			txtCost.text="Status";
			txtCost.active=false;
			btnStarball.active=false;		
			btnJem.active=false;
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
		
		// Back is ignored while a popup, the cash shop or a GCM popup is open.
		if(Input.GetKeyDown(KeyCode.Escape) && UIPopup.Instance == null && UICashShop.Instance == null && UIPopup_GCM.Instance == null ) {	
			OnPressBack();	
		} 
	}
	
	
	/// <summary>
	/// Only an open hero is saved as MY_CharIdex; leaving while a locked hero is selected keeps the
	/// previous hero. The mission popup check runs before the screen closes and the main menu
	/// returns.
	/// </summary>
	void OnPressBack()
	{
		if(GameData.Instance.CharOpen[MHMain.Instance.currCursorIdx])
		{
			GameData.Instance.MY_CharIdex=MHMain.Instance.currCursorIdx;
			GameData.Instance.SaveHeroInfo();
		}
		
		UIMainmenu.Instance.CheckMissionPopup();
			
		
		view(false);
		UIMainmenu.Instance.ShowMainMenu();
	}
	void OnPressShop()
	{
		MHMain.Instance.ShowItemShop(false);
	}
	
	/// <summary>
	/// Uses the same affordability logic as tapping the selected hero a second time in
	/// SelectedHero.
	/// </summary>
	void OnPressStatus()
	{
		int nIdx=MHMain.Instance.currCursorIdx;
		
		
		if(!GameData.Instance.CharOpen[nIdx] )
		{
			if( Constant.charBuyType[nIdx]==eCURRENCY.JEM)
			{
				// When the hero is affordable, a confirmation message is shown; otherwise a
				// not-enough-currency message is shown.
				if( Constant.needJemForChar[nIdx] > GameData.Instance.MY_Diamond )
				{
					UIPopup.view(true,MessageData.MSG_JEM);
				}
				else
				{		
					UIPopup.view(true,MessageData.MSG_OPEN_HERO_JEM);
				}	
				
			}
			else
			{
				if( Constant.needJemForChar[nIdx] > GameData.Instance.MY_Coin )
				{
					UIPopup.view(true,MessageData.MSG_STARBALL);	
				}	
				else
				{		
					UIPopup.view(true,MessageData.MSG_OPEN_HERO);
				}	
							
			}
		}
		else
		{
			// MY_CharIdex must be set before UIHeroStatus opens, because its SetHero reads
			// MY_CharIdex.
			GameData.Instance.MY_CharIdex=MHMain.Instance.currCursorIdx;
			UIHeroStatus.view(true);
			view(false);
		}
		
		
		
		
	}
	
	
	
	/// <summary>
	/// The hero index is the last character of the object name, so "Hero3" gives 3. A name that
	/// does not end in a digit gives 0, and only indices 0-9 can be expressed.
	/// </summary>
	public void SelectedHero(string objName)
	{	
		int nIdx=0;
		if(objName != null && char.IsDigit(objName[objName.Length - 1])){
		  	 nIdx = int.Parse( objName.Substring( objName.Length - 1 ) );
		}
		
		// A tap on a different hero only moves the selection. A tap on the hero already selected
		// follows the same path as OnPressStatus.
		if(nIdx!=MHMain.Instance.currCursorIdx)
		{
			objCursor[MHMain.Instance.currCursorIdx].SetActiveRecursively(false);	
			objCursor[nIdx].SetActiveRecursively(true);
			
			if( txtHeroInfo )
			{
				string strInfo = string.Format("(LV 10) {0}", Data.data_list[MessageData.TXT_HEROSKILL_INFO + nIdx+1].GetMessage() );
				txtHeroInfo.text = strInfo;
			}
			
			if(!GameData.Instance.CharOpen[nIdx])
			{
				btnStatus.active=false;
				txtCost.text=Constant.needJemForChar[nIdx].ToString();
                txtCost.active = true;
				if(Constant.charBuyType[nIdx]==eCURRENCY.JEM)
				{
					btnStarball.active=false;	
					btnJem.active=true;
				}
				else
				{	
					btnStarball.active=true;	
					btnJem.active=false;	
				}
			}
			else
			{
				btnStatus.text="STATUS";
				btnStatus.active=true;
                txtCost.active = false;
				btnStarball.active=false;	
				btnJem.active=false;
			}
			MHMain.Instance.currCursorIdx=nIdx;
		}
		else
		{
			if(!GameData.Instance.CharOpen[nIdx] )
			{
				if( Constant.charBuyType[nIdx] == eCURRENCY.JEM)
				{
					if( Constant.needJemForChar[nIdx] > GameData.Instance.MY_Diamond )
					{
						UIPopup.view(true,MessageData.MSG_JEM);
					}
					
					else {
						 	UIPopup.view(true,MessageData.MSG_OPEN_HERO_JEM);  
					}
				}
				else
				{
					if( Constant.needJemForChar[nIdx] > GameData.Instance.MY_Coin )
					{
						UIPopup.view(true,MessageData.MSG_STARBALL);	
					}
					else{
						UIPopup.view(true,MessageData.MSG_OPEN_HERO);
					}
				}
			}
			else
			{
				GameData.Instance.MY_CharIdex=MHMain.Instance.currCursorIdx;
				UIHeroStatus.view(true);
				view(false);
			}
		}
	}
	
	
	/// <summary>
	/// Closes the confirmation popup and checks the balance again before spending; an error message
	/// replaces the unlock if funds are short.
	/// </summary>
	public void UnlockHero()
	{	
		int nIdx=MHMain.Instance.currCursorIdx;
		
		UIPopup.view(false);
		
		if( Constant.charBuyType[nIdx]==eCURRENCY.JEM )
		{
			if( Constant.needJemForChar[nIdx] > GameData.Instance.MY_Diamond )
			{
				UIPopup.view(true,MessageData.MSG_JEM);
			}
			else
			{
				UnlockResult();
					
			}	
			
		}
		else
		{
			if( Constant.needJemForChar[nIdx] > GameData.Instance.MY_Coin )
			{
				UIPopup.view(true,MessageData.MSG_STARBALL);	
			}	
			else
			{	
				UnlockResult();			
			}	
						
		}
		
		
		
	}
	
	/// <summary>
	/// Performs no funds check of its own and relies on UnlockHero for it. Only the power stat is
	/// seeded from Char_ProtoState here.
	/// </summary>
	public void UnlockResult()
	{
		int nIdx=MHMain.Instance.currCursorIdx;	
		if(Constant.charBuyType[nIdx]==eCURRENCY.JEM)
		{
			GameData.Instance.MY_Diamond-=Constant.needJemForChar[nIdx];
		}
		else
		{
			GameData.Instance.MY_Coin-=Constant.needJemForChar[nIdx];
		}
		
		GameData.Instance.CharOpen[nIdx]=true;	
		GameData.Instance.CharState[nIdx,Constant.CHAR_POWER]=Constant.Char_ProtoState[nIdx,Constant.CHAR_POWER];
						
		
		
		sprHeroHead[nIdx].SetColor(Color.white);
		sprHeroBody[nIdx].SetColor(Color.white);
		
		
		btnStatus.text="STATUS";
		btnStatus.active=true;
        txtCost.active = false;
		btnStarball.active=false;	
		btnJem.active=false;
		
		int nHeroCount = 0;
		for(int i = 0; i < MAX_HERO; i++ )
		{	
			if( GameData.Instance.CharOpen[i] )
			{
				nHeroCount++;
			}
		}
		// Unlocking hero 1 or 2 counts toward New_Hero1; any other index counts toward New_Hero2.
		if(nIdx == 1 || nIdx == 2)
		{
			GameData.Instance.CheckMissionClear(Mission.New_Hero1, 1);
		}
		else
		{
			GameData.Instance.CheckMissionClear(Mission.New_Hero2, 1);
		}
		// The mission popup is opened before the purchase-complete popup.
		if(GameData.Instance.AchievementID[0]  <Constant.MAIN_MISSION_CNT && !GameData.Instance.AchievementList[0] && GameData.Instance.AchievementSuccess[0])
			UIPopup_Mission.view(true);
		UIPopup.view(true,MessageData.MSG_COMPLETED_BUY);
		
		
		
		GameData.Instance.SaveResource();
		GameData.Instance.SaveHeroInfo();
	}
	
}
