/*
 * Runs the item-select screen shown before the third game. Ticking one of three items reserves its
 * gem cost in nUseDia and sets MHMain's useItemState; the gem label shows the balance minus
 * reservations, and nothing is spent until start is pressed. Start commits the spend, saves, and
 * shows the help panel. Pressing the help screen then loads the game from the main menu or, when
 * already in the game, hides this screen and restarts. Escape closes the help panel first and
 * otherwise goes back.
 */
using UnityEngine;

public class UIGame03Item : MonoBehaviour
{
	public GameObject parent;
	
	public UILabel txtDia;				
	public UILabel txtStarBall;
	
	public UILabel txtTopScore;
	public UILabel txtItemInfo;
	
	public PackedSprite sprItemCheck1;
	public PackedSprite sprItemCheck2;
	public PackedSprite sprItemCheck3;		
	
	public PackedSprite head;
	public PackedSprite body;
	public GameObject fire;
	
	private int nDiaCount;
	private int nUseDia;
	private int nUseStarBall;
	private int nStarBallCount;
	
	public GameObject objHelp;
	public UILabel[] txtHelp = new UILabel[4];
	
	public static UIGame03Item Instance = null;
	// view
	// flag: true = view, false = hide
	public static void view(bool isflag)
	{
		if ( isflag == true ) 
		{
			if ( Instance == null ) 
			{
				
				GameObject target = (GameObject) Instantiate(Resources.Load("Prefabs/Game03/Game03_ItemSelect"));
				
				// The component sits on a child named "Script". The prefab root is kept as parent
				// so that hiding destroys the whole screen.
				Instance = target.transform.Find("Script").GetComponent<UIGame03Item>();
				Instance.parent = target;
			}

		}
		else 
		{
			if ( Instance != null ) 
			{
				Destroy( Instance.parent );
			}
		}
	}
	
	void Start()
	{
		InitScreen();
		
		if(txtItemInfo != null) 
		{
			txtItemInfo.text = Data.data_list[MessageData.TXT_ITEM_SELECT].GetMessage();
		}

		if ( GameData.Instance.SoundBGM == 1 && audio != null )	{
			audio.Play();
		}
		for( int idx = 0 ; idx < txtHelp.Length; idx++ ) 
		{
			if(txtHelp[idx] != null) {
				txtHelp[idx].text = Data.data_list[MessageData.TXT_GAME03_HELP+idx].GetMessage();
			}
		}
		
	}
	
	void Update()
	{
		// Labels change only when the balance minus reservations changes, so balance changes made
		// elsewhere appear while the screen is open.
		if( nDiaCount !=  ( GameData.Instance.MY_Diamond - nUseDia ))
		{
			nDiaCount = GameData.Instance.MY_Diamond - nUseDia;
			txtDia.text = nDiaCount.ToString();			
		}
		
		
		if( nStarBallCount != ( GameData.Instance.MY_Coin - nUseStarBall ))
		{
			nStarBallCount = GameData.Instance.MY_Coin - nUseStarBall;
			txtStarBall.text = nStarBallCount.ToString();			
		}
		
		if(Input.GetKeyDown(KeyCode.Escape)){
			if(!objHelp.active ) {
				// Back is ignored while a popup, the cash shop or the GCM popup is open.
				if(UIPopup.Instance == null && UICashShop.Instance == null
					&& UIPopup_GCM.Instance == null)
					OnPressBack();
			}else {
				objHelp.SetActiveRecursively(false);
			}
		}		
	}

	private void InitScreen()
	{	
		sprItemCheck1.Hide(true);
		sprItemCheck2.Hide(true);
		sprItemCheck3.Hide(true);
		
		// Each opening starts with no item selected.
		for( int idx = 0; idx < 3; idx++ ) 
		{
			MHMain.Instance.useItemState[idx] = false;
		}
		
		nDiaCount = GameData.Instance.MY_Diamond - nUseDia;
		txtDia.text = nDiaCount.ToString();
		
		nStarBallCount = GameData.Instance.MY_Coin - nUseStarBall;
		txtStarBall.text = nStarBallCount.ToString();
		
		int bestScore = GameData.Instance.GameBestScore[2];
		txtTopScore.text = bestScore.ToString();	
		
		SetHero();
		
		objHelp.SetActiveRecursively(false);	
	}

	private void OnPressBack()
	{		
		if(Application.loadedLevelName== "MainMenu") 
		{
			view(false);
			UIMainmenu.Instance.ShowMainMenu();
		}else {			
			Application.LoadLevel("MainMenu");			
		}
	}

	private void OnPressShop()
	{
		MHMain.Instance.ShowItemShop(false);
	}

	private void OnPressStart()
	{
		// Reserved gems and coins leave the saved balance only now, and the reservations reset to
		// 0, so pressing start twice spends once.
		if( nUseDia > 0 )
		{
			GameData.Instance.MY_Diamond = GameData.Instance.MY_Diamond - nUseDia ;
			nUseDia = 0;
			GameData.Instance.SaveResource();
		}
		if( nUseStarBall > 0 )
		{
			GameData.Instance.MY_Coin = GameData.Instance.MY_Coin - nUseStarBall ;
			nUseStarBall = 0;
			GameData.Instance.SaveResource();
		}		

		objHelp.SetActiveRecursively(true);
		
		if(Constant.USE_ADMOB == true){
			DebugMsg.Log("Load AdMob1 : "+Constant.ADMOB_RATIO);
			int rand = MiniUtils.MY_RandSpace(0, 100);
			// An ad is requested only when ADMOB_RATIO is positive and the random roll is at or
			// below it.
			if( Constant.ADMOB_RATIO > 0 && rand <= Constant.ADMOB_RATIO){
				DebugMsg.Log("Load AdMob");
				MHMain.Instance.LoadAdMob();
			}
		}		

	}

	private void OnPressHelpScreen()
	{
		GotoGame();
	}
	
	// 1
	private void OnPressItem1()
	{
		if( sprItemCheck1.IsHidden() ) 
		{
			if( SelectGameItem( 6 ) )
			{
				sprItemCheck1.Hide(false);
				MHMain.Instance.useItemState[0] = true;
			}
		}
		else {
			sprItemCheck1.Hide(true);
			MHMain.Instance.useItemState[0] = false;			
			UnselectGameItem( 6 );
		}
		txtItemInfo.text = Data.data_list[34].GetMessage();
	}
	
	// 2
	private void OnPressItem2()
	{
		if( sprItemCheck2.IsHidden() ) 
		{
			if( SelectGameItem( 7 ) )
			{
				sprItemCheck2.Hide(false);
				MHMain.Instance.useItemState[1] = true;
			}
		}
		else {
			sprItemCheck2.Hide(true);
			MHMain.Instance.useItemState[1] = false;			
			UnselectGameItem( 7 );
		}	
		txtItemInfo.text = Data.data_list[35].GetMessage();
	}

	// 3
	private void OnPressItem3()
	{
		if( sprItemCheck3.IsHidden() ) 
		{
			if( SelectGameItem( 8 ) )
			{
				sprItemCheck3.Hide(false);
				MHMain.Instance.useItemState[2] = true;
			}
		}
		else {
			sprItemCheck3.Hide(true);
			MHMain.Instance.useItemState[2] = false;			
			UnselectGameItem( 8 );
		}	
		txtItemInfo.text = Data.data_list[36].GetMessage();
	}
		
	private bool SelectGameItem( int idx ) 
	{
		// The gems already held back for other items count against the balance.
		if( GameData.Instance.MY_Diamond - nUseDia >= Constant.GAME_ITEM_COST[ idx % 3] )
		{
			nUseDia += Constant.GAME_ITEM_COST[ idx % 3];				
			return true;
		}
		
		UIPopup.view(true, MessageData.MSG_JEM);
		return false;
	}
	
	private void UnselectGameItem( int idx )  
	{
		// Releases the same cost slot's amount, which raises the balance shown again.
		nUseDia -= Constant.GAME_ITEM_COST[ idx % 3];
	}

	public void SetHero()
	{
		int viewID = 0;
		if( (GameData.Instance.CharChange[GameData.Instance.MY_CharIdex] + 1) >= Constant.MAX_CHAR_LEVEL)
		{
			// Head frame 10 plus the index, together with the fire effect, marks a top-level
			// character; the body always shows the plain index through % 10.
			viewID = 10 + GameData.Instance.MY_CharIdex;
			if( fire){
				fire.SetActiveRecursively(true);
			}
		}
		else
		{	
			viewID = GameData.Instance.MY_CharIdex;
			if( fire){
				fire.SetActiveRecursively(false);
			}
		}
		
		if(head) 
			head.PlayAnim(viewID);
		
		if(body) 
			body.PlayAnim(viewID % 10);
	}

	private void GotoGame()
	{		
		// From the main menu, the number of ticked items goes to the Item_Master mission check
		// before the scene loads.
		if(Application.loadedLevelName== "MainMenu") 
		{
			int useItemCount = 0;
			for(int i=0;i< 3;i++) {
				if(MHMain.Instance.useItemState[i]) useItemCount++;
			}
			GameData.Instance.CheckMissionClear(Mission.Item_Master, useItemCount);
			
			Application.LoadLevel("Game03");
		}
		// We are in Game				
		else 
		{
			view(false);
			Game03Main.Instance.Restart();
		}
	}	
}
