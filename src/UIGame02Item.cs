/*
 * Runs the item selection screen shown before Game02. Selecting an item only reserves its diamond
 * cost in nUseDia, and the balance shown is the stored diamonds minus that reserve. OnPressStart
 * deducts and saves the reserve and shows the help panel, and pressing that panel calls GotoGame.
 * Chosen items are recorded in MHMain.useItemState, which InitScreen clears whenever the screen
 * starts. view creates and destroys the static Instance.
 */
using UnityEngine;
using solvilor;

public class UIGame02Item : MonoBehaviour {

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
	
	private int nDiaCount = 0;
	private int nUseDia = 0;
	private int nUseStarBall = 0;
	private int nStarBallCount = 0;

	// 도움말 화면
	public GameObject objHelp;
	public UILabel[] txtHelp = new UILabel[3];


	public static UIGame02Item Instance = null;
	public static void view(bool isflag) {
		if (isflag) {
			if (Instance == null) {
				GameObject go = (GameObject)Instantiate(Resources.Load("Prefabs/Game02/Game02_ItemSelect"));
				// The script sits on a child named Script, so parent is set to the prefab root and
				// view(false) destroys the whole screen.
				Instance = go.transform.Find("Script").GetComponent<UIGame02Item>();
				Instance.parent = go;
			}

		} else {
			if (Instance != null)
			{
				Destroy(Instance.parent);
			}
		}
	}

	void Start() {
		InitScreen();

		if (txtItemInfo != null) {
			txtItemInfo.text = Data.data_list[MessageData.TXT_ITEM_SELECT].GetMessage();
		}
		
		if (GameData.Instance.SoundBGM == 1 && audio != null) {
			audio.Play();
		}

		// 도움말
		for (int i = 0; i < txtHelp.Length; i++) {
			if (txtHelp[i] != null) {
				txtHelp[i].text = Data.data_list[MessageData.TXT_GAME02_HELP + i].GetMessage();
			}
		}
	}
	
	void Update() {
		// Labels are rewritten only when the net balance changes.
		if (nDiaCount != GameData.Instance.MY_Diamond - nUseDia) {
			nDiaCount = GameData.Instance.MY_Diamond - nUseDia;
			txtDia.text = nDiaCount.ToString();
		}

		if (nStarBallCount != GameData.Instance.MY_Coin - nUseStarBall) {
			nStarBallCount = GameData.Instance.MY_Coin - nUseStarBall;
			txtStarBall.text = nStarBallCount.ToString();
		}
		
		if (Input.GetKeyDown(KeyCode.Escape)) {
			// Escape first closes the help panel. With the panel hidden, it leaves only when no
			// popup, cash shop or GCM popup instance exists.
			if (objHelp.active == false) {
				if (UIPopup.Instance == null && UICashShop.Instance == null && UIPopup_GCM.Instance == null) {
					OnPressBack();
				}
			} else {
				objHelp.SetActiveRecursively(false);
			}
		} 
	}
	
	private void InitScreen() {
		int nScore = GameData.Instance.GameBestScore[1];
		txtTopScore.text = nScore.ToString();
		
		sprItemCheck1.Hide(true);
		sprItemCheck2.Hide(true);
		sprItemCheck3.Hide(true);
		
		for (int i = 0; i < 3; i++) {
			MHMain.Instance.useItemState[i] = false;
		}
		
		int n = 0;
		n = GameData.Instance.MY_Diamond - nUseDia;
		txtDia.text = n.ToString();
		
		nStarBallCount = GameData.Instance.MY_Coin - nUseStarBall;
		txtStarBall.text = nStarBallCount.ToString();

		SetHero();

		objHelp.SetActiveRecursively(false);
	}
	
	void OnPressBack() {
		// In the MainMenu scene the overlay closes and the menu reappears; elsewhere the MainMenu
		// scene loads. Any diamonds still reserved are dropped without being charged.
		if (Application.loadedLevelName == "MainMenu") {
			view(false);
			UIMainmenu.Instance.ShowMainMenu();
		} else{
			Application.LoadLevel("MainMenu");
		}
	}
	
	void OnPressShop() {
		DebugMsg.Log("OnPressShop");
		MHMain.Instance.ShowItemShop(false);
	}
	
	void OnPressStart() {
		// Reserved diamonds are charged and saved only at this point.
		if( nUseDia > 0 ) {
			GameData.Instance.MY_Diamond -= nUseDia;
			nUseDia = 0;
			
			GameData.Instance.SaveResource();
		}
		
		if( nUseStarBall > 0 ) {
			GameData.Instance.MY_Coin -= nUseStarBall;
			nUseStarBall = 0;
			
			GameData.Instance.SaveResource();
		}
		
		objHelp.SetActiveRecursively(true);

		// 광고
		if (Constant.USE_ADMOB) {
			Debug.Log("Load AdMob1");
			int nRatioIndex = MiniUtils.MY_RandSpace(0, 100);
			// An ad loads only when ADMOB_RATIO is positive and the random draw is at most
			// ADMOB_RATIO.
			if (Constant.ADMOB_RATIO > 0 && nRatioIndex <= Constant.ADMOB_RATIO) {
				Debug.Log("Load AdMob");
				MHMain.Instance.LoadAdMob();
			}
		}
	}

	private void OnPressHelpScreen() {
		GotoGame();
	}
	
	private void OnPressItem1() {
		if (sprItemCheck1.IsHidden() == true) {
			if (SelectGameItem(3)) { 
				sprItemCheck1.Hide(false);
				MHMain.Instance.useItemState[0] = true;
			}
		} else {
			sprItemCheck1.Hide(true);
			MHMain.Instance.useItemState[0] = false;

			UnselectGameItem(3);
		}

		txtItemInfo.text = Data.data_list[31].GetMessage();
	}
	
	private void OnPressItem2() {
		if (sprItemCheck2.IsHidden() == true) {
			if (SelectGameItem(4)) { 
				sprItemCheck2.Hide(false);
				MHMain.Instance.useItemState[1] = true;
			}
		} else {
			sprItemCheck2.Hide(true);
			MHMain.Instance.useItemState[1] = false;

			UnselectGameItem(4);
		}

		txtItemInfo.text = Data.data_list[32].GetMessage();
	}
	
	private void OnPressItem3() {
		if (sprItemCheck3.IsHidden() == true) {
			if (SelectGameItem(5)) { 
				sprItemCheck3.Hide(false);
				MHMain.Instance.useItemState[2] = true;
			}
		} else {
			sprItemCheck3.Hide(true);
			MHMain.Instance.useItemState[2] = false;

			UnselectGameItem(5);
		}

		txtItemInfo.text = Data.data_list[33].GetMessage();
	}
	
	/// <summary>
	/// Items 3, 4 and 5 use cost slots 0, 1 and 2 through idx % 3. For example, with 10 diamonds, 4
	/// reserved and a cost of 5, 6 &gt;= 5 holds and the reserve becomes 9. A cost of 7 would fail
	/// and show the MSG_JEM popup.
	/// </summary>
	private bool SelectGameItem(int idx){
		// The gems already pending for other items count against the balance.
		if(GameData.Instance.MY_Diamond - nUseDia >= Constant.GAME_ITEM_COST[idx%3] ) {
			nUseDia += Constant.GAME_ITEM_COST[idx%3];
			
			return true;
		}else{
			UIPopup.view(true, MessageData.MSG_JEM);
		}
		
		return false;
	}
	
	private void UnselectGameItem(int idx)
	{
		// Releases the same cost slot. Callers reach this only when the checkmark is visible,
		// which only a successful select causes.
		nUseDia -= Constant.GAME_ITEM_COST[idx%3];
	}
	
	public void SetHero(){
		int viewID = 0;
		
		// At max character level the head plays 10 + index and the fire shows. The body uses
		// viewID % 10, so it plays the same animation either way. For example, index 2 gives head
		// 12 and body 2.
		if (GameData.Instance.CharChange[GameData.Instance.MY_CharIdex] + 1 >= Constant.MAX_CHAR_LEVEL) {
			viewID = 10 + GameData.Instance.MY_CharIdex;
			
			if (fire) {
				fire.SetActiveRecursively(true);
			}
		} else {
			viewID = GameData.Instance.MY_CharIdex;
			
			if (fire) {
				fire.SetActiveRecursively(false);
			}
		}

		if (head) {
			head.PlayAnim(viewID);
		}
		
		if (body) {
			body.PlayAnim(viewID%10);
		}
	}
	
	void GotoGame() {
		// From the menu, the number of chosen items is reported to the Item_Master mission before
		// Game02 loads. Inside the game, the screen closes and the current round restarts.
		if (Application.loadedLevelName == "MainMenu") {
			// 퀘스트 정보 업데이트
			int nUseItemCount = 0;
			
			for (int i = 0; i < 3; i++) {
				if (MHMain.Instance.useItemState[i]) {
					nUseItemCount++;
				}
			}
			GameData.Instance.CheckMissionClear(Mission.Item_Master, nUseItemCount);
			
			Application.LoadLevel("Game02");
		} else {
			view(false);
			Game02Main.Instance.Restart();
		}
	}
}
