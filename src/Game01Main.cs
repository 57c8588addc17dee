/*
 * Runs one play session of this game: keeps up to 20 enemy objects, advances game logic in ticks,
 * scores catches and moves into and out of burn mode. Update adds up frame time and calls
 * Game01Process about every 0.1 s. Each tick Game01Process calls CreateEnemy, which asks
 * G01_MakeObject_0 to fill a free slot of the parallel enemyObject/enemy arrays. AddCombo scores a
 * caught object and sets its ViewCheck to false, and Update then destroys it. Operations_Run,
 * BurnCheck/BurnCount_0, player.AniCount_1 (distance) and three spawn counters carry the state
 * between these methods, and StartInit must run before any tick.
 */
using UnityEngine;
using solvilor;


public class Game01Main : GameBase
{
	/// <summary>
	/// Number of rows in Enemy_Frequency_Low/High and the length of G1_EnemyMakeCount;
	/// CreateEnemy's index i is both the row and, for most rows, the Kind that gets spawned.
	/// </summary>
	private const int G1_ENEMY_MAKE_NUM	= 6;
	/// <summary>
	/// The UP_POS values are the first argument to MY_RandSpace when a spawn's height above SC_Y is
	/// picked; the second argument is a literal in G01_MakeObject_0.
	/// </summary>
	private const int G1_ENEMY_UP_POS_0	= 600;
	private const int G1_ENEMY_DO_POS_0	= 450;
	private const int G1_ENEMY_UP_POS_1	= 430;
	private const int G1_ENEMY_DO_POS_1	= 390;
	private const int G1_ENEMY_UP_POS_2	= 300;
	private const int G1_ENEMY_DO_POS_2	= 200;


	public int KeyType = 1;

	/// <summary>
	/// Parallel slot arrays: enemy[i] is the Game01Enemy found on the "script" child of
	/// enemyObject[i]. A slot is free when enemyObject[i] is null, and every loop here assumes 20
	/// slots.
	/// </summary>
	public GameObject[] enemyObject = new GameObject[20];
	public Game01Enemy[] enemy = new Game01Enemy[20];
	
	public Game01Player player;

	/// <summary>
	/// Per-row countdowns in ticks. init allocates them as zeros, so on the first CreateEnemy tick
	/// every row drops to -1 and spawns at once.
	/// </summary>
	public int[] G1_EnemyMakeCount;
	private int nCreateType = -1;
	
	
	/// <summary>
	/// Row i holds the two bounds passed to MY_RandSpace for row i's next countdown. The High table
	/// is used while UseFishRush is set and has smaller first bounds for rows 0 to 2. Row 4 is
	/// never read, because its branch just zeroes the countdown.
	/// </summary>
	int [,] Enemy_Frequency_Low = new int [,]{ {10,15}, {7,12}, {6,11}, {7,12}, {0,0}, {20,30} };
	int [,] Enemy_Frequency_High = new int [,]{ {5,15}, {6,12}, {5,11}, {7,12}, {0,0} ,{20,30} };
	
	private bool G01_GameFlyAniCount;
	
	/// <summary>
	/// Spawns since the last hook (0), puffer (1) and kind 9 (3). Every successful spawn adds 1 to
	/// all three, and spawning the matching kind zeroes its own counter first, so right after a
	/// hook spawn the hook counter reads 1.
	/// </summary>
	public int G01_MakeObjectCount_0;
	public int G01_MakeObjectCount_1;
	public int G01_MakeObjectCount_3;
	
	private GameObject enemyTest0;
	private GameObject enemyTest1;
	
	private GameObject objGameOver;
	

	
	// Item acquire
	private bool UseBigFish;
	/// <summary>
	/// Set from MHMain.Instance.useItemState in init and cleared by ResetItem on revival.
	/// </summary>
	private bool UseFishRush;
	private bool UseMonkFish;
	
	/// <summary>
	/// Seconds accumulated since the last logic tick.
	/// </summary>
	private float currTime;
	
	/// <summary>
	/// Catch counts passed to the mission checks at game over.
	/// </summary>
	private int FishNum;
	private int DeepSeeFishNum;

    public static Game01Main instance = null;

    void Awake()
    {
        instance = FindObjectOfType(typeof(Game01Main)) as Game01Main;
    }

	// Use this for initialization
	void Start ()
	{
		StartInit();
	}
	
	private void StartInit()
	{
		// The hero stays paused until Game01Process sees GameReadyCheck and calls Resume and
		// FirstJump.
		GameObject heroObj  = Instantiate( Resources.Load( "Prefabs/Game01/Hero"  ) ) as GameObject;
        player = heroObj.GetComponent<Game01Player>();
        player.Pause();
		
		DebugMsg.Log(player);
		
		// Must be set before init, which indexes Research_NowLevel with GAME_STATE-GAME_01.
		MHMain.Instance.GAME_STATE = Constant.GAME_01;

		InitBase();
		
		init();
		
		Game01UIControl.Instance.SetDiaScore(MHMain.Instance.GameNowDiamond);
		Game01UIControl.Instance.SetTotalScore(MHMain.Instance.GameNowScore);
		Game01UIControl.Instance.SetBurnGauge(BurnGauge, Constant.MAX_BURNGAUGE);
		
		GameData.Instance.isPlayGame[0] = true;
		
		BurningBackground.view(false);
	}


	void OnGUI ()
	{
	}
	
	// Update is called once per frame
	void Update ()
	{
		// Time piles up until it passes 0.1 s, then one tick runs and the remainder is dropped. At
		// about 0.033 s per frame the fourth frame triggers, giving roughly 7.5 ticks per second,
		// and a slow frame never runs more than one tick. All tick counts in this class (combo
		// timer, burn gauge, revival) are in these ticks.
		currTime += Time.deltaTime;
		
		if (currTime > 0.1) {
			
			Game01Process();
			
			currTime = 0;
		}
		
		// Escape opens the pause menu only during active play, and only when no pause menu or GCM
		// popup is already up.
		if( Input.GetKeyDown(KeyCode.Escape)
			 // 게임이 일시정지가 아닌 상태
			&& GamePauseMenu.instance == null
			&& Operations_Run == true 
			&& UIPopup_GCM.Instance == null)
		{
			Game01UIControl.Instance.ButtonPause();
		}
		
		// 남아 있던 몬스터 선멸
		
		for( int i = 0 ; i < 20 ; i++ )
		{
			// Slots whose enemy has ViewCheck false, such as those AddCombo just caught, are
			// destroyed and freed every frame. This is how G01_MakeObject_0 finds free slots
			// again.
			if( enemy[i] != null && enemy[i].ViewCheck == false )
			{
				Destroy( enemyObject[i] );
				
				enemyObject[i] = null;
				enemy[i] = null;
			}
		}
	}
	
	/// <summary>
	/// Sets up a run: screen bounds from the camera, opening enemies, player stats, item flags and
	/// counters. StartInit calls it after InitBase, with the hero already created.
	/// </summary>
	public void init()
	{
	
		G1_EnemyMakeCount = new int[G1_ENEMY_MAKE_NUM];
		
		int i,j;
		
		// The viewport corners (0,0) and (1,1) at z 0 give the visible world rectangle. SC_X/SC_Y
		// are its lower-left corner and SC_W/SC_H its size, truncated to int.
		Camera mainCamera = Camera.mainCamera;
		Vector3 cameraTop		= mainCamera.ViewportToWorldPoint(new Vector3(1,1,0));
		Vector3 cameraBottom = mainCamera.ViewportToWorldPoint(new Vector3(0,0,0));
		
		// SC_X,SC_Y,SC_W,SC_H 설정
		SC_X = (int)cameraBottom.x;
		SC_W = (int)(cameraTop.x - cameraBottom.x);
		
		SC_Y = (int)cameraBottom.y;
		SC_H = (int)(cameraTop.y - cameraBottom.y);
		
		SC_C = 0;
		SC_M = 0;
		
		DebugMsg.Log( "SC_X(" + SC_X + "), SC_Y(" + SC_Y + "), SC_W(" + SC_W + "), SC_H(" + SC_H + ")" );

		// 몬스터를 생성한다. - Start
		i = 0;
		// Nine opening spawns, three each of kinds 0, 1 and 2. With an empty array they land in
		// slots 0 to 8 in order, which the positioning loop below relies on.
		for( ; i < 3 ; i ++ )
		{
			for( j = 0 ; j < 3 ; j++ )
			{
				G01_MakeObject_0(j);
			}
		}
		
		i = 0;
		for( ; i < 9 ; i ++ )
		{
			// G01_MakeObject_0 places new spawns past the right edge; this loop pulls the opening
			// nine back by a MY_RandSpace(SC_W/2, SC_W) offset from the left edge.
			int Xtmp = MiniUtils.MY_RandSpace( SC_W/2, SC_W);
			
			enemy[i].Xpos = SC_X + Xtmp;
			
			enemyObject[i].transform.position = new Vector3( enemy[i].Xpos , enemy[i].Ypos , enemyObject[i].transform.position.z );
		}
		
		
		// Slot 1 is then moved to x SC_C and 60 below SC_M, both of which were zeroed above.
		enemy[1].Xpos = SC_C;
		enemy[1].Ypos = SC_M - 60;
		enemyObject[1].transform.position = new Vector3( enemy[1].Xpos , enemy[1].Ypos , enemyObject[1].transform.position.z );
		
		// 몬스터를 생성한다. - End
		
		
		GameCharIndex = GameData.Instance.MY_CharIdex;
		// Player.
		player.init();
		// GAME_STATE is set to GAME_01 in StartInit, so GAME_STATE-GAME_01 indexes this game's entry (0).
		player.Kind = GameData.Instance.Research_NowLevel[MHMain.Instance.GAME_STATE-Constant.GAME_01];
		
		G01_GameFlyAniCount = false;
		
		G01_MakeObjectCount_0 = 0;
		G01_MakeObjectCount_1 = 0;
		G01_MakeObjectCount_3 = 0;
		
		// Hell mode starts the distance at 5000, which selects faster fish and denser hooks,
		// puffers and urchins from the first tick.
		if( HellModeCheck == true )
		{
			player.AniCount_1 = 5000;
		}
		
		// The game itself starts only when Game01Process sees GameReadyCheck set.
		if( GameReadyCheck == false )
		{
			GameReady.view(true);
			
		}
		
		// Use Item.
		UseBigFish = false;
		UseFishRush = false;
		UseMonkFish = false;
		
		// Item 0 turns on both bigger fish and the High frequency table, item 1 enables kind 5
		// spawns, and item 2 sets player HP to 1.
		if( MHMain.Instance.useItemState[0] == true )
		{
			UseBigFish = true;
			UseFishRush = true;
			
		}
		
		if( MHMain.Instance.useItemState[1] == true )
		{
			UseMonkFish = true;
			
		}
		
		if( MHMain.Instance.useItemState[2] == true )
		{
			player.Hp = 1;
			
		}
		
		FishNum = 0;
		DeepSeeFishNum = 0;
	
		
		ComboNum = 0;
		
		BurnCount_1 = 0;
		
		PinkDiamondCheck = false;
		
		Game01Background.Instance.resetLeftPixcel();
	}
	
	/// <summary>
	/// Fills the first free slot of the 20 with a new enemy of the given Kind, choosing its prefab,
	/// start position, speed and counters by Kind. If every slot is taken, nothing is made and no
	/// counter moves. Kinds 3 and 4 share the prefabs of 1 and 2, and any Kind outside 0 to 10 gets
	/// the plain Enemy prefab.
	/// </summary>
	void G01_MakeObject_0( int Kind )
	{
		int i=0,j=0;
		
		i = 0;
		for( ; i < 20 ; i ++ )
		{
			if( enemyObject[i] == null )
			{
				if( Kind == 0 )	{ enemyObject[i] = Instantiate( Resources.Load( "Prefabs/Game01/Enemy_Middle"  ) ) as GameObject;			enemy[i] = (Game01Enemy)enemyObject[i].transform.Find("script").GetComponent(typeof(Game01Enemy));	}
				else if( Kind == 1 || Kind == 3 )	{ enemyObject[i] = Instantiate( Resources.Load( "Prefabs/Game01/Enemy_Small"  ) ) as GameObject;			enemy[i] = (Game01Enemy)enemyObject[i].transform.Find("script").GetComponent(typeof(Game01Enemy));	}
				else if( Kind == 2 || Kind == 4 )	{ enemyObject[i] = Instantiate( Resources.Load( "Prefabs/Game01/Enemy"  ) ) as GameObject;					enemy[i] = (Game01Enemy)enemyObject[i].transform.Find("script").GetComponent(typeof(Game01Enemy));	}
				else if( Kind == 5 ) { enemyObject[i] = Instantiate( Resources.Load( "Prefabs/Game01/Enemy_Deepseafish"  ) ) as GameObject;					enemy[i] = (Game01Enemy)enemyObject[i].transform.Find("script").GetComponent(typeof(Game01Enemy));	}
				else if( Kind == 6 ) { enemyObject[i] = Instantiate( Resources.Load( "Prefabs/Game01/Enemy_Puffer"  ) ) as GameObject; 						enemy[i] = (Game01Enemy)enemyObject[i].transform.Find("script").GetComponent(typeof(Game01Enemy));	}
				else if( Kind == 7 ) { enemyObject[i] = Instantiate( Resources.Load( "Prefabs/Game01/Enemy_seaurchin"  ) ) as GameObject; 					enemy[i] = (Game01Enemy)enemyObject[i].transform.Find("script").GetComponent(typeof(Game01Enemy));	}
				else if( Kind == 8 ) { enemyObject[i] = Instantiate( Resources.Load( "Prefabs/Game01/Enemy_Hook"  ) ) as GameObject; 							enemy[i] = (Game01Enemy)enemyObject[i].transform.Find("script").GetComponent(typeof(Game01Enemy));	}
				else if( Kind == 9 ) { enemyObject[i] = Instantiate( Resources.Load( "Prefabs/Game01/Enemy_Item"  ) ) as GameObject; 						enemy[i] = (Game01Enemy)enemyObject[i].transform.Find("script").GetComponent(typeof(Game01Enemy));	}
				else if( Kind == 10 ) { enemyObject[i] = Instantiate( Resources.Load( "Prefabs/Game01/Enemy_Jem"  ) ) as GameObject; 						enemy[i] = (Game01Enemy)enemyObject[i].transform.Find("script").GetComponent(typeof(Game01Enemy));	}
				else					{ enemyObject[i] = Instantiate( Resources.Load( "Prefabs/Game01/Enemy"  ) ) as GameObject;					enemy[i] = (Game01Enemy)enemyObject[i].transform.Find("script").GetComponent(typeof(Game01Enemy));	}
				
				if( enemyObject[i] != null && enemy[i] != null )
				{
					enemy[i].ViewCheck = true;
					enemy[i].SetTargetObject(null);
					
					enemy[i].Angle = 0;
					
					// Default start is 40 units past the right edge plus MY_RandSpace(0,20); kind
					// 8 replaces this X below.
					enemy[i].Xpos = SC_X + SC_W + 40 + MiniUtils.MY_RandSpace(0,20);
					
					enemy[i].Kind = Kind;
					
					if( enemy[i].Kind == 0 )
					{
						enemy[i].Ypos = SC_Y + MiniUtils.MY_RandSpace( G1_ENEMY_UP_POS_0, 418 );
						enemy[i].FaceType = MiniUtils.MY_RandSpace(0,6);
					}
					else if( enemy[i].Kind == 1 || enemy[i].Kind == 3 )
					{
						enemy[i].Ypos = SC_Y + MiniUtils.MY_RandSpace( G1_ENEMY_UP_POS_1, 354 );
						enemy[i].FaceType = MiniUtils.MY_RandSpace(0,6);
					}
					else if( enemy[i].Kind == 2 || enemy[i].Kind == 4 )
					{
						enemy[i].Ypos = SC_Y + MiniUtils.MY_RandSpace( G1_ENEMY_UP_POS_2, 150 );
						enemy[i].FaceType = MiniUtils.MY_RandSpace(0,6);
					}
					else if( enemy[i].Kind == 5 )
					{
						// Kind 5 sits at a fixed height, 60 above the bottom edge, with speed 1.
						enemy[i].Ypos = SC_Y + 60;
						enemy[i].Speed = 1;
						
						enemy[i].AniCount_0 = 0;
						enemy[i].AniCount_1 = 0;
					}
					else if( enemy[i].Kind == 6 )
					{
						enemy[i].Ypos = SC_Y + MiniUtils.MY_RandSpace( G1_ENEMY_UP_POS_0, 354 );
						enemy[i].Speed = MiniUtils.MY_RandSpace( 2 , 6 );
						enemy[i].CheckPoint = MiniUtils.MY_RandSpace( 75 , 100 );
						enemy[i].FaceType = 0;
						
						enemy[i].AniCount_0 = 0;
						enemy[i].AniCount_1 = 0;
						
						// Zeroed before the shared increments below, so the puffer counter
						// restarts at 1.
						G01_MakeObjectCount_1 = 0;
					}
					else if( enemy[i].Kind == 7 )
					{
						enemy[i].Ypos = SC_Y + 25;
						
						enemy[i].Speed = MiniUtils.MY_RandSpace( 1 , 3 );
						enemy[i].CheckPoint = 0;
						
						// For kind 7, AniCount_0 holds an X position inside the screen, at least
						// 30 in from the left edge.
						enemy[i].AniCount_0 = SC_X + MiniUtils.MY_RandSpace( 30 , SC_W-60 );
						enemy[i].AniCount_1 = 0;
					}
					else if( enemy[i].Kind == 8 )
					{ // X랜덤 혹 뿌리기.
						// Hooks drop from 20 above the top edge at a random X inside the screen,
						// instead of entering from the right.
						enemy[i].Xpos = SC_X + 30 + MiniUtils.MY_RandSpace( 0 , SC_W-60 );
						
						enemy[i].Ypos = SC_Y + SC_H + 20;
						
						enemy[i].AniCount_0 = 0;
						enemy[i].AniCount_1 = 0;
						
						G01_MakeObjectCount_0 = 0;
					}
					else if( enemy[i].Kind == 9 )
					{
						
						enemy[i].Ypos = SC_Y + MiniUtils.MY_RandSpace( G1_ENEMY_UP_POS_0, 150 );
						
						enemy[i].AniCount_0 = 0;
						enemy[i].AniCount_1 = 0;
						enemy[i].Speed = MiniUtils.MY_RandSpace( 1, 3 );
						
						G01_MakeObjectCount_3 = 0;
					}
					else if( enemy[i].Kind == 10 )
					{
						enemy[i].Ypos = SC_Y + MiniUtils.MY_RandSpace( 680, 170 );
						
						enemy[i].AniCount_0 = 0;
						enemy[i].AniCount_1 = 0;
						enemy[i].Speed = MiniUtils.MY_RandSpace( 15, 20 );
						
						enemy[i].FaceType = 0;
						
						// Pink
						if( PinkDiamondCheck == true )
						{
							// Each jem made while PinkDiamondCheck is set lowers
							// PinkDiamondAniCount, and the jem that brings it to exactly 0 becomes
							// pink (AniCount_0 1, FaceType 1). AddCombo pays that jem out as
							// PINK_DIA_NUM diamonds. A count of -1 never reaches 0, so no pink jem
							// appears.
							PinkDiamondAniCount--;
							
							if( PinkDiamondAniCount == 0 )
							{
								enemy[i].AniCount_0 = 1;
								
								PinkDiamondCheck = false;
								
								enemy[i].FaceType = 1;
							}
						}
					}
					
					enemyObject[i].transform.position = new Vector3( enemy[i].Xpos , enemy[i].Ypos , enemyObject[i].transform.position.z );
					
					// Kinds 0 to 4 get their speed from the distance: the first table entry at or
					// above player.AniCount_1 picks j, and speed is MY_RandSpace(1+j,3+j) halved,
					// with a floor of 1.5. At distance 250 the first such entry is 300, at j 2,
					// giving MY_RandSpace(3,5)*0.5. The MY_RandSpace(5,8) value stays only if the
					// distance is above 12000.
					if( enemy[i].Kind >= 0 && enemy[i].Kind <= 4 )
					{
						enemy[i].Speed = MiniUtils.MY_RandSpace( 5 , 8 );
						int [] useSpeedStandard = new int[]{ 100 , 200 , 300 , 400 , 600 , 800 , 1100 , 1500 , 2000 , 3000 , 5000 , 8000 , 12000 , 12000 };
						
						
						j = 0;
						for( ; j < 14 ; j++ )
						{
							if( player.AniCount_1 <= useSpeedStandard[j] )
							{
								enemy[i].Speed = Mathf.Max(MiniUtils.MY_RandSpace( 1+j , 3+j )*0.5f, 1.5f );
								break;
							}
						}
						
						enemy[i].CheckPoint = MiniUtils.MY_RandSpace( 0 , 4 );
						
						enemy[i].AniCount_1 = 0;
					}
					
					G01_MakeObjectCount_0 ++;
					G01_MakeObjectCount_1 ++;
					G01_MakeObjectCount_3 ++;
					
					break;
				}
			}
		}
	}

	/// <summary>
	/// One logic tick. It ends the run if the player died; otherwise, while running, it spawns,
	/// runs the combo timer and advances either the distance or the burn state. The revival hold
	/// and the ready check run even while Operations_Run is false.
	/// </summary>
	public void Game01Process() {

		int i,j;
		
		// Game over fires once, because Pause clears Operations_Run.
		if( player.GetDie() == true && Operations_Run == true )
		{
				// GameOver 이벤트.
				DebugMsg.Log("GameOver.view(true);");
	
				Pause();
				
				GameData.Instance.CheckMissionClear( Mission.Fish_Collector, FishNum );
				GameData.Instance.CheckMissionClear( Mission.DeepSea_Diver, DeepSeeFishNum );
				GameOver.view(true);			
				
				if (Constant.debug_mode) {
					Playtime.running = false;
				}				
				return;
		}
		
		if( Operations_Run == true )
		{
			CreateEnemy();
			
			// player.AniCount_0 is the combo timer, which AddCombo sets to 5, so five ticks
			// without a catch end the combo. A combo of at least 11 (ComboNum-1 >= 10) sets this
			// game's GetCharGameCount flag before the reset.
			if( (player.AniCount_0 -= 1) <= 0 )
			{
				
				player.AniCount_0 = 0;
				if( ComboNum > 1 && (ComboNum-1) >= 10 )
				{
					GetCharGameCount[MHMain.Instance.GAME_STATE-Constant.GAME_01] = true;
				}
					
				ComboNum = 0;
				ComboNowScore = 0;
			}
			
			// Outside burn, player.AniCount_1 is the distance: it rises by 1 per tick up to 12000,
			// and spawn rates and fish speeds are scaled on it.
			if( BurnCheck == false )
			{
				// 거리 생성
				if( ( player.AniCount_1 += 1) >= 12000)
				{
					player.AniCount_1 = 12000;
					Game_Count_0 += 1;		// ticks spent at the cap
				}
			}
			else if( BurnCheck == true )
			{
				// BurnCount_0 0 to 2 is the entry step. It clears Operations_Run as soon as it
				// runs, so it happens once. It removes every visible enemy with a hit effect,
				// rolls the pink countdown and starts the burn visuals.
				switch( BurnCount_0 )
				{
					
					
					case	0:
					case	1:
					case	2:

						
						if (Operations_Run == true) {
							ChangeBackground(true);
							
							Operations_Run = false;
							
							if( PinkDiamondCheck == true )
							{
								// -1 means no pink jem this burn. When MY_RandSpace(0,100) gives
								// 50 or less, the count is instead MY_RandSpace(20,30); a count of
								// 25, for example, makes the 25th jem pink.
								PinkDiamondAniCount = -1;
								
								if( MiniUtils.MY_RandSpace(0,100) <= 50 )
								{
									PinkDiamondAniCount = MiniUtils.MY_RandSpace(20,30);
								}
							}
							
							for( i = 0 ; i < 20 ; i++ )
							{
							
								if( enemyObject[i] != null && enemy[i].ViewCheck == true )
								{
									GameObject UIEffect = Instantiate( Resources.Load( "Prefabs/Effect_hit"  ) ) as GameObject;
									UIEffect.transform.position = enemyObject[i].transform.position;
									
									Destroy( enemyObject[i] );
									
									enemyObject[i] = null;
									enemy[i] = null;
								}
							}
							
							G01_GameFlyAniCount = false;
							
							StartBurnEffect();
							
							Game01Background.Instance.resetLeftPixcel();
						}
						break;
						
					// Burn running: 1 point per tick while BurnGaugeEx counts down, then BurnGauge
					// drains by 1 per tick, and reaching 0 ends the burn.
					case	100:
						
						GameScoreSum(1);

							if( (BurnGaugeEx -= 1) <= 0 )
							{
								if( Game_Count_0 % 1 == 0 )
								{
									if( (BurnGauge -= 1) <= 0 )
									{
										BurnGauge = 0;
										BurnCheck = false;
										BurnCount_0 = 0;
										
										for( i = 0 ; i < 20 ; i++ )
										{
		
											if( enemyObject[i] != null && enemy[i].ViewCheck == true )
											{
												GameObject UIEffect = Instantiate( Resources.Load( "Prefabs/Effect_hit"  ) ) as GameObject;
												UIEffect.transform.position = enemyObject[i].transform.position;
												
												Destroy( enemyObject[i] );
												
												enemyObject[i] = null;
												enemy[i] = null;
											}
										}
										
										// Fifteen fresh fish (kinds 0, 1 and 2, five times) are
										// placed across the screen width. The indices i*3+j assume
										// they land in slots 0 to 14 in order after the clear
										// above.
										for( i = 0 ; i < 5 ; i++ )
										{
											for( j = 0 ; j < 3 ; j++ )
											{
												G01_MakeObject_0(j);
												
												enemy[i*3 + j].Xpos = SC_X + MiniUtils.MY_RandSpace( 0 , SC_W );
												
												enemyObject[i*3 + j].transform.position = new Vector3( enemy[i*3+j].Xpos , enemy[i*3+j].Ypos , enemyObject[i*3+j].transform.position.z );
												DebugMsg.Log( "enemy[(i * 3) + k].Xpos" + enemy[i*3+j].Xpos );
											}
										}
										// Slots 2 and 0 are moved 30 below the player, slot 0 also
										// 30 to the right, right before FirstJump.
										enemy[2].Xpos = player.transform.position.x;
										enemy[2].Ypos = player.transform.position.y - 30;
										enemyObject[2].transform.position = new Vector3( enemy[2].Xpos , enemy[2].Ypos , enemyObject[2].transform.position.z );
										
										enemy[0].Xpos = player.transform.position.x + 30;
										enemy[0].Ypos = player.transform.position.y - 30;
										enemyObject[0].transform.position = new Vector3( enemy[0].Xpos , enemy[0].Ypos , enemyObject[0].transform.position.z );
										
										MY_SoundStop();
										
										ChangeBackground(false);
										
										
										
										player.FirstJump();
									}
								}
							}
						
						Game01UIControl.Instance.SetBurnGauge(BurnGauge, Constant.MAX_BURNGAUGE);
						
						break;
				}
			}
			
			
			// 리바이벌.
			if( RevivalCount_1 > 0 )
			{
				// RevivalCount_1 is a 30-tick grace period after revival, counted only while
				// running; AddCombo lets puffers score during it.
				if( ( RevivalCount_1 -= 1 ) <= 0 )
				{
					RevivalCount_1 = 0;
				}
			}
		}
		
		// 리바이벌.
		if( RevivalCount_0 > 0 )
		{
			// Counts up from 1 each tick whether or not play is running, so it reaches 20 after 19
			// ticks and restarts play.
			if( ( RevivalCount_0 += 1 ) >= 20 )
			{
				RevivalCount_0 = 0;
				
				Operations_Run = true;
			}

		}
		
		DrawBurning_Zoom();
		// Starts the run once GameReadyCheck turns true; clearing the flag keeps this from
		// repeating.
		if (GameReadyCheck == true)
		{
			GameGo.view(false);
			Operations_Run = true;
			
			GameReadyCheck = false;
			
			player.Resume();
			player.FirstJump();
			if (Constant.debug_mode) {
				Playtime.resetPlaytime();
			}
			
			if( GameData.Instance.SoundBGM == 1 && this.audio != null ) this.audio.Play();
		}
		
	}
	
		
	/// <summary>
	/// Scores one caught object. Outside burn it updates catch counts, combo, burn points and score
	/// by Kind; during burn every catch is a diamond. In both cases ViewCheck false lets Update
	/// destroy the object on the next frame.
	/// </summary>
	public void AddCombo(GameObject enemyObj)
	{
		Game01Enemy enemy = (Game01Enemy)enemyObj.transform.Find("script").GetComponent(typeof(Game01Enemy));
		
		if( enemy == null ) return;
		
		if( BurnCheck == false )
		{
			//오브젝트 제거
			enemy.Angle = 1;
			
			// Kind 5 does not refresh the combo timer, unlike the other kinds below.
			if( enemy.Kind == 5 )
			{
				DeepSeeFishNum ++;
				
				// ComboNum rises by 1 per catch and, from the second catch on, also by comboRate;
				// the label shows ComboNum-1. With comboRate 0, ComboNum goes 1, 2, 3 and the
				// labels read 1 and 2.
				if( ( ComboNum += 1 ) > 1 )
				{
					ComboNum+=comboRate;
					
					MakeAniCombo( player.transform.position , ComboNum-1 );
					BurnPointSum(1);
					
				}
				else
				{
					BurnPointSum(1);
				}
			}
			else
			{
				if( enemy.Kind != 0 )
				{
					FishNum ++;
				}
					//콤보체크
				player.AniCount_0 = 5;
				
				// Kind 9 grows the combo but takes one burn point away instead of adding one; it
				// also raises BurningballNum further down.
				if( enemy.Kind != 9 )
				{
					if( ( ComboNum += 1 ) > 1 )
					{
						ComboNum+=comboRate;
						
						MakeAniCombo( player.transform.position , ComboNum-1 );
						
						BurnPointSum(1);
					}
					else
					{
						BurnPointSum(1);
					}
				}
				else
				{
					if( ( ComboNum += 1 ) > 1 )
					{
						ComboNum+=comboRate;
						// 가운데 콤보
						
						MakeAniCombo( player.transform.position , ComboNum-1 );
					}
					
					BurnPointSum(-1);
				}
			}
			// Fish score a base of 10, 20 or 30 by kind, plus 10 per combo step; for example, kind
			// 2 at ComboNum 3 adds 30+20 = 50.
			if( enemy.Kind == 0 )
			{
				GameScoreSum(10);
				
				if( ComboNum > 1 )
				{
					GameScoreSum( 10*(ComboNum-1) );
				}
			}
			else if( enemy.Kind == 1 || enemy.Kind == 3 )
			{
				GameScoreSum(20);
				
				if( ComboNum > 1 )
				{
					GameScoreSum( 10*(ComboNum-1) );
				}
			}
			else if( enemy.Kind == 2 || enemy.Kind == 4 )
			{
				GameScoreSum(30);
				if( ComboNum > 1 )
				{
					GameScoreSum( 10*(ComboNum-1) );
				}
			}
			else if( enemy.Kind == 5 )
			{
				enemy.Angle = 0;
			}
			else if( enemy.Kind == 6 )
			{
				// A puffer scores only when its Dir is 0 or during the revival grace period.
				if( enemy.Dir == 0 || RevivalCount_1 > 0 )
				{
					GameScoreSum(20);
					
					if( ComboNum > 1 )
					{
						GameScoreSum( 10*(ComboNum-1) );
					}
				}
				else
				{
					G01_GameFlyAniCount = true;
				}
			}
			else if( enemy.Kind == 9 )
			{
				BurningballNum ++;
			}
			
			enemy.ViewCheck = false;
			
			
			// player.Angle alternates between 0 and 1 on each catch.
			if( ( player.Angle += 1 ) >= 2 )
			{
				player.Angle = 0;
			}
			
			MY_VibPlay( 50 );
			
		}
		else if( BurnCheck == true )
		{
			enemy.Angle = 1;
			
			enemy.ViewCheck = false;
			
			// AniCount_0 1 marks the pink jem set up in G01_MakeObject_0.
			if( enemy.AniCount_0 == 1 )	
			{
				MHMain.Instance.GameNowDiamond = MHMain.Instance.GameNowDiamond + Constant.PINK_DIA_NUM;
				SetPinkDiaEffect( enemy.Xpos, enemy.Ypos );
			}
			else
			{
				MHMain.Instance.GameNowDiamond = MHMain.Instance.GameNowDiamond + 1;
			}
			
			Game01UIControl.Instance.SetDiaScore(MHMain.Instance.GameNowDiamond);
			
			MY_VibPlay( 50 );
			
			enemy.ViewCheck = false;
		}
		
	}
	
	/// <summary>
	/// Spawns for one tick. Outside burn, each row's countdown runs and the distance-based hook,
	/// puffer, urchin and kind 9 checks apply; during burn only two jems are made per tick.
	/// </summary>
	public void CreateEnemy()
	{
		int i;
		int UseStartNum = 0;
		int UseEndNum = 0;

		if( BurnCheck == false )
		{
			for( i = 0 ; i < G1_ENEMY_MAKE_NUM ; i++ )
			{
				// 카운트 횟수.
				if( (G1_EnemyMakeCount[i] -= 1) <= 0 )
				{
					
					if( UseFishRush == true )
					{
						UseStartNum = Enemy_Frequency_High[i,0];
						UseEndNum = Enemy_Frequency_High[i,1];
					}
					else
					{
						UseStartNum = Enemy_Frequency_Low[i,0];
						UseEndNum = Enemy_Frequency_Low[i,1];
					}
					
					if( i == 0 )
					{
						// 에너미 타입
						G1_EnemyMakeCount[i] = MiniUtils.MY_RandSpace(UseStartNum, UseEndNum);
						G01_MakeObject_0(i);
						
					}
					else if( i == 1 )
					{
						G1_EnemyMakeCount[i] = MiniUtils.MY_RandSpace(UseStartNum, UseEndNum);
						G01_MakeObject_0(i);
					}
					else if( i == 2 )
					{
						// With big fish on, a roll below 30 spawns kind 4 instead of kind 2.
						if( UseBigFish == true )
						{
							G1_EnemyMakeCount[i] = MiniUtils.MY_RandSpace(UseStartNum, UseEndNum);
							if( MiniUtils.MY_RandSpace(0,100) < 30 )
							{
								G01_MakeObject_0(4);
							}
							else
							{
								G01_MakeObject_0(i);
							}
						}
						else
						{
							G1_EnemyMakeCount[i] = MiniUtils.MY_RandSpace(UseStartNum, UseEndNum);
							G01_MakeObject_0(i);
						}
					}
					else if( i == 3 )
					{
						// Row 3's countdown keeps running without the item but spawns only with
						// it; row 5 does the same for kind 5 with UseMonkFish.
						G1_EnemyMakeCount[i] = MiniUtils.MY_RandSpace(UseStartNum, UseEndNum);
						if( UseBigFish == true )
						{
							G01_MakeObject_0(i);
						}
					}
					else if( i == 4 )
					{
						// Row 4 is zeroed, so it re-enters every tick and spawns nothing.
						G1_EnemyMakeCount[i] = 0;
					}
					else if( i == 5 )
					{
						G1_EnemyMakeCount[i] = MiniUtils.MY_RandSpace(UseStartNum, UseEndNum);
						if( UseMonkFish == true )
						{
							G01_MakeObject_0(i);
						}
					}
				}
			}
		}
		else
		{
			G01_MakeObject_0(10);
			G01_MakeObject_0(10);
		}	
		
		
		if (BurnCheck == false) {
			// Hooks (kind 8) appear from distance 200, once enough spawns have passed since the
			// last hook: 20 up to distance 2000, then 15, 12 and 10. Since the counter restarts at
			// 1, a hook at distance 1000 needs 19 more spawns.
			if( player.AniCount_1 >= 200 )
			{
				if( player.AniCount_1 <= 2000 )
				{
					if( G01_MakeObjectCount_0 >= 20 )
					{
						G01_MakeObject_0(8);
					}
				}
				else if( player.AniCount_1 <= 5000 )
				{
					if( G01_MakeObjectCount_0 >= 15 )
					{
						G01_MakeObject_0(8);
					}
				}
				else if( player.AniCount_1 <= 8000 )
				{
					if( G01_MakeObjectCount_0 >= 12 )
					{
						G01_MakeObject_0(8);
					}
				}
				else if( player.AniCount_1 <= 12000 )
				{
					if( G01_MakeObjectCount_0 >= 10 )
					{
						G01_MakeObject_0(8);
					}
				}
				else
				{
					if( G01_MakeObjectCount_0 >= 5 )
					{
						G01_MakeObject_0(8);
					}
				}
			}
			
			// 펀퍼빌
			if( player.AniCount_1 >= 400 && G01_MakeObjectCount_1 >= 5 )
			{
				// Puffers start at distance 400, after at least 5 spawns since the last puffer.
				// Each tick then rolls MY_RandSpace(0,100) against a limit that rises 3, 6, 8 and
				// 10 with distance.
				if( player.AniCount_1 <= 1100 )
				{
					if( MiniUtils.MY_RandSpace(0,100) < 3 )
					{
						G01_MakeObject_0(6);
					}
				}
				else if( player.AniCount_1 <= 2000 )
				{
					if( MiniUtils.MY_RandSpace(0,100) < 6 )
					{
						G01_MakeObject_0(6);
					}
				}
				else if( player.AniCount_1 <= 5000 )
				{
					if( MiniUtils.MY_RandSpace(0,100) < 8 )
					{
						G01_MakeObject_0(6);
					}
				}
				else if( player.AniCount_1 <= 12000 )
				{
					if( MiniUtils.MY_RandSpace(0,100) < 10 )
					{
						G01_MakeObject_0(6);
					}
				}
				else
				{
					if( MiniUtils.MY_RandSpace(0,100) < 12 )
					{
						G01_MakeObject_0(6);
					}
				}
			}
			
			if( player.AniCount_1 >= 1500 )
			{
				if( player.AniCount_1 <= 2000 )
				{
					// Distance grows by exactly 1 per tick, so each multiple of the interval
					// spawns one sea urchin. The interval shrinks from 80 to 45 as distance grows;
					// at the 12000 cap the ticks spent there are counted instead.
					if( player.AniCount_1 % 80 == 0 )
					{
						G01_MakeObject_0(7);
						
					}
				}
				else if( player.AniCount_1 <= 3000 )
				{
					if( player.AniCount_1 % 70 == 0 )
					{
						G01_MakeObject_0(7);
					}
				}
				else if( player.AniCount_1 <= 5000 )
				{
					if( player.AniCount_1 % 60 == 0 )
					{
						G01_MakeObject_0(7);
					}
				}
				else if( player.AniCount_1 <= 8000 )
				{
					if( player.AniCount_1 % 55 == 0 )
					{
						G01_MakeObject_0(7);
					}
				}
				else if( player.AniCount_1 < 12000 )
				{
					if( player.AniCount_1 % 50 == 0 )
					{
						G01_MakeObject_0(7);
					}
				}
				else
				{
					if( Game_Count_0 % 45 == 0 )
					{
						G01_MakeObject_0(7);
					}
				}
			}			
			
			
			// Kind 9 appears once the spawns since the last one reach burningItemCount.
			if( G01_MakeObjectCount_3 >= burningItemCount )
			{
				G01_MakeObject_0(9);
			}
		}
			
	}
	
	public void SetGameOver()
	{
			
			
	}
	
	public void SetReady()
	{

	}
	
	public void SetRevival()
	{

		
		
	}
	
	public void StartBurnEffect()
	{
		GameObject Obj = Instantiate( Resources.Load( "Prefabs/Burning"  ) ) as GameObject;
		// Keeps the prefab's own x and y and sets z to 5 less than the player's.
		Obj.transform.position = new Vector3( Obj.transform.position.x, Obj.transform.position.y ,player.transform.position.z - 5f);
	}
	
	public void ChangeBackground(bool bBurn)
	{
		// Burn on stops the BGM and shows the burning background; burn off restores both. The BGM
		// calls apply only when SoundBGM is 1 and an AudioSource exists.
		if( bBurn )
		{
			if( GameData.Instance.SoundBGM == 1 && this.audio != null ) this.audio.Stop();
			
			BurningBackground.view(true);
		}
		else
		{
			BurningBackground.view(false);
			
			if( GameData.Instance.SoundBGM == 1 && this.audio != null ) this.audio.Play();
		}
	}
	
	
	
	
	/// <summary>
	/// Freezes play: clearing Operations_Run stops the tick logic and blocks Escape. It pauses the
	/// player and each live enemy, stops the BGM and, during burn, pauses the burn background.
	/// </summary>
	public void Pause()
	{
		Operations_Run = false;
		
		if( player )
		{
            player.Pause();
		}
		
		for( int i = 0 ; i < 20 ; i++ )
		{
			if( enemyObject[i] != null )
			{
				enemy[i].Pause();
			}
		}
		
		if( GameData.Instance.SoundBGM == 1 && this.audio != null ) this.audio.Stop();
		
		if( BurnCheck == true )
		{
			BurningBackground.Instance.Pause();
		}
	}
	
	public void Resume()
	{
		Operations_Run = true;
		
		if( player )
		{
			player.Resume();
		}
		
		for( int i = 0 ; i < 20 ; i++ )
		{
			if( enemyObject[i] != null )
			{
				enemy[i].Resume();
			}
		}
		
		// During burn the background resumes instead of the BGM, keeping music off until the burn
		// ends.
		if( BurnCheck == true )
		{
			BurningBackground.Instance.Resume();
		}
		else if( GameData.Instance.SoundBGM == 1 && this.audio != null ) this.audio.Play();
	}
	
	/// <summary>
	/// Revives after game over: clears visible enemies, charges the revival, resets the hero and
	/// counters and refills the screen with fish.
	/// </summary>
	public void GameRevival_01()
	{
		int i;
		int j, k;
		
		for( i = 0 ; i < 20 ; i++ )
		{
			if( enemyObject[i] != null && enemy[i].ViewCheck == true )
			{
				GameObject UIEffect = Instantiate( Resources.Load( "Prefabs/Effect_hit"  ) ) as GameObject;
				UIEffect.transform.position = enemyObject[i].transform.position;
				
				Destroy( enemyObject[i] );
				
				enemyObject[i] = null;
				enemy[i] = null;
			}
		}
		
		// Takes the diamonds earned this run back out of the saved total, charges the revival coin
		// cost, then saves; CoinUseCount stops at 10.
		GameData.Instance.MY_Diamond = GameData.Instance.MY_Diamond - MHMain.Instance.GameNowDiamond;
		GameData.Instance.MY_Coin = GameData.Instance.MY_Coin - Constant.needForRevival;
		GameData.Instance.SaveResource();
		if( GameData.Instance.CoinUseCount <  10 )
		{
			GameData.Instance.CoinUseCount ++;
		}
		
		Operations_Run = true;
		
		GameReadyCheck = false;
		GameOverCheck = false;
		GameResultCheck = false;
		
		GameOver_AniCount = 0;
		MHMain.Instance.CoinCheck = true;
		
		RevivalCount_0 = 0;
		RevivalCount_1 = 0;
		
		// reset hero.
		player.ViewCheck = true;
		
		// Puts the player back at the origin, facing right (Dir 1 and a positive x scale).
		player.transform.position = new Vector3(0,0);
		
		player.Dir = 1;
		player.transform.localScale = new Vector3(Mathf.Abs(player.transform.localScale.x) , player.transform.localScale.y , player.transform.localScale.z);	
		
		player.MoveFrame = 0;
		
		player.SetTargetObject(null);
		player.AniCount_0 = 0;
		player.Angle = 0;
		player.Kind = 0;
		player.SetDie(false);
        player.SetHero();
		// Kind is zeroed for SetHero, then set back to this game's research level.
		player.Kind = GameData.Instance.Research_NowLevel[ MHMain.Instance.GAME_STATE-Constant.GAME_01 ];
		
		G01_GameFlyAniCount = false;
		G01_MakeObjectCount_0 = 0;
		G01_MakeObjectCount_1 = 0;
		G01_MakeObjectCount_3 = 0;
		
		// Revival starts the 20-tick hold and the 30-tick grace period. Operations_Run stays false
		// (cleared after Resume below) until the hold ends in Game01Process.
		RevivalCount_0 = 1;
		RevivalCount_1 = 30;
		
		
        i = 0;
		for( ; i < 5 ; i ++ )
		{
			j = 0;
			for( ; j < 3 ; j++ )
			{
				k = i*3 + j;
				
				G01_MakeObject_0(j);
				
				// The 15 refill fish stand in five columns at x 0, 72, 144, 216 and 288. The index
				// k assumes they fill slots 0 to 14 in order, which needs those slots empty here.
				enemy[k].Xpos = i*72;
				
				enemyObject[k].transform.position = new Vector3( enemy[k].Xpos , enemy[k].Ypos , enemyObject[k].transform.position.z );
			}
		}
		
		enemy[2].Xpos = player.transform.position.x;
		enemy[2].Ypos = player.transform.position.y - 30;
		enemyObject[2].transform.position = new Vector3( enemy[2].Xpos , enemy[2].Ypos , enemyObject[2].transform.position.z );
		
		// Items bought for the run are used up on revival, and HP and shield go to 0.
		ResetItem();
		
		Resume();
		Operations_Run = false;
		if (Constant.debug_mode) {
			Playtime.running = true;
		}
		
		Game01Background.Instance.resetLeftPixcel();
	}
	
	/// <summary>
	/// Full restart: destroys the hero and all 20 slots, then StartInit creates a new hero and runs
	/// init again.
	/// </summary>
	public void Restart()
	{
		Destroy(player.gameObject);
		
		for(int i = 0; i < 20; i++ )
		{
			Destroy( enemyObject[i] );
			enemyObject[i] = null;
			enemy[i] = null;
		}
			
		MHMain.Instance.CoinCheck = false;
			
		StartInit();
	}
	
	private void ResetItem() {
		UseBigFish = false;
		UseFishRush = false;
		UseMonkFish = false;
		
		if( player) {
			player.Hp = 0;
			player.SetShield( 0 );
		}
	}
	
	private void OnApplicationPause(bool pauseStatus)
	{
		// When the app goes to the background mid-play with no game-over, result or item screen
		// up, the pause menu is opened.
		if(pauseStatus 
			&& GameOver.instance == null 
			&& GameResult.instance == null
			&& UIGame01Item.Instance == null
			&& Operations_Run == true )
		{
			DebugMsg.Log("OnApplicationPause");
			Game01UIControl.Instance.ButtonPause();
		}
	}
}
