/*
 * Runs one stacking-block minigame on a fixed tick of about a tenth of a second, driven from
 * Update through Game03Process. Blocks, birds and burn-mode gems share two parallel slot arrays;
 * G03_MakeObject_0 fills the first empty slot, and the process loop frees a slot once its object
 * leaves the screen or sinks too deep. The player's landing judgements come back through AddCombo
 * and G3_JumpClashCheck, which push the rising monster down, feed the burn gauge and shorten the
 * next spawn countdown. Init, Restart, GameRevival_03 and the end of burn mode all rebuild the
 * same starting stack of blocks under the player.
 */
using UnityEngine;

public class Game03Main : GameBase {
	
	// Define Constant
	private const int G03_BOX_NUM = 20; // 생성할 블럭의 수
	/// <summary>
	/// Counted in Game03Process ticks, so 8 is roughly 0.8 seconds at the 0.1 s tick.
	/// </summary>
	private const int G03_BOX_SPAWN_INTERVAL = 8; // 블럭 소환 간격
	
	
	// Game Object
	public Game03Player player; // 주인공
	public Game03EnemyKing monster = null; // 아래에서 뛰어오를 몬스터
	
	// Block(Enemy)
	public Game03Enemy[] enemy = new Game03Enemy[G03_BOX_NUM];
	/// <summary>
	/// Parallel to enemy: a null entry here marks slot i as free for G03_MakeObject_0, and the
	/// normal-play cleanup nulls both arrays together.
	/// </summary>
	public GameObject[] enemyObject = new GameObject[G03_BOX_NUM];
	
	// CheckList
	public int player_AniCount_1 = 0;
	/// <summary>
	/// Counts blocks and birds spawned during normal play. G03_MakeObject_0 uses it to pick the
	/// difficulty row, and only Init resets it.
	/// </summary>
	private int player_AniCount_0 = 0;

	
	/// <summary>
	/// Difficulty thresholds in ascending order. A spawn uses the first row whose threshold is at
	/// least the spawn count, so spawns 1 to 3 use row 0 and spawns 4 to 6 use row 1.
	/// </summary>
	private int[] G03_EnemyNum_Check = new int[] {3, 6, 11, 14, 17, 22, 27, 32, 37, 42,
		47, 55, 60, 65, 75, 85, 90, 95, 105, 115, 130, 140 };
	/// <summary>
	/// Per row, the lower and upper bounds handed to MY_RandSpace for a block's Speed index, which
	/// later maps to 8 to 13 units of horizontal travel per tick.
	/// </summary>
	private int[,] G03_EnemyLevel = new int[,] { { 0, 1 }, { 0, 2 }, { 0, 3 }, { 0, 4 }, { 0, 5 }, { 0, 6 },
		{ 1, 3 }, { 1, 4 }, { 1, 5 }, { 1, 6 },
		{ 2, 3 }, { 2, 4 }, { 2, 5 }, { 2, 6 },
		{ 3, 4 }, { 3, 5 }, { 3, 6 },
		{ 0, 4 }, { 1, 5 }, { 2, 6 },
		{ 3, 6 }, { 5, 6 } };
	/// <summary>
	/// Per row, 0 sends blocks leftward (dir -1), 1 sends them rightward, and 2 picks at random.
	/// All three tables have 22 rows and must stay the same length.
	/// </summary>
	private int[] G03_EnemyDir = new int[] { 0, 1, 2, 0, 1, 2, 0, 1, 2, 0, 1, 2,
		0, 1, 2, 2, 0, 1, 2, 2, 2, 2 };
	
	// enemy 생성에 관한 코드
	private float currTime = 0;
	/// <summary>
	/// Ticks left until the next spawn. Process counts it down, while off-screen removal and
	/// G3_JumpClashCheck reload it.
	/// </summary>
	private int enemyCreateCount = 0;
	/// <summary>
	/// Copied from MHMain.useItemState at Init. Index 0 forces leftward spawns, index 1 enables the
	/// monster's great-landing delay, and index 2 allows heavy blocks.
	/// </summary>
	bool UseOneSide, UseShockWave, UseHeavyBlock;
	
	// Package
	public Object enemyPrefab = null; // 몬스터를 생성하기 위한 prefab
	/// <summary>
	/// ShakeCamera and ResetCamera both restore this position, so any shake is undone on the next
	/// running tick.
	/// </summary>
	private Vector3 orgCamPosition;
	
	public Object diaPrefab; // 다이아 생성용을 위한 prefab
	public Object hitPrefab;
	public int blockNum = 0;
	public int wowNum = 0;

	
	// Singleton
	private static Game03Main _instance;
	
	/// <summary>
	/// Falls back to a scene search and then to a newly created GameObject, so callers always
	/// receive a component.
	/// </summary>
	public static Game03Main Instance
	{
		get
		{
			// instance가 없는 경우에 에러 처리
			if(_instance==null)
			{
				_instance = FindObjectOfType(typeof(Game03Main)) as Game03Main;
				if(_instance==null)
				{
					// 동적으로 게임매니저 Instance를 생성함
					_instance = new GameObject("Game03Manager").AddComponent<Game03Main>();
				}
			}
			return _instance;
		}
	}

	void Awake()
	{
		// The camera is captured in Awake, before Start's setup, so the rest position is the
		// scene's authored one.
		orgCamPosition = Camera.mainCamera.transform.position;
	}
	
	void Start()
	{
		StartInit();
	}
	
	/// <summary>
	/// Init must run after InitBase so the base-class fields it reads and resets are already set
	/// up. Restart calls this method again after tearing the scene down.
	/// </summary>
	void StartInit()
	{
		InitBase();
		
		Init();
		
		if( GameReadyCheck == false )
		{
			GameReady.view(true);
		}
	
		GameData.Instance.isPlayGame[2] = true;
		
		BurningBackground.view(false);
	}
	
	void Update()
	{
		// 일정한 주기로 Game03 내부 Process 가동
		currTime += Time.deltaTime;
		// Leftover time past 0.1 s is discarded, so the tick rate slows slightly on uneven frames
		// rather than catching up.
		if(currTime > 0.1f)
		{
			Game03Process();
			currTime = 0f;
		}

		// esc키가 눌렸을 때
		if(Input.GetKeyDown(KeyCode.Escape))
		{
			// Escape pauses only during active play, and only when no pause menu or popup is
			// already showing.
			if( GamePauseMenu.instance == null && Operations_Run == true
			   && UIPopup_GCM.Instance == null )
			{
				Game03UIControl.Instance.ButtonPause();
			}
		}
	}
	
	/// <summary>
	/// Creates the player and monster only when the fields are null, so Restart nulls them first to
	/// force fresh instances.
	/// </summary>
	void Init()
	{
		MHMain.Instance.GAME_STATE = Constant.GAME_03;
		
		GameOverCheck = false;
		player_AniCount_0 = 0;
		player_AniCount_1 = 0;
		
		// 주인공 생성
		if( player == null )
		{
			Game03Player.view(true);
			player = Game03Player.Instance;
			// Puts the player's vertical centre half its height above SC_Y + 324, the top edge of
			// block 0.
			player.SetInitPosition(SC_M, SC_Y + 324 + player.GetHeight() / 2); // 324(높이값)
		}
		
		// 몬스터 생성
		if( monster == null )
		{
			Game03EnemyKing.view(true);
			monster = Game03EnemyKing.Instance;
		}
		
		Game03UIControl.Instance.SetDiaScore(MHMain.Instance.GameNowDiamond);
		Game03UIControl.Instance.SetTotalScore(MHMain.Instance.GameNowScore);
		Game03UIControl.Instance.SetBurnGauge(BurnGauge, Constant.MAX_BURNGAUGE);
		
		// 특수 아이템 사용했는지 체크하는 부분
		UseOneSide = false;
		UseShockWave = false;
		UseHeavyBlock = false;
		
		if( MHMain.Instance.useItemState[ 0 ] == true )
		{
			UseOneSide = true;
		}
		
		if( MHMain.Instance.useItemState[ 1 ] == true )
		{
			UseShockWave = true;
			monster.SetBaseDelay();
		}
		
		if( MHMain.Instance.useItemState[ 2 ] == true )
		{
			UseHeavyBlock = true;
		}

		// Builds 19 stacked blocks and leaves slot 19 empty, so the first spawn has a free slot.
		for( int i = 0; i < G03_BOX_NUM - 1; i++ )
		{
			enemyObject[i] = Instantiate(Resources.Load("Prefabs/Game03/Block")) as GameObject;
			enemy[i] = enemyObject[i].GetComponent<Game03Enemy>();
			enemy[i].ViewCheck = true;
			enemy[i].AniCheck = false;
			enemy[i].Kind = MiniUtils.MY_RandSpace(0, 3);
			enemy[i].Xpos = SC_M;
			// The stack grows downward. With height h, block 0 spans SC_Y + 324 - h to SC_Y + 324,
			// and block 2 has its centre at SC_Y + 324 - 2.5h.
			enemy[i].Ypos = SC_Y + 324 - i * enemy[i].GetHeight() - enemy[i].GetHeight() / 2;
			
			enemy[i].SetPosition(enemy[i].Xpos, enemy[i].Ypos);

			// 주인공이 해당 enemyObject의 발판이 되도록 한다.
			enemy[i].InitBottomBlock();
		}
		
		// The first new block arrives about eight ticks after setup.
		enemyCreateCount = G03_BOX_SPAWN_INTERVAL;
		
		// 기본 발판 세팅
		player.bottomBlock = enemy[0];
		
		wowNum = 0;
		blockNum = 0;
		
		ComboNum = 0;
		BurnCount_1 = 0;

		PinkDiamondCheck = false;
	}
	
	
	// Game03UIControl에 의해 적절한 위치에서 호출됨(이동 시작)
	public void SetPlayerJump()
	{
		if(player != null)
			player.Jump();
	}
	
	/// <summary>
	/// Burn mode owns its own background audio, so the normal BGM is replayed only when not
	/// burning.
	/// </summary>
	public void Resume()
	{
		Operations_Run = true;
		
		if( player )
			player.SetResume();
		
		if( monster )
			monster.SetResume();
		
		if( BurnCheck == true )
		{
			BurningBackground.Instance.Resume();
		}
		else if( GameData.Instance.SoundBGM == 1 && audio != null )
		{
			audio.Play();
		}
	}
	
	/// <summary>
	/// Ignored after game over so the pause menu cannot cover the game-over screen.
	/// </summary>
	public void Pause()
	{
		if( GameOverCheck == false )
		{
			if( player )
				player.SetPause();
			
			if( monster )
				monster.SetPause();
			
			Operations_Run = false;
			
			if( BurnCheck == true )
			{
				BurningBackground.Instance.Pause();
			}
			else if( GameData.Instance.SoundBGM == 1 && audio != null )
			{
				audio.Stop();
			}
			
			GamePauseMenu.view(true);
		}
	}
	
	//-----------------------------------------------------------
	// 다시 시작
	//-----------------------------------------------------------
	
	public void Restart()
	{
		// Tears down the player, every slot and the monster so that StartInit's null checks
		// rebuild them all.
		if (player != null)
		{
			Game03Player.view( false );
			player = null;
		}
		
		for(int i = 0; i < G03_BOX_NUM; i++)
		{
			Destroy(enemyObject[i]);
			enemyObject[i] = null;
			enemy[i] = null;
		}
		
		if (monster != null)
		{
			Game03EnemyKing.view( false );
			monster = null;
		}

		MHMain.Instance.CoinCheck = false;
		StartInit();
	}
	
	/// <summary>
	/// Clears the board with hit effects, rebuilds the starting stack, then charges the revival
	/// cost and resumes play at once, without the ready sequence.
	/// </summary>
	public void GameRevival_03()
	{	
		if (player != null)
		{
			Game03Player.view( false );
			player = null;
		}
		
		for(int i = 0; i < G03_BOX_NUM; i++)
		{
			if( enemyObject[i] != null )
			{
				GameObject fxObj = Instantiate(Resources.Load("Prefabs/Effect_hit")) as GameObject;
				fxObj.transform.position = enemyObject[i].transform.position;
			}
			
			Destroy(enemyObject[i]);
			enemyObject[i] = null;
			enemy[i] = null;
		}
		
		if (monster != null)
		{
			GameObject fxObj = Instantiate(Resources.Load("Prefabs/Effect_hit")) as GameObject;
			fxObj.transform.position = monster.GetPosition();
			
			Game03EnemyKing.view( false );
			monster = null;
		}
		
		if( player == null )
		{
			Game03Player.view(true);
			player = Game03Player.Instance;
			player.SetInitPosition(SC_M, SC_Y + 324 + player.GetHeight() / 2); // 324(높이값)
		}
		
		// 몬스터 생성
		if( monster == null )
		{
			Game03EnemyKing.view(true);
			monster = Game03EnemyKing.Instance;
		}
		
		Game03UIControl.Instance.SetBurnGauge(BurnGauge, Constant.MAX_BURNGAUGE);
		Game03UIControl.Instance.SetDiaScore(MHMain.Instance.GameNowDiamond);
		
		// 특수 아이템 사용했는지 체크하는 부분
		UseOneSide = false;
		// useItemState is not re-read here, so all three item flags stay false after a revival.
		UseShockWave = false;
		UseHeavyBlock = false;
		
		for( int i = 0; i < G03_BOX_NUM - 1; i++ )
		{
			enemyObject[i] = Instantiate(Resources.Load("Prefabs/Game03/Block")) as GameObject;
			enemy[i] = enemyObject[i].GetComponent<Game03Enemy>();
			enemy[i].ViewCheck = true;
			enemy[i].AniCheck = false;
			enemy[i].Kind = MiniUtils.MY_RandSpace(0, 3);
			enemy[i].Xpos = SC_M;
			enemy[i].Ypos = SC_Y + 324 - i * enemy[i].GetHeight() - enemy[i].GetHeight() / 2;
			
			enemy[i].SetPosition(enemy[i].Xpos, enemy[i].Ypos);
			
			// 주인공이 해당 enemyObject의 발판이 되도록 한다.
			enemy[i].InitBottomBlock();
		}
		
		enemyCreateCount = G03_BOX_SPAWN_INTERVAL;
		
		// 기본 발판 세팅
		player.bottomBlock = enemy[0];
		
		RevivalCount_0 = 1;
		RevivalCount_1 = 30;
		
		Operations_Run = true;
		GameOverCheck = false;
		
		// Subtracts this run's collected diamonds from the saved diamond total before the coin
		// cost is charged and saved.
		GameData.Instance.MY_Diamond -= MHMain.Instance.GameNowDiamond;

		MHMain.Instance.CoinCheck = true;
		
		GameData.Instance.MY_Coin -= Constant.needForRevival;
		GameData.Instance.SaveResource();

		// The usage counter stops increasing at 10.
		if ( GameData.Instance.CoinUseCount < 10 )
			GameData.Instance.CoinUseCount++;

		// 게임 시작시 BGM on
		if( GameData.Instance.SoundBGM == 1 && audio != null )
		{
			audio.Play();
		}
		
		if ( Constant.debug_mode )
			Playtime.running = true;
	}
	
	//-----------------------------------------------------------
	// 게임 프로세스
	//-----------------------------------------------------------
	
	void Game03Process()
	{
		// While Operations_Run is false, only the warning reset, the burning zoom and the ready
		// check run.
		if(Operations_Run == true)
		{
			// Enemy 생성 관련
			if( BurnCheck == false ) {
				if( enemyCreateCount > 0 ) {
					// The pre-decrement means a value of 1 spawns on the very next tick and
					// G03_BOX_SPAWN_INTERVAL (8) waits eight ticks; zero or negative never spawns, so
					// a new countdown must be set after each spawn elsewhere.
					if ( --enemyCreateCount <= 0 ) {
						G03_MakeObject_0(0);
					}
				}
			} else {
				// During burn mode a gem is spawned on every tick, limited only by free slots.
				G03_MakeObject_0(1);
			}
			
			// 불타기 체크
			if(BurnCheck != false) {
				// Removes gems that AddCombo marked as collected, freeing their slots for further
				// gems.
				for(int i = 0; i < G03_BOX_NUM; i++)
				{
					if( enemy[i] != null && enemy[i].ViewCheck == false )
					{
						Destroy(enemyObject[i]);
						enemyObject[i] = null;
						enemy[i] = null;
					}
				}
				
				// 불타기 매커니즘 적용 부분
				switch( BurnCount_0 )
				{
				// Cases 0 to 2 fire once at burn start, because Operations_Run is cleared inside
				// the branch.
				case 0:
				case 1:
				case 2 :
					if( Operations_Run == true ) {
						ChangeBackground( true );
						Operations_Run = false;
						StartBurnEffect();
						
						if( PinkDiamondCheck == true )
						{
							PinkDiamondAniCount = -1;
							// About half the time a pink diamond is scheduled to be the Nth gem, N
							// drawn from 20 to 30.
							if( MiniUtils.MY_RandSpace(0, 100) <= 50 ) {
								PinkDiamondAniCount = MiniUtils.MY_RandSpace(20, 30);
							}
						}
						
						for(int i = 0; i < G03_BOX_NUM; i++)
						{
							if( enemyObject[i] != null )
							{
								GameObject tempObj = Instantiate(Resources.Load("Prefabs/Effect_hit")) as GameObject;
								tempObj.transform.position = enemyObject[i].transform.position;
								Destroy(enemyObject[i]);
							}
						}
						GameOverCheck = false;
						// Sends the monster downward during burn, and the burn end sends it back
						// up with +20.
						monster.Move_Ypos = -20.0f;
					}
					
					break;
					
				// Each burn tick adds a score point. BurnGaugeEx is spent first, then BurnGauge
				// drains one per tick until it reaches zero.
				case 100 :
					GameScoreSum(1);
						
					if((BurnGaugeEx -= 1) > 0) {

					} else {				
						if( Game_Count_0 % 1 == 0 ) {
							if((BurnGauge -= 1) <= 0) {
								BurnGauge = 0;
							
								// Ending burn rebuilds the same 19-block stack as Init and
								// restores the normal background and music.
								BurnCheck = false;
								BurnCount_0 = 0;
								for(int i = 0; i < G03_BOX_NUM; i++)
								{
									if( enemyObject[i] != null )
									{
										GameObject tempObj = Instantiate(Resources.Load("Prefabs/Effect_hit")) as GameObject;
										tempObj.transform.position = enemyObject[i].transform.position;
										Destroy(enemyObject[i]);
									}
								}
								
								for(int i = 0; i < G03_BOX_NUM - 1; i++)
								{
									enemyObject[i] = Instantiate(Resources.Load("Prefabs/Game03/Block")) as GameObject;
									enemy[i] = enemyObject[i].GetComponent<Game03Enemy>();
									enemy[i].ViewCheck = true;
									enemy[i].AniCheck = false;
									enemy[i].Kind = MiniUtils.MY_RandSpace(0, 3);
									enemy[i].Xpos = SC_M;
									enemy[i].Ypos = SC_Y + 324 - i * enemy[i].GetHeight() - enemy[i].GetHeight() / 2;
									
									enemy[i].SetPosition(enemy[i].Xpos, enemy[i].Ypos);
									
									// 주인공이 해당 enemyObject의 발판이 되도록 한다.
									enemy[i].InitBottomBlock();
								}
								
								enemyCreateCount = G03_BOX_SPAWN_INTERVAL;
								
								// 기본 발판 세팅
								player.bottomBlock = enemy[0];
								
								MY_SoundStop();
							
								ChangeBackground( false );
								monster.burningEndingAni = true;
								monster.Move_Ypos = 20.0f;
							}
						}
						
						Game03UIControl.Instance.SetBurnGauge(BurnGauge, Constant.MAX_BURNGAUGE);
						
						break;
					}
					break;
				}
			} else { // 그냥 진행
				// Normal play: an object that drifts 150 units past either screen edge is hidden,
				// and its landing result decides the next spawn delay.
				for(int i = 0; i < G03_BOX_NUM; i++)
				{
					if( enemy[i] != null && enemy[i].ViewCheck == true )
					{
						if(enemy[i].Move_Xpos > 0)
						{
							// Rightward movers are checked against the right edge. Everything
							// else, including blocks with zero horizontal movement, is checked
							// against the left edge.
							if(enemy[i].Xpos > SC_X + SC_W + 150)
							{
								enemy[i].ViewCheck = false;

								// 적 생성 딜레이 설정
								if(enemy[i].result >= 1) { // 점핑에 의한 파괴인 경우
									// A block landed on with a good or great result (result at
									// least 1) lets the next block come on the next tick.
									enemyCreateCount = 1;
								} else { // 일반적인 파괴인 경우
									enemyCreateCount = G03_BOX_SPAWN_INTERVAL;
								}

							}
						}
						else if(enemy[i].Xpos < SC_X - 150)
						{
							enemy[i].ViewCheck = false;
							
							// 적 생성 딜레이 설정
							if(enemy[i].result >= 1) { // 점핑에 의한 파괴인 경우
								enemyCreateCount = 1;
							} else { // 일반적인 파괴인 경우
								enemyCreateCount = G03_BOX_SPAWN_INTERVAL;
							}
						}
						
						// Hides any object at or below the centre line of stack index 18, the same
						// depth as the lowest block Init creates.
						if(enemy[i].Ypos <= SC_Y + 324 - 18 * enemy[i].GetHeight() - enemy[i].GetHeight() / 2)
						{
							enemy[i].ViewCheck = false;
						}
						
					}
				}

				// Hiding and destroying run as separate passes, so every ViewCheck change from the
				// first pass is already applied.
				for(int i = 0; i < G03_BOX_NUM; i++)
				{
					if( enemy[i] != null && enemy[i].ViewCheck == false )
					{
						Destroy(enemyObject[i]);
						enemyObject[i] = null;
						enemy[i] = null;
					}
				}
			}
		
			// 게임오버 처리
			if( GameOverCheck == true )
			{			
				// Reports this run's blockNum and wowNum to the missions before the game-over
				// screen opens.
				Operations_Run = false;
				
				GameData.Instance.CheckMissionClear(Mission.Block_Collector, blockNum);
				GameData.Instance.CheckMissionClear(Mission.Landing_Master, wowNum);
				
				if( GameData.Instance.SoundBGM == 1 && audio != null )
				{
					audio.Stop();
				}
				
				GameOver.view( true );

				if ( player != null )
				{
					Game03Player.view( false );
					player = null;
				}
				
				if ( Constant.debug_mode )
					Playtime.running = false;
			}

			if ( monster != null ) {
				// Shows the danger warning once the monster rises above -300. Pushing it down in
				// AddCombo and DownMonster lowers Ypos.
				if ( monster.Ypos > -300.0f )
					Game03UIControl.Instance.SetWarning( 1 );
				else
					Game03UIControl.Instance.SetWarning( 0 );
			} else {
				Game03UIControl.Instance.SetWarning( 0 );
			}

			// Undoes any ShakeCamera offset from the previous tick.
			ResetCamera();
		} else {
			Game03UIControl.Instance.SetWarning( 0 );
		}

		DrawBurning_Zoom();
		
		// Starts play on the first tick after GameReadyCheck is set, then clears the flag so this
		// block runs once.
		if( GameReadyCheck == true )
		{
			GameGo.view( false );
			Operations_Run = true;
			GameReadyCheck = false;
			
			if ( GameData.Instance.SoundBGM == 1 && audio != null )
			{
				audio.Play();
			}

			if ( Constant.debug_mode )
				Playtime.resetPlaytime();
		}
	}
	
	//--------------------------------
	void G03_MakeObject_0( int Kind ) {
		// Fills the first empty slot with at most one object per call, because each successful
		// branch breaks. When every slot is full, nothing spawns.
		int slot = 0;
		
		int dir = 0;
		
		for( slot = 0 ; slot < G03_BOX_NUM ; slot++ ) {
			
			// 비활성화되어있는 block객체를 찾아냄
			if( enemyObject[slot] == null ) {
				if( Kind == 0 ) {
					int blockChance = 80;
					
					// Once BurnCount_1 reaches 1, blockChance drops from 100 to 80, which leaves
					// room for the bird branch.
					if(BurnCount_1 >= 1) {
						blockChance = 80;
					} else {
						blockChance = 100;
					}
					
					if( MiniUtils.MY_RandSpace(0, 100) < blockChance ) {
						enemyObject[slot] = Instantiate(Resources.Load("Prefabs/Game03/Block")) as GameObject;
						enemy[slot] = enemyObject[slot].GetComponent<Game03Enemy>();
						
						if( enemyObject[slot] != null ) {
							player_AniCount_0++;
							
							enemy[slot].ViewCheck = true;
							enemy[slot].AniCheck = false;
							enemy[slot].Xpos = SC_C;
							enemy[slot].Ypos = SC_Y + 324 + enemy[slot].GetHeight() / 2 - 1;
							
							// Example: the 12th spawn passes thresholds 3, 6 and 11 and stops at
							// 14 (row 3), so Speed is drawn with bounds 0 and 4 and the direction
							// is leftward.
							if( player_AniCount_0 <= 140 ) {
								for( int row = 0; row < G03_EnemyNum_Check.Length; row++ ) {
									if( player_AniCount_0 <= G03_EnemyNum_Check[row] ) {
										enemy[slot].Speed = MiniUtils.MY_RandSpace(G03_EnemyLevel[row, 0], G03_EnemyLevel[row, 1]);
										if( G03_EnemyDir[row] == 0 )
											dir = -1;
										else if( G03_EnemyDir[row] == 1 )
											dir = 1;
										else if( G03_EnemyDir[row] == 2 ) {
											if( MiniUtils.MY_RandSpace(0, 2) == 0 )
												dir = 1;
											else
												dir = -1;
										}
										
										break;
									}
								}
							} else {
								// Past 140 spawns, Speed maps draws 0, 1 and other to 1, 3 and 5,
								// and the direction is random.
								enemy[slot].Speed = MiniUtils.MY_RandSpace(0, 3);
								
								if(enemy[slot].Speed == 0)
									enemy[slot].Speed = 1;
								else if(enemy[slot].Speed == 1)
									enemy[slot].Speed = 3;
								else
									enemy[slot].Speed = 5;
								
								if( MiniUtils.MY_RandSpace(0, 2) == 0 )
									dir = 1;
								else
									dir = -1;
							}
							
							// The one-side item overrides every direction choice and always sends
							// blocks leftward.
							if( UseOneSide == true )
								dir = -1;
							
							// Speed indices 0 to 5 give 8 to 13 units of travel per tick. The
							// block starts 410 units from SC_C on the side opposite its travel, so
							// dir = -1 starts at SC_C + 410.
							if(enemy[slot].Speed == 0) {
								enemy[slot].Move_Xpos = 8 * dir;
								// The object starts 410 units off centre on the side opposite its
								// travel, so dir = 1 starts at SC_C - 410 moving right.
								enemy[slot].Xpos -= 410 * dir;
							}
							else if(enemy[slot].Speed == 1) {
								enemy[slot].Move_Xpos = 9 * dir;
								enemy[slot].Xpos -= 410 * dir;
							}
							else if(enemy[slot].Speed == 2) {
								enemy[slot].Move_Xpos = 10 * dir;
								enemy[slot].Xpos -= 410 * dir;
							}
							else if(enemy[slot].Speed == 3) {
								enemy[slot].Move_Xpos = 11 * dir;
								enemy[slot].Xpos -= 410 * dir;
							}
							else if(enemy[slot].Speed == 4) {
								enemy[slot].Move_Xpos = 12 * dir;
								enemy[slot].Xpos -= 410 * dir;
							}
							else if(enemy[slot].Speed == 5) {
								enemy[slot].Move_Xpos = 13 * dir;
								enemy[slot].Xpos -= 410 * dir;
							}
							
							enemy[slot].AniCount_0 = 0;
							
							// 특수 블럭 출현
							if( MiniUtils.MY_RandSpace(0, 100) >= 60 + burningItemCount ) {
								// A Kind 4 block comes from a roll of at least 60 +
								// burningItemCount, so a larger burningItemCount makes this kind
								// rarer. AddCombo gives Kind 4 no burn points.
								enemy[slot].AniCount_1 = 0;
								enemy[slot].Kind = 4;
							} else if( UseHeavyBlock == true ) {
								if( MiniUtils.MY_RandSpace(0, 100) >= 50 ) {
									// AniCount_1 = 1 marks a heavy block, and AddCombo pushes the
									// monster down 5 extra for it.
									enemy[slot].AniCount_1 = 1;
									enemy[slot].Kind = 3;
								} else {
									enemy[slot].AniCount_1 = 0;
									enemy[slot].Kind = MiniUtils.MY_RandSpace(0, 3);
								}
							} else {
								enemy[slot].AniCount_1 = 0;
								enemy[slot].Kind = MiniUtils.MY_RandSpace(0, 3);
							}
							
							enemy[slot].SetPositionSync();
							
							// Turns the player toward the side the new object comes from.
							player.ChangeDirection(dir);
							break;
						}
					} else {
						DebugMsg.Log("Bird (" + slot + ")");
						
						// Birds use the same speed mapping as late-game blocks but start 520 units
						// off centre instead of 410.
						enemyObject[slot] = Instantiate(Resources.Load("Prefabs/Game03/Bird")) as GameObject;
						enemy[slot] = enemyObject[slot].GetComponent<Game03Enemy>();
						
						if( enemyObject[slot] != null ) {
							player_AniCount_0++;
							
							enemy[slot].AniCount_0 = 0;
							enemy[slot].Kind = 5;
						
							enemy[slot].ViewCheck = true;
							enemy[slot].AniCheck = false;
							enemy[slot].Xpos = SC_C;
							// Raises the bird by a random offset of 0 to 200 above a block's spawn
							// height.
							enemy[slot].Ypos = SC_Y + 324 + enemy[slot].GetHeight() / 2 - 1 + MiniUtils.MY_RandSpace(0, 200);
							enemy[slot].Speed = MiniUtils.MY_RandSpace(0, 3);
							
							if(enemy[slot].Speed == 0)
								enemy[slot].Speed = 1;
							else if(enemy[slot].Speed == 1)
								enemy[slot].Speed = 3;
							else
								enemy[slot].Speed = 5;

							if( MiniUtils.MY_RandSpace(0, 2) == 0 )
								dir = 1;
							else
								dir = -1;

							if( UseOneSide == true )
								dir = -1;
							
							if(enemy[slot].Speed == 0) {
								enemy[slot].Move_Xpos = 8 * dir;
								enemy[slot].Xpos -= 520 * dir;
							}
							else if(enemy[slot].Speed == 1) {
								enemy[slot].Move_Xpos = 9 * dir;
								enemy[slot].Xpos -= 520 * dir;
							}
							else if(enemy[slot].Speed == 2) {
								enemy[slot].Move_Xpos = 10 * dir;
								enemy[slot].Xpos -= 520 * dir;
							}
							else if(enemy[slot].Speed == 3) {
								enemy[slot].Move_Xpos = 11 * dir;
								enemy[slot].Xpos -= 520 * dir;
							}
							else if(enemy[slot].Speed == 4) {
								enemy[slot].Move_Xpos = 12 * dir;
								enemy[slot].Xpos -= 520 * dir;
							}
							else if(enemy[slot].Speed == 5) {
								enemy[slot].Move_Xpos = 13 * dir;
								enemy[slot].Xpos -= 520 * dir;
							}
							
							enemy[slot].SetDir(dir);
						
							enemy[slot].SetPositionSync();							
							
							player.ChangeDirection(dir);
							
							break;
						}
					}
				} else if( Kind == 1 ) {
					// Gems (Kind 100) fall diagonally from Ypos 480, with random horizontal and
					// downward speeds of 6 to 15 units.
					enemyObject[slot] = Instantiate(Resources.Load("Prefabs/Game03/Enemy03_Jem")) as GameObject;
					enemy[slot] = enemyObject[slot].GetComponent<Game03Enemy>();
					enemy[slot].ViewCheck = true;
					enemy[slot].AniCheck = false;
					enemy[slot].Kind = 100;

					if( MiniUtils.MY_RandSpace(0, 2) == 0 )
						dir = 1;
					else
						dir = -1;
					
					// The offset is applied to the prefab's existing Xpos, because this branch
					// never sets Xpos to SC_C.
					enemy[slot].Xpos -= 410 * dir;
					enemy[slot].Ypos = 480.0f;
					enemy[slot].Move_Xpos = MiniUtils.MY_RandSpace(6, 15) * dir;
					enemy[slot].Move_Ypos = -MiniUtils.MY_RandSpace(6, 15);
					
					enemy[slot].SetPositionSync();
					
					if( PinkDiamondCheck == true ) {
						// Counts down gems toward the scheduled pink one. A value of -1, meaning
						// none was scheduled, moves to -2 and never reaches zero.
						if( (PinkDiamondAniCount -= 1) == 0 ) {
							enemy[slot].AniCount_0 = 1;
							PinkDiamondCheck = false;
							enemy[slot].ChangeDiaColor();
						}
					}
					
					break;
				}
			}
		}
	}
	
	/// <summary>
	/// Except for jump kind 3, every visible object is set to move down by 20, which shifts the
	/// stack by one landing.
	/// </summary>
	public void G3_JumpClashCheck(int G03_JumpKind) {
		int slot = 0;
		
		if( G03_JumpKind != 3 )
		{
			for(slot = 0 ; slot < G03_BOX_NUM; slot++) {
				if(enemy[slot] != null && enemy[slot].ViewCheck == true) {
					enemy[slot].Move_Ypos = -20.0f;
				}
			}
		}
		
		// Jump kind 1 spawns the next block on the next tick, and any other kind waits between 2
		// and 8 ticks.
		if(G03_JumpKind == 1) {
			enemyCreateCount = 1;
		} else {
			enemyCreateCount = MiniUtils.MY_RandSpace(2, G03_BOX_SPAWN_INTERVAL);
		}
	}
	
	public void ActionEnemyKing(int type)
	{
		if( monster != null )
			monster.SetFaceAnimation( type );
	}
	
	public void SetGameOver()
	{
		GameOverCheck = true;
	}
	
	
	private void showJumpResult( int result )
	{
		Game03Judge.view( true );
		Game03Judge.instance.SetAnimaition( result, player.GetPosition() );
	}
	
	
	/// <summary>
	/// Outside burn mode, result 1 is a miss, 2 is good and 3 is great. The result stored on the
	/// block controls its spawn delay once it leaves the screen.
	/// </summary>
	public void AddCombo( Game03Enemy colEnemy, int result )
	{
		if( BurnCheck == false )
		{
			showJumpResult( result );

			int _burningPlus = 0;
			// Integer division: a stat of 25 adds 2 to each push here, while DownMonster divides
			// by 5 and adds 5.
			_burningPlus = ( GameData.Instance.CharState[ GameData.Instance.MY_CharIdex, ( int )CAI.CAI_PlusBurning ] / 10 ); 
			
			switch( result )
			{
			// 미스
			case 1 :
				// A miss resets the combo and does not move the monster.
				ComboNum = 0;
				GameScoreSum(5);
				
				monster.SetPositionSync();
				
				break;
			// 굿
			case 2 :
				ComboNum = 0;
				GameScoreSum(10);
				
				if(colEnemy.Kind != 4) {
					BurnPointSum(1.0f);
				}

				// Example: a good landing with a stat of 25 on a heavy block lowers the monster by
				// 5 + 2 + 5 = 12.
				monster.Ypos -= 5 + _burningPlus;
				
				if(colEnemy.AniCount_1 == 1)
					monster.Ypos -= 5;

				monster.PlayAnimaion();
				monster.SetPositionSync();
				
				colEnemy.result = 1;
				break;
			// 그레이트
			case 3 :
				if(colEnemy.Kind != 4) {
					// The first great sets ComboNum to 1 and scores 20. With comboRate 0, the
					// second great makes ComboNum 2 and scores 40, and each later great raises it
					// by 1 plus comboRate.
					if((ComboNum += 1) > 1) {
						ComboNum += comboRate;
						
						MakeAniCombo(new Vector3(0, SC_W * 0.1f, 0), ComboNum - 1);
						GameScoreSum( 20 * ComboNum );
					} else {
						GameScoreSum(20);
					}
					BurnPointSum(2.0f);
				} else {
					if((ComboNum += 1) > 1) {
						ComboNum += comboRate;
						
						MakeAniCombo(player.GetPosition(), ComboNum - 1);
						GameScoreSum( 20 * ComboNum );
					} else {
						GameScoreSum(20);
					}
				}

				monster.Ypos -= 15 + _burningPlus;
				
				if(colEnemy.AniCount_1 == 1)
					monster.Ypos -= 5;
				
				monster.SetPositionSync();
				monster.PlayAnimaion();

				// The shockwave item adds the monster's great-landing delay only on great results.
				if( UseShockWave == true ) {
					monster.SetGreatDelay();
				}
					
				colEnemy.result = 2;
				break;
			}
		} else {
			// In burn mode, any touch collects the gem: the pink gem is worth PINK_DIA_NUM
			// diamonds and the others are worth 1. The gem is hidden for the next cleanup pass.
			if(colEnemy.AniCount_0 == 1) {
				MHMain.Instance.GameNowDiamond += Constant.PINK_DIA_NUM;
				SetPinkDiaEffect(colEnemy.Xpos, colEnemy.Ypos);
			} else {
				MHMain.Instance.GameNowDiamond += 1;
			}
			
			Game03UIControl.Instance.SetDiaScore(MHMain.Instance.GameNowDiamond);

			colEnemy.ViewCheck = false;
		}
	}
	
	public void DownMonster()
	{
	
		if( BurnCheck == false )
		{	
			int _burningPlus = 0;
			// Uses a divisor of 5, so the stat has twice the effect it has in AddCombo.
			_burningPlus = ( GameData.Instance.CharState[ GameData.Instance.MY_CharIdex, ( int )CAI.CAI_PlusBurning ] / 5 );
			
			monster.Ypos -= 5 + _burningPlus;
		
			monster.SetPositionSync();
			monster.PlayAnimaion();
		}
	}
	
	/// <summary>
	/// Places the effect 5 units nearer than the player on the z axis, keeping the effect's own x
	/// and y.
	/// </summary>
	public void StartBurnEffect()
	{
		GameObject tempObj = Instantiate(Resources.Load("Prefabs/Burning")) as GameObject;
		tempObj.transform.position
			= new Vector3( tempObj.transform.position.x, tempObj.transform.position.y, player.transform.position.z - 5 );
	}
	
	public void ChangeBackground( bool bBurn ) {
		if( bBurn ) {
			if( GameData.Instance.SoundBGM == 1 && audio != null )
			{
				audio.Stop();
			}
			
			BurningBackground.view( true );
		} else {
			BurningBackground.view( false );
			
			if( GameData.Instance.SoundBGM == 1 && audio != null )
			{
				audio.Play();
			}
		}
	}
	
	public void ThrowHero(int dir)
	{
		player.GameOverMotion( dir );
	}

	/// <summary>
	/// Resets before translating, so repeated calls stay exactly 20 units above the rest position
	/// instead of adding up.
	/// </summary>
	public void ShakeCamera()
	{
		Camera camera = Camera.mainCamera;
		
		camera.transform.position = orgCamPosition;
		camera.transform.Translate( 0, 20.0f, 0 );
	}
	
	public void ResetCamera()
	{
		Camera camera = Camera.mainCamera;
		if( orgCamPosition != camera.transform.position )
		{
			camera.transform.position = orgCamPosition;
		}
	}
	
	/// <summary>
	/// When the app is sent to the background during active play, it opens the same pause path as
	/// the pause button, unless a game-over, result or item screen is showing.
	/// </summary>
	void OnApplicationPause( bool pauseStatus )
	{
		if( pauseStatus == true && GameOver.instance == null && GameResult.instance == null && UIGame03Item.Instance == null
			&& Operations_Run == true ) {
			DebugMsg.Log( "OnApplicationPause" );
			Game03UIControl.Instance.ButtonPause();
		}
	}
}
