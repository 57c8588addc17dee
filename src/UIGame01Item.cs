/*
 * Runs the item selection screen shown before game 01, loaded from a prefab as one shared instance
 * through view. Picking an item reserves its gem cost in nUseDia and sets MHMain's useItemState
 * flag. The gem and coin labels show the saved balances minus these reservations and are refreshed
 * in Update when they change. Start deducts the reservations from GameData, saves them and opens
 * the help panel. Pressing that panel leads to GotoGame, which either loads Game01 from the main
 * menu or restarts the running game.
 */
using UnityEngine;

public class UIGame01Item : MonoBehaviour {
	public static UIGame01Item Instance = null;
	public GameObject parent;
	public UILabel txtDia;
	public UILabel txtStarBall;
	public UILabel txtTopScore;

	public PackedSprite sprItemCheck1;
	public PackedSprite sprItemCheck2;
	public PackedSprite sprItemCheck3;
	public UILabel txtItemInfo;
	public PackedSprite head;
	public PackedSprite body;
	public GameObject fire;
	
	/// <summary>
	/// True loads the prefab only when no instance exists and takes the component from its child
	/// named Script. False destroys the loaded object but leaves Instance set; once destroyed it
	/// compares equal to null, so a later view(true) loads again.
	/// </summary>
	public static void view(bool isflag)
	{
		if (isflag)
		{
			if (Instance == null)
			{
				GameObject loadObj = (GameObject)Instantiate( Resources.Load("Prefabs/Game01/Game01_ItemSelect")  );
				Instance = loadObj.transform.Find("Script").GetComponent <UIGame01Item >();
				Instance.parent = loadObj;
			}
		}
		else if (Instance != null)
		{
			Destroy(Instance.parent);
		}
	}
		
	int nDiaCount;
	int nUseDia;
	int nStarBallCount;
	int nUseStarBall;
	
	public GameObject objHelp;
	public PackedSprite btnTilt;
	public UILabel[] txtHelp = new UILabel[3];

	void Start() {
		InitScreen();
		if( txtItemInfo != null)
			txtItemInfo.text = Data.data_list[MessageData.TXT_ITEM_SELECT].GetMessage();
		if (GameData.Instance.SoundBGM == 1 && audio != null)
		{
			audio.Play();
		}
		
		if (GameData.Instance.OptionTilt==1)
		{
			if(btnTilt) btnTilt.PlayAnim(1);
		}
		else
		{
			if(btnTilt) btnTilt.PlayAnim(0);
		}
		for(int i=0;i<txtHelp.Length;i++)
		{
			if( txtHelp[i] != null)
			txtHelp[i].text = Data.data_list[MessageData.TXT_GAME01_HELP+i].GetMessage();
		}
	}
	
	void Update() {
		
		// Comparing first means the label text is rebuilt only when the balance or the reservation
		// changes, not every frame.
		if (nDiaCount != GameData.Instance.MY_Diamond - nUseDia)
		{
			nDiaCount = GameData.Instance.MY_Diamond - nUseDia;
			txtDia.text = nDiaCount.ToString();
		}

		if (nStarBallCount != GameData.Instance.MY_Coin - nUseStarBall)
		{
			nStarBallCount = GameData.Instance.MY_Coin - nUseStarBall;
			txtStarBall.text = nStarBallCount.ToString();
		}
		if(Input.GetKeyDown(KeyCode.Escape))
		{
			// Escape closes the help panel if it is open. Otherwise it acts as back only when no
			// UIPopup, UICashShop or UIPopup_GCM instance exists.
			if(!objHelp.active)
			{
				if(UIPopup.Instance == null && UICashShop.Instance == null && UIPopup_GCM.Instance==null) OnPressBack();
			}
			else
			{
				objHelp.SetActiveRecursively(false);
			}
		}
	}
	
	void InitScreen() {
		int nbest = GameData.Instance.GameBestScore[0];
		txtTopScore.text = nbest.ToString();

		sprItemCheck1.Hide(true);
		sprItemCheck2.Hide(true);
		sprItemCheck3.Hide(true);
		// All three item flags are cleared on open, matching the hidden check marks, so selections
		// from an earlier visit do not carry over.
		for (int i = 0; i < 3; ++i)
		{
			MHMain.Instance.useItemState[i] = false;
		}
		
		nDiaCount = GameData.Instance.MY_Diamond - nUseDia;
		txtDia.text = nDiaCount.ToString();

		nStarBallCount = GameData.Instance.MY_Coin - nUseStarBall;
		txtStarBall.text = nStarBallCount.ToString();

		SetHero();
		objHelp.SetActiveRecursively(false);
	}
	
	void OnPressBack() {
		if(Application.loadedLevelName == "MainMenu")
		{
			view(false);
			UIMainmenu.Instance.ShowMainMenu();
		}
		else
		{
            Application.LoadLevel("MainMenu");
		}
	}
	
	void OnPressShop() {
DebugMsg.Log("OnPressShop");
		MHMain.Instance.ShowItemShop(false);
		
	}
	
	void OnPressStart() {
		// Reservations become real spending only here: each non-zero one is subtracted from
		// GameData, zeroed and saved, so backing out before start costs nothing.
		if(nUseDia > 0)
		{
			GameData.Instance.MY_Diamond -= nUseDia;
			nUseDia = 0;
			GameData.Instance.SaveResource();
		}
		if(nUseStarBall > 0)
		{
			GameData.Instance.MY_Coin -= nUseStarBall;
			nUseStarBall = 0;
			GameData.Instance.SaveResource();
		}
		objHelp.SetActiveRecursively(true);
		
		
		if(Constant.USE_ADMOB==true){
			Debug.Log("Load AdMob1");
			// Example: with ADMOB_RATIO at 30, a roll of 30 or less loads an ad, because the <=
			// test includes the ratio itself; a ratio of 0 never loads one.
			int randCheck = MiniUtils.MY_RandSpace(0, 100);
			if(Constant.ADMOB_RATIO > 0L && randCheck <= Constant.ADMOB_RATIO)
			{
				Debug.Log("Load AdMob");
				MHMain.Instance.LoadAdMob();
			}
		}
	}
	void OnPressHelpScreen() {
    
		GotoGame();
	}
	
	void OnPressItem1() {
		// A hidden check mark means unselected. If selecting fails for lack of gems, the mark
		// stays hidden and SelectGameItem shows a popup.
		if(sprItemCheck1.IsHidden())
		{
			if(SelectGameItem(0))
			{
				sprItemCheck1.Hide(false);
				MHMain.Instance.useItemState[0] = true;
			}
		}
		else
		{
			sprItemCheck1.Hide(true);
			MHMain.Instance.useItemState[0] = false;
			UnselectGameItem(0);
		}
		txtItemInfo.text = Data.data_list[MessageData.TXT_ITEM_INFO].GetMessage();
	}
	
	void OnPressItem2() {
		if(sprItemCheck2.IsHidden())
        {
			if (SelectGameItem(1))
			{
				sprItemCheck2.Hide(false);
				MHMain.Instance.useItemState[1] = true;
			}
		}
		else
		{
			sprItemCheck2.Hide(true);
			MHMain.Instance.useItemState[1] = false;
			UnselectGameItem(1);
		}
        txtItemInfo.text = Data.data_list[29].GetMessage();
    }

	void OnPressItem3() {
		if(sprItemCheck3.IsHidden())
        {
			if (SelectGameItem(2))
			{
				sprItemCheck3.Hide(false);
				MHMain.Instance.useItemState[2] = true;
			}
		}
		else
		{
			sprItemCheck3.Hide(true);
			MHMain.Instance.useItemState[2] = false;
			UnselectGameItem(2);
		}
        txtItemInfo.text = Data.data_list[30].GetMessage();
    }

	/// <summary>
	/// Example: with 50 gems, 20 already reserved and a cost of 40, only 30 are free, so the pick
	/// is refused and nothing is reserved.
	/// </summary>
	bool SelectGameItem(int idx)
	{
        // The gems already reserved for other items count against the balance.
        if (GameData.Instance.MY_Diamond - nUseDia >= Constant.GAME_ITEM_COST[idx % 3])
		{
			nUseDia += Constant.GAME_ITEM_COST[idx % 3];
            return true;
		}
		UIPopup.view(true,MessageData.MSG_JEM);
		
		return false;
	}
	void UnselectGameItem(int idx)
	{
		// Deselecting returns exactly the cost that SelectGameItem added, so nUseDia stays the sum
		// of the costs of the checked items.
		nUseDia -= Constant.GAME_ITEM_COST[idx % 3];
	}

	public void SetHero()
	{
		int viewID = 0;
		// A character whose CharChange value plus one reaches MAX_CHAR_LEVEL shows head animation
		// 10 plus its index and turns on fire. The body plays viewID % 10, so for index 2 the head
		// plays 12 and the body plays 2 either way.
		if (GameData.Instance.CharChange[GameData.Instance.MY_CharIdex]+1 >= Constant.MAX_CHAR_LEVEL)
		{
			viewID = 10+ GameData.Instance.MY_CharIdex;
			if(fire) fire.SetActiveRecursively(true);
		}
		else
		{

			viewID = GameData.Instance.MY_CharIdex;
			if(fire) fire.SetActiveRecursively(false);
		}
		
		if(head) head.PlayAnim(viewID);
		if(body) body.PlayAnim(viewID%10);
	}
	
	void GotoGame()
	{
		// From the main menu, the count of selected items goes to the Item_Master mission before
		// Game01 loads. Otherwise the screen closes, tilt is synced and the round restarts.
		if(Application.loadedLevelName == "MainMenu")
		{
			int nCnt = 0;
			for(int i=0;i<3;i++)
			{
				if(MHMain.Instance.useItemState[i])
					nCnt = nCnt + 1;
			}
			GameData.Instance.CheckMissionClear(Mission.Item_Master, nCnt);
			Application.LoadLevel("Game01");
		}
		else
		{
			view(false);
			Game01UIControl.Instance.SyncTilt();
			Game01Main.instance.Restart();
		}
	}
	
	void OnPressTilt()
	{
		// OptionTilt toggles between 0 and 1; any stored value other than 0 is treated like 1 and
		// set to 0.
		if (GameData.Instance.OptionTilt==0)
		{
			GameData.Instance.OptionTilt=1;
			if(btnTilt) btnTilt.PlayAnim(1);
		}
		else
		{
			GameData.Instance.OptionTilt=0;
			if(btnTilt) btnTilt.PlayAnim(0);
		}
		GameData.Instance.SaveOption();
	}
}
