/*
 * Runs one game mode as a fixed tick. Update calls Game02Process about every 0.1 seconds. That
 * tick spawns signs, pots, items and gems into 20 pooled slots, paced by the progress counter
 * player_AniCount_1 and by distance counters that AddScroe fills. It also moves between normal
 * play and burning mode through the shared GameBase flags BurnCheck and BurnCount_0. Jumps are
 * graded in CheckJump, which feeds the burn gauge and the combo score. SetGameOver halts the tick
 * so that Game02Process can show the GameOver popup once. Restart and GameRevival_02 tear down and
 * rebuild the player, the king and the slots.
 */
using UnityEngine;
public class Game02Main : GameBase {
    /// <summary>
    /// There are four spawn counters. Index 0 is a countdown timer for signs. Indexes 1, 2 and 3
    /// are distance accumulators that AddScroe raises by distance/2, used for kind 0, kind 1 and
    /// kind 3 spawns.
    /// </summary>
    private const int G4_ENEMY_MAKE_NUM = 4;
	private int G4_BgMoveAniPos_0;
	private int G4_BgMoveAniPos_1;
	private int[] G4_EnemyMakeCount = new int[G4_ENEMY_MAKE_NUM];
	private int G4_KingKongBGAni_0;
	private int G4_KingKongBGAni_1;
	private int G4_KingKongBGAni_2;
	private int G4_KingKongBGAni_3;
	/// <summary>
	/// Holds the remainder, 0 to 9, of the scroll distance that has not yet been turned into score.
	/// </summary>
	private int G4_JumpScrollSum_0;

	public Game02Player	player;
	public Game02EnemyKing	G4_KingKong;
	/// <summary>
	/// The arrays are parallel slots. enemyObject[i] is the instantiated prefab and enemy[i] is the
	/// Game02Enemy on its "script" child. A slot counts as free when enemyObject[i] is null, which
	/// for Unity objects includes destroyed ones.
	/// </summary>
	public	Game02Enemy[]	enemy = new Game02Enemy[20];
	public	GameObject[]	enemyObject = new GameObject[20];
	public	int	controlTyep = 1;

	
	/// <summary>
	/// Accumulates frame time until one game tick is due.
	/// </summary>
	private float currTime;
	/// <summary>
	/// Progress counter. It rises once per tick outside burning mode and is capped at 12000; the
	/// spawn intervals and thresholds read it.
	/// </summary>
	public int player_AniCount_1;
	private int player_AniCount_0;
	/// <summary>
	/// Set once the GameOver popup is shown, so the popup is not opened again on every tick.
	/// </summary>
	private bool GameOverViewState = false;
	private bool UseSpike = false;
	private bool UseSpeedGauge = false;
	private bool UseShield = false;
	public int playerJumpNum = 0;
	public int jumpWowNum = 0;
	
	/// <summary>
	/// Captured in Awake. ShakeCamera offsets from it and ResetCamera returns to it.
	/// </summary>
	private Vector3 orgCamPosition;
	
	
	
	private static Game02Main _instance;
	
	/// <summary>
	/// Lazily finds an existing Game02Main in the scene, or creates a GameObject named
	/// Game02Manager that carries a new one.
	/// </summary>
	public static Game02Main Instance {
		get {
			if (_instance == null) {
				_instance = FindObjectOfType(typeof(Game02Main)) as Game02Main;
				if (_instance == null) {
					GameObject go = new GameObject("Game02Manager");
					_instance = go.AddComponent<Game02Main>();
				}
			}
			return _instance;
		}
	}
	
	void Awake( )
	{
		orgCamPosition = Camera.mainCamera.transform.position;
	}
	
	// Use this for initialization
	void Start () {
		StartInit();
	}
	
	/// <summary>
	/// Shared by Start and Restart. Init rebuilds state, and the ready popup is shown only if
	/// GameReadyCheck is not already set.
	/// </summary>
	private void StartInit()
	{
		Init();
		if( GameReadyCheck == false ) 
		{
			GameReady.view(true);
		}
		GameData.Instance.isPlayGame[1] = true;
		BurningBackground.view(false);
	}
	#region IUpdate implementation
	// Update is called once per frame    
	void Update () {	
		// The accumulator is reset to zero instead of reduced by 0.1, so the leftover fraction is
		// dropped and each tick spans the first frame that passes 0.1 seconds.
		currTime += Time.deltaTime;
	    if (currTime > 0.1f) {
			Game02Process();
			currTime = 0.0f;
		}
		
		// Escape opens the pause menu only while play is running and neither a pause menu nor a
		// popup is open.
		if (Input.GetKeyDown(KeyCode.Escape) && GamePauseMenu.instance == null 
			&& Operations_Run == true && UIPopup_GCM.Instance == null) 
		{
			Game02UIControl.Instance.ButtonPause();
		}
	}
	
	#endregion
	#region IPauseable implementation
	/// <summary>
	/// Has no effect after game over. In burning mode the burning background is paused instead of
	/// the BGM source.
	/// </summary>
	public void Pause() {
		if (GameOverCheck == false ) {        			
			if (BurnCheck == true) {
				BurningBackground.Instance.Pause();
			}
			else if( GameData.Instance.SoundBGM == 1 && audio != null ) {
				audio.Stop();
			}
			Operations_Run = false;
			GamePauseMenu.view(true);
		}
	}
	/// <summary>
	/// Unlike Pause, this does not check GameOverCheck; it always sets Operations_Run.
	/// </summary>
	public void Resume() {
		Operations_Run = true;
		if (BurnCheck == true) {
			BurningBackground.Instance.Resume();
		}
		else if( GameData.Instance.SoundBGM == 1 && audio != null ) {
			audio.Play();
		}
	}
	private void GameStart () {
		GameReady.view(true);
	}

	private void GameRestart () {
	}
	#endregion
	/// <summary>
	/// Revives the run by hiding and re-viewing the player and the king, so fresh instances are
	/// fetched. It clears all spawned objects with a hit effect, resumes play, and charges the
	/// revival cost to the saved resources.
	/// </summary>
	public void GameRevival_02() {
		int loop = 0;
		if( player != null ) {
			Game02Player.view(false);
			player = null;
		}	
		if( G4_KingKong != null ) {
			Game02EnemyKing.view(false);
			G4_KingKong= null;
		}
		if( player == null ) {
			Game02Player.view(true);
			player = Game02Player.instance;
		}	
		if( G4_KingKong == null ) {
			Game02EnemyKing.view(true);
			G4_KingKong = Game02EnemyKing.instance;
		}
		G4_KingKong.Revival();
		G4_KingKongBGAni_0 = 0;
		G4_KingKongBGAni_1 = 0;
		G4_KingKongBGAni_2 = 0;
		G4_KingKongBGAni_3 = 0;
		G4_JumpScrollSum_0 = 0;
		
		player.init();
		player.isRevival = true;
		for (loop = 0; loop < 20; loop++) 
		{
			if( enemyObject[loop] != null )
			{
				// Destroy is deferred, so the slot still holds the object this frame and reads as
				// null afterwards, which frees it for G02_MakeObject_0.
				GameObject fxObj = Instantiate(Resources.Load("Prefabs/Effect_hit")) as GameObject;
                fxObj.transform.position = enemyObject[loop].transform.position;
                Destroy(enemyObject[loop]);
			}
		}
		
		RevivalCount_0 = 1;
		RevivalCount_1 = 30;
			
		Operations_Run = true;
		GameOverCheck = false;
		GameOverViewState = false;	
		
		// The saved diamond total is reduced by the diamonds counted so far in this run, before
		// the coin cost is taken and the data saved.
		GameData.Instance.MY_Diamond -= MHMain.Instance.GameNowDiamond;
		
		MHMain.Instance.CoinCheck = true;
		GameData.Instance.MY_Coin -= Constant.needForRevival;
		GameData.Instance.SaveResource();
		
		// CoinUseCount stops increasing at 10.
		if (GameData.Instance.CoinUseCount < 10)
			GameData.Instance.CoinUseCount++;
		if( GameData.Instance.SoundBGM == 1 && audio != null ) {
			audio.Play();
		}
        if (Constant.debug_mode)
        {
            Playtime.running = true;
        }
        Game02Background.Instance.resetLeftPixcel();
	}

	
	/******************************
	 *    
	 * void Init() 
	 * 
	 *    게임 데이터와 변수들을 초기화한다. 
	 *    
	 *****************************/    
    private void Init () {
		// GAME_STATE must be set here because CheckJump and Game02Process index GetCharGameCount
		// with GAME_STATE - GAME_02.
		InitBase();
		MHMain.Instance.GAME_STATE = Constant.GAME_02;

		GameOverCheck = false;
		
		player_AniCount_0 = 0;
		player_AniCount_1 = 0;
		// The player and the king are created only when missing, so after Restart nulls them this
		// call rebuilds them.
		if( player == null ) {
			Game02Player.view(true);
			player = Game02Player.instance;
		}	
		if( G4_KingKong == null ) {
			Game02EnemyKing.view(true);
			G4_KingKong = Game02EnemyKing.instance;
		}	
		if (HellModeCheck) {
			// 지옥 모드 전용 셋팅
			
		}
		// The UI is filled from the MHMain run values, so the scores shown are the carried-over
		// totals rather than zeros.
		Game02UIControl.Instance.SetDiaScore(MHMain.Instance.GameNowDiamond); 
		Game02UIControl.Instance.SetTotalScore(MHMain.Instance.GameNowScore);
		Game02UIControl.Instance.SetBurnGauge( BurnGauge, Constant.MAX_BURNGAUGE ); 

		
		GameOverViewState = false;	
		
		UseSpike = false;
		UseSpeedGauge = false;
		UseShield = false;
		playerJumpNum = 0;
		jumpWowNum = 0;
		
		ComboNum = 0;
		BurnCount_1  = 0;
		PinkDiamondCheck = false;
		
		Game02Background.Instance.resetLeftPixcel();
	}
	
	/// <summary>
	/// Fills only the first free slot. Kind 0 is a pot, 2 a sign, 3 Enemy02_Item and 4 Enemy02_Jem.
	/// Each starts below the bottom edge, at SC_Y + SC_H plus an offset, and gets a Move_Ypos
	/// speed. When all 20 slots are in use nothing is created.
	/// </summary>
	private void G02_MakeObject_0(int Kind) {		
		int	loop = 0;
		
		for (loop = 0; loop < 20; loop++) {
			if( enemyObject[loop] == null )
			{
				if( Kind == 0 ) 
				{
				
					enemyObject[loop] = Instantiate(Resources.Load("Prefabs/Game02/Pot")) as GameObject;
					enemy[loop] = enemyObject[loop].transform.Find("script").GetComponent<Game02Enemy>();
				}
				else if( Kind == 1) 
				{
					// For kind 1 the method returns at the first free slot without creating any
					// object.
					return;
				}
				else if( Kind == 2) 
				{				
					enemyObject[loop] = Instantiate(Resources.Load("Prefabs/Game02/Sign")) as GameObject;
					enemy[loop] = enemyObject[loop].transform.Find("script").GetComponent<Game02Enemy>();
				}
				else if( Kind == 3 )
				{
					enemyObject[loop] = Instantiate(Resources.Load("Prefabs/Game02/Enemy02_Item")) as GameObject;
					enemy[loop] = enemyObject[loop].transform.Find("script").GetComponent<Game02Enemy>();
				}
				else if( Kind == 4 )
				{
					enemyObject[loop] = Instantiate(Resources.Load("Prefabs/Game02/Enemy02_Jem")) as GameObject;
					enemy[loop] = enemyObject[loop].transform.Find("script").GetComponent<Game02Enemy>();
				}
				
				enemy[loop].Kind = Kind;
				switch (enemy[loop].Kind) { 
				case 0: 
					// The random offset is added to SC_X + 90, so results inside 0..SC_W-180 keep
					// the pot at least 90 units from either side.
					enemy[loop].SetPosition(SC_X + 90 + MiniUtils.MY_RandSpace_1(0, SC_W - 180), SC_Y + SC_H + 150);
					enemy[loop].Move_Ypos = 15;
					enemy[loop].AniCount_0 = 20;
					enemy[loop].SetWarning();
					break;
				case 1:
					if (MiniUtils.MY_RandSpace_1(0, 100) < 50) {
						enemy[loop].SetPosition(SC_X + 15, SC_Y - 600 - MiniUtils.MY_RandSpace_1(0, 300));
					}
					else {
						enemy[loop].SetPosition(SC_X + SC_W - 47, SC_Y - 600 - MiniUtils.MY_RandSpace_1(0, 300));
					}
					enemy[loop].Move_Ypos = 0;
					enemy[loop].AniCount_0 = 20;
					break;
				case 2:
					if (MiniUtils.MY_RandSpace_1(0, 100) > 50) {
						// Takes about an even chance between the two type ranges passed to
						// SetSignType. The AniCount_1 value read after that call picks the
						// horizontal half: 0, 3 and 5 use SC_C to the right margin, while 1, 2 and
						// 4 use SC_X + 225 to SC_C.
						enemy[loop].SetSignType(MiniUtils.MY_RandSpace_1(4, 4+2)); 
					}
					else {
						enemy[loop].SetSignType(MiniUtils.MY_RandSpace_1(0, 4)); 
					}
					if (enemy[loop].AniCount_1 == 0 || enemy[loop].AniCount_1 == 3 || enemy[loop].AniCount_1 == 5) {
						enemy[loop].SetPosition(MiniUtils.MY_RandSpace_1(SC_C,SC_X + SC_W - 249), SC_Y + SC_H + 90);
					}
					else if (enemy[loop].AniCount_1 == 1 || enemy[loop].AniCount_1 == 2 || enemy[loop].AniCount_1 == 4) {
						enemy[loop].SetPosition(MiniUtils.MY_RandSpace_1(SC_X + 225,SC_C), SC_Y + SC_H + 90);
					}
					enemy[loop].Move_Ypos = 10;
					enemy[loop].AniCount_0 = 0;
					break;
				case 3:
					enemy[loop].SetPosition(SC_X + 150 + MiniUtils.MY_RandSpace_1(0, SC_W - 300), SC_Y + SC_H + 90);
					enemy[loop].Move_Ypos = 15;
					break;
				case 4:
					enemy[loop].SetPosition(SC_X+90 + MiniUtils.MY_RandSpace_1(0, SC_W - 180), SC_Y + SC_H + 90);
					enemy[loop].Move_Ypos = 20;
					enemy[loop].AniCount_0 = 0;
					// Each gem made while PinkDiamondCheck is set counts PinkDiamondAniCount down,
					// and the gem that brings it to 0 becomes pink with AniCount_0 = 1. For
					// example, a count of 20 makes the 20th gem pink. A count of -1 only goes
					// further negative, so no gem turns pink.
					if (PinkDiamondCheck == true) {
						if (--PinkDiamondAniCount == 0) {
							enemy[loop].AniCount_0 = 1;
							
							PinkDiamondCheck = false;
							enemy[loop].ChangeDiaColor();
						}
					}
					break;
				}
				break;
			}
		}
	}

	private void Game02Process()
	{
		if( Operations_Run == true )
		{            						   
			int loop = 0;
			if( BurnCheck == false ) 
			{ 
				// Signs begin after 200 ticks. Each time the countdown runs out it reloads with 80
				// ticks before progress 800, falling by 5 per band to 60 ticks at 12000 and above.
				// At 0.1 seconds per tick that is roughly 8 down to 6 seconds.
				if (player_AniCount_1 > 200) {
					if (--G4_EnemyMakeCount[0] <= 0x00) {
						if (player_AniCount_1 < 800) {
							G4_EnemyMakeCount[0] = 80 - 0;
						}
						else if (player_AniCount_1 < 2000) {
							G4_EnemyMakeCount[0] = 80 - 5;
						}
						else if (player_AniCount_1 < 5000) {
							G4_EnemyMakeCount[0] = 80 - 10;
						}
						else if (player_AniCount_1 < 12000) {
							G4_EnemyMakeCount[0] = 80 - 15;
						}
						else {
							G4_EnemyMakeCount[0] = 80 - 20;							
						}
						G02_MakeObject_0(2);
					}
				}	
				// 아이템 생성 조건
				if (player_AniCount_1 < 400) {
					G4_EnemyMakeCount[1] = 0x0;
				}
				else if (player_AniCount_1 < 800 && G4_EnemyMakeCount[1] > 3000) {
					G4_EnemyMakeCount[1] = 0;
					G02_MakeObject_0(0);
				}
				else if (player_AniCount_1 < 1500 && G4_EnemyMakeCount[1] > 2800) {
					G4_EnemyMakeCount[1] = 0;
					G02_MakeObject_0(0);
				}
				else if (player_AniCount_1 < 3000 && G4_EnemyMakeCount[1] > 2600) {
					G4_EnemyMakeCount[1] = 0;
					G02_MakeObject_0(0);
				}
				else if (player_AniCount_1 < 8000 && G4_EnemyMakeCount[1] > 2400) {
					G4_EnemyMakeCount[1] = 0;
					G02_MakeObject_0(0);
				}
				else if (player_AniCount_1 < 12000 && G4_EnemyMakeCount[1] > 2200) {
					G4_EnemyMakeCount[1] = 0;
					G02_MakeObject_0(0);
				}	
				else if (player_AniCount_1 >= 12000 && G4_EnemyMakeCount[1] > 2000) {
					G4_EnemyMakeCount[1] = 0;
					G02_MakeObject_0(0);
				}
				// 폭탄 생성 조건
				if (player_AniCount_1 < 800) {
					G4_EnemyMakeCount[2] = 0;
				}
				else if (player_AniCount_1 < 1500 && G4_EnemyMakeCount[2] > 2500) {
					G4_EnemyMakeCount[2] = 0;
					G02_MakeObject_0(1);
				}
				else if (player_AniCount_1 < 3000 && G4_EnemyMakeCount[2] > 2200) {
					G4_EnemyMakeCount[2] = 0;
					G02_MakeObject_0(1);
				}
				else if (player_AniCount_1 < 8000 && G4_EnemyMakeCount[2] > 1900) {
					G4_EnemyMakeCount[2] = 0;
					G02_MakeObject_0(1);
				}
				else if (player_AniCount_1 < 12000 && G4_EnemyMakeCount[2] > 1700) {
					G4_EnemyMakeCount[2] = 0;
					G02_MakeObject_0(1);
				}	
				else if (player_AniCount_1 >= 12000 && G4_EnemyMakeCount[2] > 1500 ) {
					G4_EnemyMakeCount[2] = 0;
					G02_MakeObject_0(1);
				}
                // Items have no progress gate. They spawn whenever the accumulated distance
                // exceeds burningItemCount × 100.
                if (G4_EnemyMakeCount[3] > burningItemCount * 100)
                { 
                    G4_EnemyMakeCount[3] = 0;
                    G02_MakeObject_0(3);
                }
			}
			else 
			{
                // In burning mode a gem spawn is attempted on every tick.
                G02_MakeObject_0(4);
			}				
			// When the game ends, an open combo is closed with the same level-9 reward check that
			// CheckJump uses.
			if( GameOverCheck == true ) {
				player_AniCount_0 = 0;
				if( ComboNum > 1 )
				{
					if((ComboNum - 1) >= 9)
					{
						GetCharGameCount[(MHMain.Instance.GAME_STATE-Constant.GAME_02)] = true;
					}
				}
				ComboNum = 0;
				ComboNowScore = 0;
				// 게임끝
			}			
			if( BurnCheck == false ) {

				if (++player_AniCount_1 >= (12000)) {
					player_AniCount_1 = (12000);
				} 
			}
			else if (BurnCheck == true) {
                // BurnCount_0 values 0 to 2 form the burn intro. Clearing Operations_Run makes
                // later ticks skip this whole block while it stays false, so the intro setup runs
                // once.
                G4_KingKong.SetBurnMode();

                switch (BurnCount_0)
                {
                    // 불타는 연출 S
                    case 0:
                    case 1:
                    case 2:

                        if (Operations_Run == true)
                        {
							ChangeBackground(true);

                            Operations_Run = false;
                            StartBurnEffect();
                            // PinkDiamondAniCount is -1 unless a roughly 50% roll picks a count
                            // from MY_RandSpace(20, 30) for the gem countdown in G02_MakeObject_0.
                            if (PinkDiamondCheck == true) {
                                PinkDiamondAniCount = -1;
                                if (MiniUtils.MY_RandSpace(0, 100) <= 50) {
                                    PinkDiamondAniCount = MiniUtils.MY_RandSpace(20, 30);
                                }
                            }
                            for (loop = 0; loop < 20; loop++)
                            {
                                if (enemyObject[loop] != null)
                                {
                                    GameObject fxObj = Instantiate(Resources.Load("Prefabs/Effect_hit")) as GameObject;
                                    fxObj.transform.position = enemyObject[loop].transform.position;
                                    Destroy(enemyObject[loop]);
                                }
                            }
                            G4_KingKong.ScrollCheck = false;
                            if (player.CheckPoint == 2) {
                                player.Move_Xpos = 50;
                            }
                            GameOverCheck = false;
                            player.ViewCheck = true;
                            // The king is raised 20 units, and SetPosition applies the new Ypos.
                            G4_KingKong.Ypos -= 20;
                            G4_KingKong.SetPosition(G4_KingKong.Xpos, G4_KingKong.Ypos);
                            ResetCamera();
                            Game02Background.Instance.resetLeftPixcel();
                        }
                        break;
                    // 불타는 연출 E

                    // 본 게임 S
                    case 100:
                        GameScoreSum(1);
                        if (--BurnGaugeEx <= 0) {
                            if (Game_Count_0 % 1 == 0) {

                                if ((BurnGauge -= 1.0f) <= 0) {
                                    BurnGauge = 0;
                                    BurnCheck = false;
                                    BurnCount_0 = 0;

                                    for (loop = 0; loop < 20; loop++)
                                    {
                                        if ( enemyObject[loop] != null)
                                        {
                                            GameObject fxObj = Instantiate(Resources.Load("Prefabs/Effect_hit")) as GameObject;
                                            fxObj.transform.position = enemyObject[loop].transform.position;
                                            Destroy(enemyObject[loop]);
                                        }
                                    }

                                    G4_KingKong.ReSetData();
                                    G4_JumpScrollSum_0 = 0;
                                    MY_SoundStop();
                                    
                                    ChangeBackground(false);
                                }
                            }
                        }
						
                        Game02UIControl.Instance.SetBurnGauge( BurnGauge, Constant.MAX_BURNGAUGE ); 
                        break;
                    // 본 게임 E
                }
                
           }
		}
		
       // Called on every tick, even while Operations_Run is false.
       DrawBurning_Zoom();

		// The first tick after the ready sequence starts play: the player jumps, the king moves,
		// and the BGM begins.
		if (GameReadyCheck == true) {
			GameGo.view(false);
			
			Operations_Run = true;
			GameReadyCheck = false;
			
			player.StartJump();
			G4_KingKong.Play();
			
			if( GameData.Instance.SoundBGM == 1 && audio != null ) {
			audio.Play();
			}		
            if (Constant.debug_mode)
            {
                Playtime.resetPlaytime();
            }
		}
		// The popup waits until GameOverAni is false, since SetGameOver sets it true. The jump
		// counts are then submitted to the mission checks, and the popup opens once.
		if(GameOverCheck == true && Operations_Run == false && GameOverAni == false && GameOverViewState == false) 
		{
			G4_KingKong.SetPause();
			GameData.Instance.CheckMissionClear(Mission.Stunt_Master, playerJumpNum);
			GameData.Instance.CheckMissionClear(Mission.Timing_Master, jumpWowNum);
			
			GameOver.view(true);
			GameOverViewState = true;			
						
			if( GameData.Instance.SoundBGM == 1 && audio != null ) {
				audio.Stop();
			}
           

            if (Constant.debug_mode)
            {
                Playtime.running = false;
            }
		}
		else if(GameOverCheck == true && Operations_Run == false ) 
		{
			if( player != null ) {
				Game02Player.view(false);
				player = null;
			}			
		}
	}
	
	
	public void SetPlayerJump () {
		if (player) {
			player.ReJump0(); 
		}
	}
	
	public bool IsSlide() 
	{
		if (player) {
			return player.IsSlide();
		}
		return false;
	}
	
	/// <summary>
	/// Destroying an empty slot is harmless in Unity. All 20 slots, the player and the king are
	/// cleared before StartInit, so Init recreates them.
	/// </summary>
	public void Restart() {
		if( player != null ) {
			Game02Player.view(false);
			player = null;
		}
		
		for (int loop = 0; loop < 20; loop++) {
			Destroy(enemyObject[loop]);
			enemyObject[loop] = null;
			enemy[loop] = null;
		}
		
		if( G4_KingKong != null ) {
			Game02EnemyKing.view(false);
			G4_KingKong = null;
		}
		
		MHMain.Instance.CoinCheck = false;
		
		StartInit();
	}
	
	
	/// <summary>
	/// Converts scroll distance into score in steps of 10. For example, distance 40 adds 13 to a
	/// carried 5, giving 18, which scores 1 and keeps 8. The same call adds 20 to each distance
	/// spawn counter. In burning mode every call scores exactly 1.
	/// </summary>
	public void	AddScroe(int distance)
	{
		if( BurnCheck == false ) 
		{		
			G4_JumpScrollSum_0 +=  distance/3;
			GameScoreSum(G4_JumpScrollSum_0/10);
			G4_JumpScrollSum_0 = G4_JumpScrollSum_0 % 10;
			G4_EnemyMakeCount[1] += distance/2;
			G4_EnemyMakeCount[2] += distance/2;
			G4_EnemyMakeCount[3] += distance/2;
		}
		else
		{
			GameScoreSum(1);
		}
	}
	
	/// <summary>
	/// Positions the burn effect 5 units nearer the camera on z than the player, keeping the
	/// prefab's x and y.
	/// </summary>
	public void	StartBurnEffect()
	{
		GameObject burnEffect = Instantiate(Resources.Load("Prefabs/Burning")) as GameObject;
		burnEffect.transform.position = new Vector3(burnEffect.transform.position.x, burnEffect.transform.position.y, 
									player.transform.position.z-5);
	}
	
	/// <summary>
	/// Swaps the burning background in or out and stops or restarts the BGM to match, when BGM is
	/// enabled.
	/// </summary>
	public void	ChangeBackground(bool bBurn)
	{
		if( bBurn )
		{		
			if( GameData.Instance.SoundBGM == 1 && audio != null ) {
				audio.Stop();
			}
			
			BurningBackground.view(true);
			
		}
		else
		{
			BurningBackground.view(false);
			if( GameData.Instance.SoundBGM == 1 && audio != null ) {
				audio.Play();
			}		 
		}
	}
	
	/// <summary>
	/// Grades a jump by angle. Below 50 adds no burn points, below 90 adds 1, and 90 or more is a
	/// Wow that adds 2. A Wow chain adds comboRate on each Wow after the first and scores 10 ×
	/// (ComboNum − 1). With comboRate 0, the second Wow scores 10 and the third 20. Any non-Wow
	/// jump closes the combo. Nothing is graded in burning mode.
	/// </summary>
	public void	CheckJump(int angle)
	{
		if( BurnCheck == false) 
		{
			bool	combiCheck = false;
			if (angle < 50) {
				showJumpResult(1); 
				player_AniCount_0 = 1;
                BurnPointSum(0.0f);
            }
			else if (angle < 90) {
				showJumpResult(2);
				player_AniCount_0 = 1;
                BurnPointSum(1.0f);
                player_AniCount_0 = 0;
			}
			else {  // Wow
				showJumpResult(3);
				player_AniCount_0 = 0;
                BurnPointSum(2.0f);
				combiCheck = true;
				if (++ComboNum > 1) {
					ComboNum += comboRate;
					MakeAniCombo( Vector3.zero , ComboNum-1); // 라인 콤보의 숫자연출
				}
				if( ComboNum > 1 )
				{
					GameScoreSum(10 * (ComboNum-1));
				}
			}			
			if( combiCheck == false )
			{
				player_AniCount_0 = 0;
				if( ComboNum > 1 )
				{
					// A combo of 9 or more levels, counting from the second Wow, unlocks the
					// reward flag for this game, indexed by GAME_STATE - GAME_02, which is 0 here.
					if((ComboNum - 1) >= 9)
					{
						GetCharGameCount[(MHMain.Instance.GAME_STATE-Constant.GAME_02)] = true;
					}
				}
				ComboNum = 0;
				ComboNowScore = 0;
			}
		}	
	}
	private void showJumpResult(int result)
	{
		Game02Judge.view(true);
		Game02Judge.instance.SetAnimaition(result, player.GetPosition());
	}
	
	/// <summary>
	/// Only acts in burning mode. A pink gem, marked with AniCount_0 == 1, is worth PINK_DIA_NUM
	/// diamonds and any other gem is worth 1; the collected enemy is then hidden.
	/// </summary>
	public void	AddCombo(Game02Enemy colEnemy)
	{
		if( BurnCheck == false) {
			return ;
		}
		if( colEnemy.AniCount_0 == 1 ) {
			MHMain.Instance.GameNowDiamond += Constant.PINK_DIA_NUM;
			SetPinkDiaEffect(colEnemy.Xpos,colEnemy.Ypos);
		}
		else {
			MHMain.Instance.GameNowDiamond += 1;
		}
		
		Game02UIControl.Instance.SetDiaScore(MHMain.Instance.GameNowDiamond);
		
		colEnemy.ViewCheck = false;
	}
	
	/// <summary>
	/// Stops the tick body and flags the end animation. Game02Process shows GameOver only after
	/// GameOverAni is cleared.
	/// </summary>
	public void	SetGameOver(bool bGameOver)
	{
		GameOverCheck = bGameOver;
		GameOverAni = true;
		Operations_Run = false;
	}
	
	public void ShakeCamera()
	{
		// The camera is reset to the captured position first, so repeated shakes do not drift.
		// Random.Range with ints excludes the upper bound, so each axis moves by −10, 0 or 10.
		Camera cam = Camera.mainCamera;
		cam.transform.position = orgCamPosition;
		cam.transform.position = new Vector3(cam.transform.position.x + Random.Range(-1,2)*10,
											 cam.transform.position.y + Random.Range(-1,2)*10,
											 cam.transform.position.z);
	}
	
	public void ResetCamera()
	{
		Camera cam = Camera.mainCamera;
		cam.transform.position = orgCamPosition;
	}
	
	void OnApplicationPause(bool pauseStatus) {
		// When the app goes to the background during active play with no game over, result or item
		// screen open, the game is paused through the same button path as Escape.
		if( pauseStatus == true && GameOver.instance == null && GameResult.instance == null && UIGame02Item.Instance == null && Operations_Run == true ) 
		{
			DebugMsg.Log("OnApplicationPause");
			Game02UIControl.Instance.ButtonPause();
		}		
	}

	void OnGUI () {
		
		
		
	}
}
