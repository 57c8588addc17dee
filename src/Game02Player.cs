/*
 * Drives the Game02 hero, which slides down one wall, charges a jump gauge and leaps to the
 * opposite wall. While Game02Main reports the game running, Update runs one step of
 * PlayerProcess01, or of PlayerProcess when moveTyep is non-zero. Each step advances the
 * CheckPoint state: waiting, sliding while the gauge fills, flying, or falling after a hit.
 * ReJump0 turns the gauge value Angle into flight speeds and flips the direction, and landing at a
 * wall resets Angle and returns to waiting. Trigger hits with enemies, items and gems feed the
 * shield (Hp), score and combo logic on Game02Main, while init and ResetItem rebuild the
 * item-dependent settings.
 */
using UnityEngine;

public class Game02Player : MonoBehaviour {

    private const float BASE_JUMP_POWER = 500.0f;
    private const int ADD_JUMP_POWER = 10;
    private const int MAX_JUMP_POWER = 10;

    private const int MAX_SLIDE_POINT = 10;
    private const float BASE_SLIDE_TIME = 0.1f;
	private const int BASE_BG_SCROLL = 1;
	private const int MAX_BG_SCROLL = 10;

    public float downForce;
    private float stayTime;
    /// <summary>
    /// Facing and travel direction: 4 moves left (negative X, mirrored scale) and 5 moves right;
    /// ReJump0 swaps between them.
    /// </summary>
    private int Dir;
    private CharacterController controller;
    public UISlider JumpGauge;
	public ParticleSystem EffDust;
    /// <summary>
    /// Gauge in tenths (Angle/10), used by the moveTyep 1 jump formulas.
    /// </summary>
    private int slidePoint;
    private float slidingtime;
    /// <summary>
    /// Downward step per process tick while waiting or sliding on a wall: 4 by default, 2 with item
    /// slot 0.
    /// </summary>
    private int Speed;         //속도
    /// <summary>
    /// Jump gauge value from 0 to 100. It is captured at the jump and sets the flight arc; at
    /// exactly 100 it gives a shielded jump that passes through pots.
    /// </summary>
    private int Angle;         //앵글
    /// <summary>
    /// Move_Xpos is the sideways step per tick in flight and Move_Ypos the vertical step, which
    /// drops by 2 per tick while it is above Move_Ypos_Base.
    /// </summary>
    public float Move_Xpos;     //X축 이동량
    public float Move_Ypos;		//Y축 이동량
    public float Move_Ypos_Base;     //기본 상승치
    private int Move_Width;     //X축 이동량
    private int Move_Height;

    private int Kind;
    /// <summary>
    /// Shield count: 1 absorbs one hit from a pot or the king. With 0, a pot hit sends the hero
    /// falling and a king hit ends the game.
    /// </summary>
    public int Hp;
	public bool ViewCheck;

    /// <summary>
    /// Movement state read by PlayerProcess01 and PlayerProcess: 0 waiting at a wall, 1 sliding
    /// with the gauge, 2 in flight, 3 falling after an unshielded pot hit.
    /// </summary>
    public int CheckPoint;
    /// <summary>
    /// Play area bounds copied from Game02Main in Start. SC_M is set to 0 and is the height the
    /// hero climbs toward in burn mode.
    /// </summary>
    public int SC_X;
    public int SC_Y;
    public int SC_W;
    public int SC_H;
    public int SC_C;
    public int SC_M;
    public float Xpos;
    public float Ypos;
    private float mainFrame;
    public float upForce = 500f;
    public float moveForce = 300f;
    public float moveSpeed = 300f;
    public float jumpSpeed = 500f;
    public float gravity = 800f;
    private Vector3 moveDirection = Vector3.zero;
    public float baseSpeed = 500f;

    /// <summary>
    /// Background scroll passed to Game02Background.MoveSide in flight. Once the hero crosses X = 0
    /// it drops by 2 per tick toward bgScrollValueBase.
    /// </summary>
    private int bgScrollValue = BASE_BG_SCROLL;
    private int bgScrollValueBase = BASE_BG_SCROLL;

    private const float BASE_JUMP_GRAVITY = 700f;
    private const float BASE_JUMP_SPEED = 600f;
    private const float BASE_SPEED = 300f;
    private const float STEP_JUMP_GRAVITY = 40f;
    private const float STEP_JUMP_SPEED = 100f;
    private const float STEP_SPEED = 200f;

    private int Height = 40;
    private int velocity = 10;
    private int basegravity = 3;
    public int D_SPEED = 15;
    private const int SPEED_GAUGE_NORMAL = 3;
    private const int SPEED_GAUGE_FAST = 5;
    public int speedGauge = SPEED_GAUGE_NORMAL;

	public PackedSprite  Shield;
	public PackedSprite  head;
	public PackedSprite  body;
	public PackedSprite  bodyFly;
	public GameObject fire;
	
	public bool isRevival = false;
	
	private const int STATE_BODY_DEFAULT = 0;
	private const int STATE_BODY_FLY = 1;
	private int moveTyep;  // 0 : 캐릭터 기본, 1: 닿으면 제자리 점프, 2: 닿으면 뒤로점프
	/// <summary>
	/// Set for a jump with Angle below 50, and passed to Game02EnemyKing.ScrollDown when the world
	/// scrolls.
	/// </summary>
	private bool isBad;
	/// <summary>
	/// With easyGauge, the press-and-hold gauge bounces between 0 and 100 instead of wrapping to 0.
	/// dirGauge holds its direction (0 up, 1 down) and isGauge whether the gauge UI is showing.
	/// </summary>
	public bool easyGauge = false;
	private int dirGauge;
	private bool isGauge;

	public ParticleSystem ShieldBreak;
	public AudioSource sndShieldBreak;
    
	public GameObject parent;

    public static Game02Player instance = null;
    

    /// <summary>
    /// Creates or destroys the single hero. True loads the prefab once and caches the component,
    /// its root object and its CharacterController. False destroys the root and clears instance, so
    /// the next view(true) builds a fresh hero.
    /// </summary>
    public static void view(bool isflag)
    {
        if(isflag)
        {
            if(instance == null)
            {
                GameObject obj = Instantiate(Resources.Load("Prefabs/Game02/Game02_Hero")) as GameObject;
                instance = obj.GetComponent<Game02Player>();
                instance.parent = obj;
                instance.controller = obj.GetComponent<CharacterController>();
            }
        }
        else
        {
            if(instance != null)
            {
                Destroy(instance.parent);
                instance = null;
            }
        }
    }
    private void Awake()
    {
        // Shrinks the hero to 80% in X and Y, keeping Z.
        transform.localScale = new Vector3(transform.localScale.x * 0.8f, transform.localScale.y * 0.8f, transform.localScale.z);
    }

	void Start () {
        // Copies the play area bounds before init, which places the hero from them.
        SC_X = Game02Main.Instance.SC_X;
        SC_W = Game02Main.Instance.SC_W;
        SC_Y = Game02Main.Instance.SC_Y;
        SC_H = Game02Main.Instance.SC_H;
        SC_C = 0;
        SC_M = 0;
        init();
	}
	
    void Update () {
        // Steps run at most once per frame, and only after more than 0.01 s has gathered. The
        // counter is reset rather than reduced, so at 144 fps (about 0.007 s per frame) a step
        // runs every second frame. Movement in PlayerProcess01 uses fixed units per step, not
        // scaled by time.
        mainFrame += Time.deltaTime;

        if( mainFrame> 0.01f) {
            if (Game02Main.Instance.Operations_Run)
            {
                if (moveTyep==0)
                {
                    PlayerProcess01();
                }
                else
                {
                    PlayerProcess();
                }
       

            }
            else if (Game02Main.Instance.GameOverCheck && ViewCheck)
            {
				// Clearing ViewCheck makes the pause run once after game over instead of on every
				// step.
				ViewCheck =false;
                SetPause();
            }
            mainFrame =0f;
        }
	}
    public void StartJump()
    {
        CheckPoint = 1;
        SlideEffectOn();
    }
	/// <summary>
	/// Launches the hero from the wall using the current gauge value. It is ignored unless
	/// CheckPoint is 0 or 1, so presses during flight or a fall do nothing.
	/// </summary>
	public void ReJump0()
	{
		if (moveTyep==1)
		{
            if (CheckPoint <= 1)
            {
				SetBody(STATE_BODY_FLY);

				isBad = false;
				CheckPoint =2;
				SlideEffectOff();
				
				// Example: Angle 70 gives slidePoint 7, gravity 700 - 280 = 420, jumpSpeed 700 and
				// moveSpeed 300 + 200*3 = 900. A fuller gauge therefore jumps higher but travels
				// sideways more slowly.
				slidePoint = Angle/10;
				gravity = BASE_JUMP_GRAVITY - (STEP_JUMP_GRAVITY * slidePoint);
				jumpSpeed = STEP_JUMP_SPEED * slidePoint;
				moveSpeed = BASE_SPEED + (STEP_SPEED* (MAX_SLIDE_POINT-slidePoint));
				baseSpeed = gravity;

				moveDirection = Vector3.zero;
				// Launch away from the current side: from Dir 5 the hero leaves leftward and faces
				// left.
				if(Dir==5)
				{
					moveDirection.y =jumpSpeed;
					moveDirection.x = -moveSpeed;
					Dir =4;
					parent.transform.localScale = new Vector3(-1.0f ,1.0f,1.0f);
				}
				else
				{
					moveDirection.y =jumpSpeed;
					moveDirection.x =moveSpeed;
					Dir =5;
					parent.transform.localScale = new Vector3(1.0f ,1.0f,1.0f);
				}

                
                // Burn mode zeroes Angle only after the physics above are set, so here it affects
                // just the scroll base and skips jump judging.
                if (Game02Main.Instance.BurnCheck)
                {
                    Angle = 0;
                }

				// Example: Angle 70 gives a base of 28 + 30 = 58.
				bgScrollValueBase = (Angle*4)/10+30;
				bgScrollValue = 0;
                DebugMsg.Log("bgScrollValue: " + bgScrollValue);
				Game02Main.Instance.playerJumpNum ++;

                if (!Game02Main.Instance.BurnCheck)
                {
                    Game02Main.Instance.CheckJump(Angle);
                    if (Angle == 100)
                    {
                        SetShield(1);
                        Game02Main.Instance.jumpWowNum += 1;
                    }
                }
                if (GameData.Instance.SoundEFF == 1 && audio != null)
                {
                    audio.Play();
                }
			}
		}
        else
        {
            if (CheckPoint <= 1)
            {
                isBad = false;
                CheckPoint = 2;
                SlideEffectOff();

                SetBody(STATE_BODY_FLY);

                // Each jump flips the side: 5 becomes 4 and 4 becomes 5.
                if (Dir == 5)
                {
                    Dir = 4;
                }
                else if (Dir == 4)
                {
                    Dir = 5;
                }
                SetDirection(Dir);


                // In burn mode every jump uses Angle 0: Move_Xpos 60, Move_Ypos 10, no isBad flag,
                // no judging and no rock effect.
                if (Game02Main.Instance.BurnCheck)
                {
                    Angle = 0;
                }

                // All operands are int, so the results truncate. Example with Height 40 and Angle
                // 70: Move_Xpos = 2400/110 = 21; Move_Ypos = 28 + 10 = 38, dropping to the base of
                // 28; bgScrollValue 31, easing to 21.
                Move_Xpos = (60 *(110-Angle))/110;
                Move_Ypos = (Height *  Angle)/ 100 + 10;
                Move_Ypos_Base = (Height * Angle) / 100;
                bgScrollValue = (Angle * 3) / 10 + 10;
                bgScrollValueBase = (Angle * 3) / 10;

                Game02Main.Instance.playerJumpNum++;

                if (!Game02Main.Instance.BurnCheck)
                {
                    if (Angle < 50)
                    {
                        isBad = true;
                    }

                    Game02Main.Instance.CheckJump(Angle);
                    // Angle reaches 100 only through the clamp in the gauge code. The shield
                    // sprite shows for this flight without changing Hp, and PlayerProcess01 resets
                    // it to match Hp on landing.
                    if (Angle == 100)
                    {
                        SetShield(1);
                        Game02Main.Instance.jumpWowNum += 1;
                    }
                }
                if (GameData.Instance.SoundEFF == 1 && audio != null)
                {
                    audio.Play();
                }

                if (!Game02Main.Instance.BurnCheck)
                {
                    GameObject fxObj = Instantiate(Resources.Load("Prefabs/Game02/RockHit")) as GameObject;
                    fxObj.transform.position = transform.position;
                }

            }
        }
	}

    public void AddJumpPower(int power)
    {
        upForce += power;
        if (upForce > MAX_JUMP_POWER)
        {
            upForce = MAX_JUMP_POWER;
        }		
	}
	
	/// <summary>
	/// Dispatches on the tag of the touched collider. Enemies keep their Game02Enemy on a child
	/// named "script", and every branch except the king spawns a hit effect at the other object.
	/// </summary>
	void OnTriggerEnter(Collider other)
    {
        DebugMsg.Log("OnTriggerEnter : " + other.tag);

        if (other.tag == "Enemy_Pot")
        {
            Game02Enemy TgEnemy01 = other.transform.Find("script").GetComponent<Game02Enemy>();

            GameObject fxObj = Instantiate(Resources.Load("Prefabs/Effect_hit")) as GameObject;
            fxObj.transform.position = other.transform.position;

            // A full-gauge jump (Angle stays at 100 until landing) removes the pot without harm.
            if (Angle >= 100)
            {
				TgEnemy01.ViewCheck = false;
				SetShield(Hp);
            }
            else
            {   
				TgEnemy01.ViewCheck = false;
				// Without a full gauge, a pot costs the shield if there is one; otherwise
				// CheckPoint 3 makes the hero fall by D_SPEED per step.
				if(Hp == 1)
				{
					Hp = 0;
					SetShield(Hp);
					
					if(ShieldBreak)
					{
						ShieldBreak.Play();
						if (GameData.Instance.SoundEFF == 1 && sndShieldBreak)
						{
							sndShieldBreak.Play();
						}
					}
				}
				else 
				{
					CheckPoint = 3;
					Game02Judge.view(false);
				}
            }			
        }
        else if (other.tag == "Enemy_Sign")
        {
            Game02Enemy TgEnemy01 = other.transform.Find("script").GetComponent<Game02Enemy>();
            GameObject fxObj = Instantiate(Resources.Load("Prefabs/Effect_hit")) as GameObject;
            fxObj.transform.position = other.transform.position;

            // AniCount_1 picks the deflection. Values 0 and 1 send the hero left or right at 15.
            // Values 2 and 3 slow it to 5 and set the rise to 17. Values 4 and 5 set Move_Ypos to
            // -10; since that is below the base it never drops further, so the hero sinks 10 per
            // step. Any other value keeps the current direction.
            if (TgEnemy01.AniCount_1 == 0)
            {
                Dir = 4;
                Move_Xpos = 15;
            }
            else if (TgEnemy01.AniCount_1 == 1)
            {
                Dir = 5;
                Move_Xpos = 15;
            }
            else if (TgEnemy01.AniCount_1 == 2)
            {
                Dir = 5;
                Move_Xpos = 5;
                Move_Ypos = 17;
            }
            else if (TgEnemy01.AniCount_1 == 3)
            {
                Dir = 4;
                Move_Xpos = 5;
                Move_Ypos = 17;
            }
            else if (TgEnemy01.AniCount_1 == 4)
            {
                Dir = 5;
                Move_Xpos = 15;
                Move_Ypos = -10;
            }
            else if (TgEnemy01.AniCount_1 == 5)
            {
                Dir = 4;
                Move_Xpos = 15;
                Move_Ypos = -10;
            }

            SetDirection(Dir);
            TgEnemy01.ViewCheck = false;
        }
        else if (other.tag == "Enemy_Item")
        {
            DebugMsg.Log("Enemy_Item");
            Game02Enemy TgEnemy01 = other.transform.Find("script").GetComponent<Game02Enemy>();

            GameObject fxObj = Instantiate(Resources.Load("Prefabs/Effect_hit")) as GameObject;
            fxObj.transform.position = other.transform.position;

            // A collected item adds a burning ball and passes -1 to BurnPointSum.
            Game02Main.Instance.BurningballNum ++;
            Game02Main.Instance.BurnPointSum(-1.0f);
            TgEnemy01.ViewCheck = false;
        }
        else if (other.tag == "Jem")
        {
            Game02Enemy TgEnemy01 = other.transform.Find("script").GetComponent<Game02Enemy>();

            GameObject fxObj = Instantiate(Resources.Load("Prefabs/Effect_hitSmall")) as GameObject;
            fxObj.transform.position = other.transform.position;


            if (Game02Main.Instance != null)
            {
                Game02Main.Instance.AddCombo(TgEnemy01);
            }
            
        }
        else if (other.tag == "Enemy_King")
        {
            // The king is ignored in burn mode.
            if (Game02Main.Instance.BurnCheck)
            {
                return;
            }

			if(Hp == 1)
			{
				Hp = 0;
				SetShield(Hp);

				if(ShieldBreak)
				{
					ShieldBreak.Play();
					if (GameData.Instance.SoundEFF == 1 && sndShieldBreak)
					{
						sndShieldBreak.Play();
					}
				}
                // After the shield absorbs the hit, the king keeps its X and is moved to Y = SC_Y
                // - 320.
                Transform kingRoot = other.transform.parent;
                Game02EnemyKing EnemyKing = kingRoot.Find("script").GetComponent<Game02EnemyKing>();
                EnemyKing.Ypos = SC_Y-320;
                EnemyKing.SetPosition(EnemyKing.Xpos, EnemyKing.Ypos);
			}
            else
            {
                // Without a shield the king ends the game: the game-over effect plays at the
                // hero's root and Game02Main is set to game over.
                GameEffectOver.view(true);
                GameEffectOver.instance.SetPosition(this.parent.transform.position);
                GameEffectOver.instance.UseEndCallback(false);
                Game02Main.Instance.SetGameOver(true);
                ViewCheck = false;
            }
        }
    }

    void OnControllerColliderHit (ControllerColliderHit hit)
    {
        Collider other = hit.collider;

        // During flight, touching a collider tagged Wall ends the flight; PlayerProcess then
        // clears the velocity and restarts the gauge.
        if (CheckPoint == 2)
        {
            if (other.tag == "Wall")
            {
				CheckPoint = 0;
                DebugMsg.Log("hold");
            }
        }
        else if (other.tag == "Bottom")
        {
            DebugMsg.Log("Bottom");
            if (CheckPoint == 2)
            {
                bgScrollValue = bgScrollValueBase;
                Game02EnemyKing.instance.ScrollDown(transform.position.y,isBad);
                DebugMsg.Log("End");
            }
        }
    }

	/// <summary>
	/// Starts the wall slide: dust plays and the gauge state resets, but Angle is not reset here.
	/// With controlTyep 0 the gauge appears at once; with controlTyep 1 it stays hidden until the
	/// first press calls ShowJumpGauge.
	/// </summary>
	private void SlideEffectOn()
	{
		EffDust.Play();
        if (Game02Main.Instance.controlTyep == 0)
        {
		    JumpGauge.transform.parent.gameObject.SetActiveRecursively(true);
            isGauge = true;
        }
		JumpGauge.sliderValue = 0.0f;
		slidePoint = 0;
		slidingtime = 0.0f;
        dirGauge = 0;
    }
	
	/// <summary>
	/// Ends the slide and hides the gauge. Clearing isGauge means controlTyep 1 needs a new press
	/// to show the gauge again.
	/// </summary>
	private void SlideEffectOff()
	{
		EffDust.Stop();
		JumpGauge.transform.parent.gameObject.SetActiveRecursively(false);
		JumpGauge.sliderValue = 0.0f;
		slidePoint = 0;
		slidingtime = 0.0f;
        dirGauge = 0;
        isGauge = false;
    }

    public void ShowJumpGauge()
    {
        // No gauge appears in burn mode, so with controlTyep 1 the gauge cannot fill while
        // burning.
        if (!Game02Main.Instance.BurnCheck)
        {
            JumpGauge.transform.parent.gameObject.SetActiveRecursively(true);
            isGauge = true;
        }
    }

    /// <summary>
    /// CharacterController-based movement, used when moveTyep is not 0. Flight keeps the launch
    /// velocity from ReJump0 and ends only through the Wall hit in OnControllerColliderHit.
    /// </summary>
    private void PlayerProcess()
    {
        switch (CheckPoint)
        {
            case 0:
                moveDirection = Vector3.zero;
                CheckPoint = 1;
                SlideEffectOn();
                break;
            case 1:
                // Gravity builds up on the downward velocity while sliding.
                moveDirection.y -= gravity * Time.deltaTime;
                controller.Move(moveDirection * Time.deltaTime);
                stayTime += Time.deltaTime;
                if (stayTime > 0.01f)
                {
                    stayTime = 0;
                    // The gauge wraps: a step that reaches 100 is followed by a reset to 0, and
                    // values past 100 are clamped so the slider reads full.
                    if (Angle >= 100)
                    {
                        Angle = 0;
                    }
                    Angle += speedGauge;
                    if (Angle > MAX_SLIDE_POINT * 10)
                    {
                        JumpGauge.sliderValue = 1.0f;
                        Angle = MAX_SLIDE_POINT * 10;
                    }
                    else
                    {
                        JumpGauge.sliderValue = 0.01f * Angle;
                    }
                }
                break;
            case 2:
                Game02Background.Instance.MoveSide(bgScrollValue);
                controller.Move(moveDirection * Time.deltaTime);
                break;
            default:
                break;
        }        
    }

	/// <summary>
	/// Moves the hero by setting positions directly; each case updates Xpos and Ypos, and
	/// SetPosition applies them at the end.
	/// </summary>
	private void PlayerProcess01()
    {
        switch(CheckPoint)
        {
			case 0:  //대기
				// Waiting: sink by Speed, but not below SC_Y - SC_H + 40. Outside burn mode
				// sliding starts at once. In burn mode the hero climbs toward SC_M instead; with
				// Speed 4 a step drops 4 and then adds 8, a net rise of 4, clamped at SC_M.
				Ypos-=Speed;
				if(Ypos <= SC_Y-SC_H+40)
				{
					Ypos = SC_Y-SC_H+40;
				}

                if (Game02Main.Instance.BurnCheck)
                {
                    if (Ypos <= SC_M)
                    {
                        Ypos += Speed * 2;
                        if (Ypos >= SC_M)
                        {
                            Ypos = SC_M;
                        }
                    }
                }
                else
                {
                    CheckPoint = 1;
                    SlideEffectOn();
                }
                break;
            case 1:
				// Sliding: sink by Speed per step, held at SC_Y.
				Ypos-=Speed;
                if (Ypos <= SC_Y)
                {
                    Ypos = SC_Y;
                }

                // controlTyep 0 fills the gauge continuously and wraps. Example with speedGauge 3:
                // 96, 99, then 102 clamped to 100, then 3 on the next step.
                if (Game02Main.Instance.controlTyep == 0)
                {

                    stayTime += Time.deltaTime;
                    if (stayTime > 0.01f)
                    {
                        stayTime = 0;
                        if (Angle >= 100)
                        {
                            Angle = 0;
                        }
                        Angle += speedGauge;
                        if (Angle >= 100)
                        {
                            JumpGauge.sliderValue = 1.0f;
                            Angle = 100;
                        }
                        else
                        {
                            JumpGauge.sliderValue = 0.01f * (Angle + 1);
                        }
                    }
                }
                else if (Game02Main.Instance.controlTyep == 1)
                {
                    // controlTyep 1 fills only while the screen is held and the gauge is showing.
                    // With easyGauge (speedGauge 5) it climbs to 100, counts back down to 0 and
                    // climbs again; without it, it wraps to 0 as with controlTyep 0.
                    if (Game02UIControl.Instance.bPressed && isGauge)
                    {
                        stayTime += Time.deltaTime;
                        if (stayTime > 0.01f)
                        {
                            stayTime = 0;
                            if (!easyGauge && dirGauge == 0 && Angle >= 100)
                            {
                                Angle = 0;
                            }
                            if (dirGauge == 0)
                            {
                                Angle += speedGauge;
                            }
                            else
                            {
                                Angle -= speedGauge;
                            }
                            if (Angle >= 100)
                            {
                                JumpGauge.sliderValue = 1.0f;
                                Angle = 100;
                                if (easyGauge)
                                {
                                    dirGauge = 1;
                                }
                            }
                            else
                            {
                                JumpGauge.sliderValue = 0.01f * (Angle + 1);
                                if (easyGauge && Angle == 0)
                                {
                                    dirGauge = 0;
                                }
                            }
                        }
                    }

                    if (Game02UIControl.Instance.bPressed && isGauge == false)
                    {
                        ShowJumpGauge();
                    }
                }
                break;
            case 2:
                // Flight: step sideways by Move_Xpos. Once past X = 0, the background scroll eases
                // by 2 per step down to its base.
                if (Dir == 5)
                {
                    Xpos += Move_Xpos;
                    if (Xpos > 0 && bgScrollValue > bgScrollValueBase)
                    {
                        bgScrollValue-= 2;
                        DebugMsg.Log("slow Right");
                    }
                }
                else if(Dir == 4)
                {
                    Xpos -= Move_Xpos;
                    if (Xpos < 0 && bgScrollValue > bgScrollValueBase)
                    {
                        bgScrollValue-=  2;
                        DebugMsg.Log("slow Left");
                    }
                    
                }
                Ypos += Move_Ypos;
                if (Move_Ypos > Move_Ypos_Base)
                {
                    Move_Ypos-= 2;
                }
                // Above SC_Y + SC_H - 300 the hero is held at that line, and the overshoot becomes
                // score and world scroll; for example, Ypos 12 above the line adds 12.
                if (Ypos >= SC_Y + SC_H - 300)
                {
                    Game02Main.Instance.AddScroe((int)(Ypos) - (SC_Y + SC_H - 300));
                    Game02EnemyKing.instance.ScrollDown(Ypos, isBad);
                    Game02Background.Instance.MoveSide(bgScrollValue);
                    Ypos = SC_Y + SC_H - 300;
                }
                else
                {

                }

                // Reaching the opposite wall (SC_X + SC_W - 100 on the right, SC_X + 98 on the
                // left) lands the hero. It stops there, Angle resets, the normal body shows and
                // the shield sprite returns to match Hp.
                if (Dir == 5)
                {
                    if (Xpos >= SC_X + SC_W - 100)
                    {
                        Xpos = SC_X + SC_W - 100;
                        CheckPoint = 0;
                        Angle = 0;
                        SetBody(STATE_BODY_DEFAULT);
						SetShield(Hp);
					}
                }
                else if(Dir ==4)
                {
                    if (Xpos <= SC_X + 98)
                    {
                        Xpos = SC_X + 98;
                        CheckPoint = 0;
                        Angle = 0;
                        SetBody(STATE_BODY_DEFAULT);
                        SetShield(Hp);
                    }
                }

                break;
            case 3:
                // Falling after an unshielded pot hit, with no lower bound in this method.
                Ypos -= D_SPEED;
                break;
		}
        SetPosition(Xpos, Ypos);
	}
	
	/// <summary>
	/// Resets the hero for a new run: places it at the right wall facing right and clears motion
	/// and shield. It then applies item effects from MHMain.useItemState, unless isRevival is set;
	/// isRevival is then cleared, so only one init skips the items.
	/// </summary>
	public void init()
    {
        CheckPoint = 0;
        SlideEffectOff();

        Xpos = SC_X + SC_W - 100;
        Ypos = SC_Y + SC_H - 320;
        SetPosition(Xpos, Ypos);
        ViewCheck = true;

        Dir = 5;
        Speed = 4;
        CheckPoint = 0;
        Angle = 0;
		Move_Xpos = 0.0f;
        Move_Ypos = 0.0f; 
        Move_Width = 0;
        Move_Height = 0;

        Height = 40;
        Kind = 0;
		Hp = 0;
		
        SetDirection(Dir);

		// Jump height grows by 5 for every full 10 of the character's CHAR_JUMP stat, e.g. a stat of
		// 37 adds 15.
		Height += (GameData.Instance.CharState[GameData.Instance.MY_CharIdex, Constant.CHAR_JUMP]/10)*5;
        speedGauge = SPEED_GAUGE_NORMAL;
        easyGauge = false;

		if (isRevival)
		{
			isRevival = false;
		}
		else
		{
            // Slot 0 halves the sink speed to 2, slot 1 gives the fast bouncing gauge, and slot 2
            // starts the run with one shield.
            if (MHMain.Instance.useItemState[0])
            {
                Speed -= 2;
            }
            if (MHMain.Instance.useItemState[1])
            {
                speedGauge = SPEED_GAUGE_FAST;
                easyGauge = true;
            }
            if (MHMain.Instance.useItemState[2])
            {
                Hp = 1;
				
            }
            
        }
        SetShield(Hp);
        SetHero();
		
    }
    public Vector3 GetPosition()
    {
        return parent.transform.position;
    }
    public void SetPosition(float x, float y)
    {
        // Moves the root object, keeping its Z.
        parent.transform.position = new Vector3(x, y, parent.transform.position.z);
    }
    public void SetDirection(int dir)
    {
        // Facing left mirrors this object's X scale; facing right makes the root's X scale
        // positive.
        if (dir == 4)
        {
            transform.localScale = new Vector3(-Mathf.Abs(transform.localScale.x), transform.localScale.y, transform.localScale.z);
        }
        else if(dir == 5)
        {
            parent.transform.localScale = new Vector3(Mathf.Abs(parent.transform.localScale.x), parent.transform.localScale.y, transform.localScale.z);
        }
    }
    public void SetShield(int type)
    {
        // Type 0 hides the shield and resets its animation; any other value shows it.
        if(type == 0)
        {
			Shield.Hide(true);
			Shield.PlayAnim(0);
        }
        else
        {
			Shield.Hide(false);
        }
    }

	public void SetPause()
	{
        SlideEffectOff();
        EffDust.Stop();		
	}
	
	/// <summary>
	/// Picks the character art. When CharChange + 1 reaches MAX_CHAR_LEVEL the head uses ID 10 +
	/// index, so index 3 gives 13. Fire is turned off either way.
	/// </summary>
	public void SetHero()
	{
		int viewID =0;
		
		if( (GameData.Instance.CharChange[GameData.Instance.MY_CharIdex]+1) >=Constant.MAX_CHAR_LEVEL )
		{
			viewID = 10+GameData.Instance.MY_CharIdex;
			
			if(fire)
			{
				fire.SetActiveRecursively(false);	
			}
		}
		else
		{
			viewID = GameData.Instance.MY_CharIdex;
			
			if(fire)
			{
				fire.SetActiveRecursively(false);	
			}			
		}
		
		if(head)
		{
			head.PlayAnim(viewID);  	
		}
		
		SetBody(STATE_BODY_DEFAULT);
    }
	/// <summary>
	/// Restores the no-item defaults that init sets, without moving the hero.
	/// </summary>
	public void ResetItem()
	{
        Speed = 4;
        speedGauge = SPEED_GAUGE_NORMAL;
        easyGauge = false;
		Hp = 0;
        SetShield(Hp);
		SetHero();
	}
	/// <summary>
	/// Body sprites use viewID % 10, so a maxed character with index 3 (ID 13) plays body animation
	/// 3. The flying state shows bodyFly and hides body; the default state does the reverse.
	/// </summary>
	private void SetBody(int state)
	{
		int viewID=0;
		if( (GameData.Instance.CharChange[GameData.Instance.MY_CharIdex]+1) >=Constant.MAX_CHAR_LEVEL )
		{
			viewID = 10+GameData.Instance.MY_CharIdex;
		}
		else
		{
			viewID = GameData.Instance.MY_CharIdex;
		}
		
		if (state ==STATE_BODY_DEFAULT)
		{
			if (body)
			{
				body.Hide(false);
				body.PlayAnim(viewID%10);
			}
			if (bodyFly)
			{
				bodyFly.gameObject.SetActiveRecursively(false);
			}			
		}
		else
		{
			if (body)
			{
				body.Hide(true);
			}
			if (bodyFly)
			{
				bodyFly.gameObject.SetActiveRecursively(true);
				bodyFly.PlayAnim(viewID%10);
			}
		}
		
    }
	
    /// <summary>
    /// True while waiting or sliding on a wall (CheckPoint 0 or 1), the same states in which
    /// ReJump0 accepts a jump.
    /// </summary>
    public bool IsSlide()
    {
        if (CheckPoint <= 1)
        {
            return true;
        }
        return false;
    }
	
}
