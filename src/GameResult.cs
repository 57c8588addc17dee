/*
 * Builds the end-of-round result screen. Start records a new best score, adds the round's diamonds
 * to the player's total capped at DIAMOND_MAX, fills the labels and hides buttons that don't
 * apply. It also checks missions and popups, then saves. Update keeps the coin label in step with
 * GameData and maps Escape to exit. From here the player can retry, revive, play the card game or
 * leave, and SyncCard refreshes the screen after the card game.
 */
using UnityEngine;

public class GameResult : MonoBehaviour {
	#region Public Variable
	public GameObject	sprTop;
	public UILabel		txtScore;
	public UILabel		txtTopScore;
	public UILabel		txtCombo;
	public UILabel		txtDia;
	public UILabel		txtMyDia;
	public UILabel		txtMyStarBall;
	public GameObject	btnRevival;
	public GameObject	btnCard;
	public GameObject	btnBack;
	public GameObject	parent;
	#endregion Public Variable
	
	#region Private Variable
	/// <summary>
	/// Set when a KakaoStory posting is sent, so the next resume in OnApplicationPause can grant
	/// the reward once.
	/// </summary>
	private bool	bCacaoPosting = false;
	/// <summary>
	/// Last coin count shown, compared each frame in Update so the label is rewritten only when
	/// MY_Coin changes.
	/// </summary>
	private int		nStarBallCount = 0;
	#endregion Private Variable
	
	#region Instance Method
	static public GameResult	instance = null;
	static public void	view(bool isflag) {
		if( isflag == true ) {
			if( instance == null ) {
				GameObject	obj = (GameObject)Instantiate(Resources.Load("Prefabs/Result"));
				instance = obj.transform.Find("script").GetComponent<GameResult>();
				instance.parent = obj;
			}
		}else {
			if( instance != null ) {
				Destroy(instance.parent);
			}
		}
	}
	#endregion Instance Method
	
	#region MonoBehaviour function
	// Use this for initialization
	void Start () {
		// Closing the game-over overlay here lets the result screen replace it.
		GameOver.view(false);
		
		// 0, 1 or 2 for games 1 to 3, e.g. GAME_02 gives 1; it indexes GameBestScore,
		// HeroName and the adventure mission.
		int		GameIndex = MHMain.Instance.GAME_STATE - Constant.GAME_01;
		int		bestScore = GameData.Instance.GameBestScore[GameIndex];
		
		// A new best is recorded and the top badge shown only when the language is Korean.
		// Otherwise the badge stays hidden and the stored best is left as it was.
		if( MHMain.Instance.defalutLanguage == (int)Language.LANG_KO ) {
			if( bestScore < MHMain.Instance.GameNowScore ) {
				sprTop.SetActiveRecursively(true);
				GameData.Instance.GameBestScore[GameIndex] = MHMain.Instance.GameNowScore;
			}else {
				sprTop.SetActiveRecursively(false);
			}
		}else {
			sprTop.SetActiveRecursively(false);
		}
		
		// Shows the stored best, which already includes a new record made above.
		txtTopScore.text = GameData.Instance.GameBestScore[GameIndex].ToString();
		
		// 게임보석 + 내보석(보석+골드)
		GameData.Instance.MY_Diamond = Mathf.Min(GameData.Instance.MY_Diamond + MHMain.Instance.GameNowDiamond, Constant.DIAMOND_MAX);
		
		// 현재 결과화면!!!!
		SetScroe(MHMain.Instance.GameNowScore);
		SetCombo(MHMain.Instance.GameNowCombo);
		SetDia(MHMain.Instance.GameNowDiamond);
		// MY_Diamond already includes this round's diamonds: e.g. 90 held plus 20 won shows 110,
		// or DIAMOND_MAX if that is lower.
		SetMyDia(GameData.Instance.MY_Diamond);
		// Stored so Update can tell when MY_Coin changes later.
		nStarBallCount = GameData.Instance.MY_Coin;
		SetMyStarBall(nStarBallCount);
		
		// Revival is hidden if CoinCheck is set, SpareVariable[0] is nonzero, or the player holds
		// fewer than needForRevival coins. OnButtonRevival checks the same conditions.
		if( MHMain.Instance.CoinCheck == true || GameData.Instance.SpareVariable[0] != 0 || GameData.Instance.MY_Coin < Constant.needForRevival) {
			if( btnRevival != null ) btnRevival.SetActiveRecursively(false);
		}
		
		// The card button starts hidden; the card game opens through EndAnimation or OnButtonCard
		// instead.
		DisableCardBtn();
		
		// 획득한 보석이 0 보다 작은 경우 카드게임 안할경우 Exit 버튼 비활성화
		if( (MHMain.Instance.GameNowDiamond <= 0) || (MHMain.Instance.CardGambleCheck == true) ) {
			btnBack.SetActiveRecursively(false);
		}

		// Mission.Aqua_Master plus GameIndex gives one score mission per game, so those three
		// missions must stay consecutive in the enum.
		GameData.Instance.CheckMissionClear(Mission.Aqua_Master + GameIndex, MHMain.Instance.GameNowScore);
		
		int burn = 0, ball = 0;
		// Reads burn and burning-ball counts from the controller matching GameIndex; any other
		// index leaves both at 0.
		switch( GameIndex ) {
		case 0:
			burn = Game01Main.instance.BurnCount_1;
			ball = Game01Main.instance.BurningballNum;
			break;
		case 1:
			burn = Game02Main.Instance.BurnCount_1;
			ball = Game02Main.Instance.BurningballNum;
			break;
		case 2:
			burn = Game03Main.Instance.BurnCount_1;
			ball = Game03Main.Instance.BurningballNum;
			break;
		}
		
		// 업적 - 콤보 마스터
		GameData.Instance.CheckMissionClear(Mission.Combo_Master, MHMain.Instance.GameNowCombo);
		// 업적 - 배드볼 콜렉터
		GameData.Instance.CheckMissionClear(Mission.Burningball_Collector, ball);
		// 업적 - 불꽃 마스터
		GameData.Instance.CheckMissionClear(Mission.Burning_Master, burn);
		// 업적 - 보석 마스터 (결과 보석)
		GameData.Instance.CheckMissionClear(Mission.Jem_Master_Sub, MHMain.Instance.GameNowDiamond);
		// The owned-diamond mission is checked now only when no card game will follow; otherwise
		// SyncCard checks it later.
		if( MHMain.Instance.GameNowDiamond==0 || MHMain.Instance.CardGambleCheck==true ) {
			// 업적 - 보석 마스터 (소유 보석)
			GameData.Instance.CheckMissionClear(Mission.Jem_Master_Main, GameData.Instance.MY_Diamond);
		}
		
		// 클래식 어드밴쳐 미션달성 여부에 따라 UI update
		bool temp = false;
		// Opens the achievement overlay if any entry at or above Aqua_Master has
		// AchievementSuccess set while its AchievementList flag is still false.
		for(int i=0; i<Constant.MAX_ACHIEVEMENT_LIST; i++) {
			if(GameData.Instance.AchievementID[i]>=(int)Mission.Aqua_Master
				&& GameData.Instance.AchievementList[i]==false
				&& GameData.Instance.AchievementSuccess[i]==true) {
				temp = true;
			}
		}
		if(temp == true) {
			UIAnievement.view(true);
		}
		
		// Only entry 0 is checked for a mission below Aqua_Master; a pending one there opens the
		// mission popup.
		if(GameData.Instance.AchievementID[0]<(int)Mission.Aqua_Master
			&& GameData.Instance.AchievementList[0]==false
			&& GameData.Instance.AchievementSuccess[0]==true) {
			UIPopup_Mission.view(true);
		}
		
		// 결과화면 BGM!!
		if( GameData.Instance.SoundBGM==1 && audio!=null ) {
			// Background music plays from this object's own AudioSource when SoundBGM is 1.
			audio.Play();
		}
		
		// Saves after the best score and diamond total above have changed.
		GameData.Instance.SaveResource();
		GameData.Instance.SaveHeroInfo();
		
		// The review flag is raised only when reviews are enabled, the player is still waiting to
		// be asked, and isPlayGame is true for all MAIN_GAME_NUM games.
		if(Constant.useReview == 1
		    && GameData.Instance.isReview==Define.IS_REVIEW_WAIT) {
			bool rate = true;
			for(int i=0; i<Constant.MAIN_GAME_NUM; i++) {
				if(GameData.Instance.isPlayGame[i]==false) {
					rate = false;
				}
			}
			if(rate) {
				MHMain.Instance.bReview = true;
			}
		}
	}
	
	// Update is called once per frame
	void Update () {
		if( nStarBallCount != GameData.Instance.MY_Coin ) {
			nStarBallCount = GameData.Instance.MY_Coin;
			SetMyStarBall(nStarBallCount);
		}
		
		// 카드게임 or 화면 연출(업적달성 등) or 광고화면(AskForReview, GCM등록창1)이 있다면 ESC로는 종료하지 않는다.
		if(Input.GetKeyDown(KeyCode.Escape)
			&& CardGame.instance==null
			&& UIAnievement.Instance==null
			&& UIPopup_AskForReview.Instance==null
			&& UIPopup_GCM.Instance==null) {
			OnButtonExit();
		}
	}
	#endregion MonoBehaviour function
	
	#region Private Function
	// 반지를 누르면 같은 게임으로 다시!!
	public void	OnButtonRetry() {
		// Counts one retry toward the retry mission before the screen closes.
		GameData.Instance.CheckMissionClear(Mission.Rerty_Master, 1);
		view(false);
		
		// UIGame01Item ~ 3 을 보여준다.
		switch( MHMain.Instance.GAME_STATE ) {
			case Constant.GAME_01 : UIGame01Item.view(true); break;
			case Constant.GAME_02 : UIGame02Item.view(true); break;
			case Constant.GAME_03 : UIGame03Item.view(true); break;
		}

	}
	
	// 나가기 버튼!!
	public void	OnButtonExit() {
		Application.LoadLevel("MainMenu");
		MHMain.Instance.ShowAdMob();
	}
	
	// 부활버튼!
	public void	OnButtonRevival() {
		// 스타볼이 충분하다면 부활~!!
		if( MHMain.Instance.CoinCheck == false && GameData.Instance.SpareVariable[0] == 0 ) {
			// Repeats the three conditions that hid the revival button in Start.
			if( GameData.Instance.MY_Coin >= Constant.needForRevival ) {
				GameRevival.view(true);
				
				// 게임오버창 클릭시 aquadea 가리는 현상
				Destroy(this.gameObject.transform.parent.gameObject);
				// The revival mission is counted only when a revival actually starts.
				GameData.Instance.CheckMissionClear(Mission.Revival_Master, 1);
			}
		}
	}
	
	// 카드버튼!
	public void	OnButtonCard() {
		// CardGame 을 보여준다.
		CardGame.view(true);
	}
	
	// 정보들을 표시한다.
	public void	SetScroe(int score) {
		// Each setter below writes its number into its label as decimal text.
		txtScore.text = score.ToString();
	}
	
	public void	SetCombo(int combo) {
		txtCombo.text = combo.ToString();
	}
	
	public void	SetDia(int dia) {
		txtDia.text = dia.ToString();
	}
	
	public void	SetMyDia(int dia) {
		txtMyDia.text = dia.ToString();
	}
	
	public void	SetMyStarBall(int ball) {
		txtMyStarBall.text = ball.ToString();
	}
	
	public void	DisableCardBtn() {
		if( btnCard != null )	btnCard.SetActiveRecursively(false);
	}
	
	/// <summary>
	/// Refreshes both diamond labels, hides the card button, and reruns the owned-diamond mission
	/// check that Start skipped while a card game was pending.
	/// </summary>
	public void	SyncCard() {
		SetDia(MHMain.Instance.GameNowDiamond);	// 게임 획득보석
		SetMyDia(GameData.Instance.MY_Diamond);
		
		DisableCardBtn();
		
		// 업적 - 보석 마스터(소유 보석)
		GameData.Instance.CheckMissionClear(Mission.Jem_Master_Main, GameData.Instance.MY_Diamond);
		
		// UI update
		if(GameData.Instance.AchievementID[0]<(int)Mission.Aqua_Master
			&& GameData.Instance.AchievementList[0]==false
			&& GameData.Instance.AchievementSuccess[0]==true) {
			UIPopup_Mission.view(true);
		}
	}
	
	public void	EndAnimation() {
		// Applies when diamonds were won and the card game has not been played, the same case in
		// which Start skipped the owned-diamond check.
		if( MHMain.Instance.GameNowDiamond > 0 && MHMain.Instance.CardGambleCheck == false ) {
			btnBack.SetActiveRecursively(false);
			CardGame.view(true);			
		}
	}
	
	private void OnPressTopScore()
	{
		// Posts the game's name and score to KakaoStory when it is available and marks the posting
		// for a reward on return. Otherwise it only shows a toast.
		if (Utility.isAvailableKakaoStory())
		{
			// Indexed by GameIndex 0 to 2, so each game posts its own hero name.
			string[] HeroName = {"AQUA HERO", "JUMP HERO", "PUSH HERO"};
			int GameIndex = MHMain.Instance.GAME_STATE - Constant.GAME_01;
			
			string title = "<티치히어로>탑스코어 갱신!!";
			string desc = string.Format("{0}에서 {1} SCORE 를 기록했습니다", HeroName[GameIndex], MHMain.Instance.GameNowScore);
			string imgURL = "http://cdn.example/banner/Kakao_500_500.png";
			
			Utility.sendPostingLink(title, desc, imgURL, Constant.CACAO_POSTING_URL, "Touch Hero");
			
			bCacaoPosting = true;
			MHMain.Instance.sendCPILog("kakao", Constant.MARKET_URL);			
		}
		else
		{
			EtceteraAndroid.showToast("카카오 스토리를 사용할 수 없습니다.", false);
		}
	}
	
	private void OnApplicationPause(bool pause)
	{
		// Runs when the app returns to the foreground after a posting. bCacaoPosting is cleared
		// first, so a later resume grants nothing.
		if( !pause && bCacaoPosting )
		{
			bCacaoPosting = false;

			// isPosting of 0 means no reward has been given yet. Setting it to 1 and saving below
			// limits the posting reward to once, capped at DIAMOND_MAX like other diamond gains.
			if (GameData.Instance.isPosting == 0)
			{
				GameData.Instance.MY_Diamond = Mathf.Min(GameData.Instance.MY_Diamond + Constant.RewardPosting, Constant.DIAMOND_MAX);
				GameData.Instance.SaveResource();
				
				string message = string.Format(Data.data_list[MessageData.TXT_REWARD_DIA].GetMessage(), Constant.RewardPosting);
				UIPopup.view(true);
				UIPopup.Instance.setMessage(message);
				
				//화면
				SetMyDia(GameData.Instance.MY_Diamond);
				GameData.Instance.isPosting = 1;
				GameData.Instance.SaveRecommend();
			}
		}
	}
	#endregion Private Function
}
