/*
 * Runs the hero of a jumping game on a Rigidbody: launches set its velocity directly, Update adds
 * an extra downward force each frame, and steering comes either from held left/right keys (KeyType
 * 0) or from a facing value that walls, taps and tilt flip (KeyType 1). Start calls init, then
 * calls FirstJump only while Game01Main reports Operations_Run. Trigger contacts add combo and
 * rebound through StartJump. Deadly contacts and the Bottom collider set Die, which a shield (Hp
 * 1) absorbs once with a relaunch; otherwise the object is deactivated. Pause and Resume freeze
 * and restore velocity.
 */
using UnityEngine;

public class Game01Player : MonoBehaviour
{
    //----------------------------------------------------------------------------------
    //	PUBLIC
    //----------------------------------------------------------------------------------
    public bool ViewCheck = false;      // visible check 
    public int Kind = 0;                // kind of coin in pocket or touched coin kind
    /// <summary>
    /// Facing and steering code: 0 moves and faces left and 1 right, while 4 and 5 are set by
    /// MoveLeft and MoveRight and read only by SetJump for key steering.
    /// </summary>
    public int Dir = 0;
    public int Angle = 0;               // current Angle of player   
    public int CheckPoint = 0;

    public int AniCount_0 = 0;          // animation count of head and body
    public int AniCount_1 = 0;

    public int MoveFrame = 0;

    private const int Default_JumpVelocity = 800;     // default jump power
    private const int Default_BurningVelocity = 1000;     // default burning power
    private const int Default_MoveVelocity = 5;       // default left, right power by key
    /// <summary>
    /// Copied into downForce by init and added each frame in Update on top of the Rigidbody's own
    /// gravity.
    /// </summary>
    private const float Default_DownForce = -300f;

    /// <summary>
    /// Set from the 800 default in init and raised there by the character's speed stat; StartJump,
    /// StartReJump and the KeyType 1 burning launch read it.
    /// </summary>
    public int JumpVelocity;     // jump power
    public int BurningVelocity;     // burning power
    /// <summary>
    /// Horizontal speed: in KeyType 1 launches it is ±250 (±500 when burning) added to the start
    /// velocity; in KeyType 0 it is the key value 5, pushed by SetJump as a velocity change.
    /// </summary>
    public int MoveVelocity;     // left, right power by key

    public PackedSprite head;   // player head sprite
    public PackedSprite body;   // player body sprite
    public GameObject fire;     // fire effect sprite

    /// <summary>
    /// Its x is the base that every launch adds MoveVelocity to.
    /// </summary>
    private Vector3 velocity_init;  // init velocity
    public float downForce;     // value of down force at tick
    /// <summary>
    /// Once it passes one second, Update calls SetJump on every frame while MoveVelocity is
    /// positive, since nothing here resets it.
    /// </summary>
    private float currTime;                            // current time used time calculating

    /// <summary>
    /// True while a left or right key is held; KeyType 0 launches keep MoveVelocity only while it
    /// is set and zero it otherwise.
    /// </summary>
    private bool keyPressed = false;

    /// <summary>
    /// While it is non-null and the player is alive, Update pins the player's y to this object.
    /// </summary>
    private GameObject targetObject = null;   // hooked object the player follows


    //----------------------------------------------------------------------------------
    //	PRIVATE
    //----------------------------------------------------------------------------------
    private bool Die = false;           // collide bad enemy or close bottom visible true
    /// <summary>
    /// Set by Pause and cleared by Resume; while it is set, Update and both collision handlers
    /// return at once.
    /// </summary>
    private bool bPause;

    private float oldPositionY;

    public int Hp = 0;   // hp:0, hp:1 is have only shield {0:normal, 1:shield}
    public PackedSprite Shield =null;   // sheild sprite when hp is 1
    public ParticleSystem ShieldBreak;  // effect when shield break
    public AudioSource sndShieldBreak;  // sound when shield break

    /// <summary>
    /// Awake this instance.
    /// </summary>
    void Awake()
    {
        // Captured before Start launches the player, so later jumps build on the resting velocity
        // rather than on the current one.
        velocity_init = rigidbody.velocity;     
		Dir = 5;

        // Shrinks the player to 80% in x and y once, at creation; later facing flips keep the
        // magnitude through Mathf.Abs.
        transform.localScale = new Vector3(transform.localScale.x * 0.8f, transform.localScale.y * 0.8f, transform.localScale.z);
    }

    // Use this for initialization
    void Start()
    {
        // init runs even when the game is not running, so stats, sprites and the shield state are
        // ready before any launch.
        init();
        DebugMsg.Log("Vector3.Left(" + Vector3.left.x + ", " + Vector3.left.y + ", " + Vector3.left.z + ")");
        DebugMsg.Log("Vector3.right(" + Vector3.right.x + ", " + Vector3.right.y + ", " + Vector3.right.z + ")");
        if (!Game01Main.instance.Operations_Run)
        {
            return;
        }
        oldPositionY = transform.position.y;
        // init has just set Dir to 1, so the first launch goes right at +250 in x and is 200
        // faster upward than a normal jump.
        FirstJump();
    }
    
    // Update is called once per frame
    void Update()
    {
        if (bPause)
            return;

        if (!Game01Main.instance.Operations_Run)
        {
            return;
        }
        
        // ForceMode.Force applies the -300 pull continuously, scaled by the physics step.
        rigidbody.AddForce(new Vector3(0, downForce, 0), ForceMode.Force);

        oldPositionY = transform.position.y;

        currTime += Time.deltaTime;
        if (currTime > 1 && MoveVelocity > 0)
        {
            SetJump();
        }
            
        // While burning, the pull is applied a second time this frame, doubling it. The player is
        // relaunched whenever it falls to within 200 above SC_Y, and hook following is skipped.
        if (Game01Main.instance.BurnCheck)
        {
            // do burning process
            rigidbody.AddForce(new Vector3(0, downForce, 0), ForceMode.Force);
            if (transform.position.y <= Game01Main.instance.SC_Y + 200)
            {
                BurningJump();
            }
        }
        else if (targetObject != null && !Die)
        {
            // Only y follows the hooked object, so physics still moves x. A Die set by the check
            // below stops the following and blocks collision handling, but does not deactivate the
            // object.
            transform.position = new Vector3(transform.position.x, targetObject.transform.position.y, transform.position.z);

            if (transform.position.y >= Game01Main.instance.SC_Y + Game01Main.instance.SC_H + 50)
            {
                Die = true;
            }
        }
    }

    /// <summary>
    /// Resets per-life state. GameData.Instance must be ready, because stats and sprites come from
    /// the selected character. Hp is not reset here, so a shield carries over.
    /// </summary>
    public void init()
    {
        Die = false;                    // collide enemy or close bottom visible true
        ViewCheck = true;               // visible check true

        Dir = 1;

        MoveFrame = 0;
        AniCount_0 = 0;     // head and body animation count value
        AniCount_1 = 0;     // head and body animation count value

        Angle = 0;          // angle
        Kind = 0;           // coin kind in pocket
        downForce = Default_DownForce;

        // The speed stat is added next with integer division first: a stat of 37 gives 37/10*5 =
        // 15, so JumpVelocity becomes 815.
        JumpVelocity = Default_JumpVelocity;

        // jump power apply used item value
        JumpVelocity += GameData.Instance.CharState[GameData.Instance.MY_CharIdex, Constant.CHAR_SPEED] / 10 * 5;

        BurningVelocity = Default_BurningVelocity;

        SetHero();

        if (Hp == 1)
        {
            SetShield(1);
        }
        else
        {
            SetShield(0);
        }
    }

    /// <summary>
    /// Dir values other than 0 or 1 leave MoveVelocity unchanged.
    /// </summary>
    public void FirstJump()
    {
        if (Dir == 0)
        {
            MoveVelocity = -250;
        }
        else if (Dir == 1)
        {
            MoveVelocity = 250;
        }

        rigidbody.velocity = new Vector3(velocity_init.x + MoveVelocity, JumpVelocity + 200, rigidbody.velocity.z);
    }

    /// <summary>
    /// Normal rebound after enemy, item and gem hits. KeyType 0 launches with the current
    /// key-driven MoveVelocity and then zeroes it if no key is held; KeyType 1 first sets ±250 from
    /// Dir.
    /// </summary>
    public void StartJump()
    {
        if (Game01Main.instance.KeyType == 0)
        {
            //	not move jump
            rigidbody.velocity = new Vector3(velocity_init.x + MoveVelocity, JumpVelocity, rigidbody.velocity.z);

            if (!keyPressed)
                MoveVelocity = 0;
        }
        else
        {
            if (Dir == 0)
            {
                MoveVelocity = -250;
            }
            else if (Dir == 1)
            {
                MoveVelocity = 250;
            }

            rigidbody.velocity = new Vector3(velocity_init.x + MoveVelocity, JumpVelocity, rigidbody.velocity.z);
        }
    }
    
    
    /// <summary>
    /// Same as StartJump except that the KeyType 1 launch gets 200 extra upward speed; it is used
    /// when the shield absorbs a death.
    /// </summary>
    public void StartReJump()
    {
        if (Game01Main.instance.KeyType == 0)
        {
            rigidbody.velocity = new Vector3(velocity_init.x + MoveVelocity, JumpVelocity, rigidbody.velocity.z);
            
            if (!keyPressed)
                MoveVelocity = 0;
        }
        else
        {
            if (Dir == 0)
            {
                MoveVelocity = -250;
            }
            else if (Dir == 1)
            {
                MoveVelocity = 250;
            }

            rigidbody.velocity = new Vector3(velocity_init.x + MoveVelocity, JumpVelocity + 200, rigidbody.velocity.z);
        }
    }


    /// <summary>
    /// Key steering push: adds MoveVelocity directly to the x velocity, rightward for Dir 5 and
    /// leftward for Dir 4; any other Dir does nothing.
    /// </summary>
    public void SetJump()
    {
        // not use
        if (Game01Main.instance.KeyType == 1)
            return;

        if (Dir == 5)
            rigidbody.AddForce(Vector3.right * MoveVelocity, ForceMode.VelocityChange);
        else if (Dir == 4)
            rigidbody.AddForce(Vector3.left * MoveVelocity, ForceMode.VelocityChange);
    }

    /// <summary>
    /// KeyType 0 relaunches upward at BurningVelocity; KeyType 1 instead uses JumpVelocity + 500
    /// with ±500 sideways, so BurningVelocity does not apply there.
    /// </summary>
    public void BurningJump()
    {
        if (Game01Main.instance.KeyType == 0)
        {
            rigidbody.velocity = new Vector3(velocity_init.x + MoveVelocity, BurningVelocity, rigidbody.velocity.z);
            
            if (!keyPressed)
                MoveVelocity = 0;
        }
        else
        {
            if (Dir == 0)
            {
                MoveVelocity = -500;
            }
            else if (Dir == 1)
            {
                MoveVelocity = 500;
            }

            rigidbody.velocity = new Vector3(velocity_init.x + MoveVelocity, JumpVelocity + 500, rigidbody.velocity.z);
        }
    }

    /// <summary>
    /// Only rebounds through StartJump; Die and Hp are untouched.
    /// </summary>
    public void CollisionEnemy()
    {
        StartJump();
    }

    /// <summary>
    /// Pressing sets Dir 4 and pushes once through SetJump. Releasing zeroes MoveVelocity, which
    /// also stops the repeated pushes from Update.
    /// </summary>
    public void MoveLeft(bool value)
    {
        // not use
        if (Game01Main.instance.KeyType == 1)
            return;

        if (!value)
        {
            MoveVelocity = 0;
            keyPressed = false;
        }
        else
        {
            Dir = 4;
            MoveVelocity = Default_MoveVelocity;
            keyPressed = true;
            SetJump();
        }
    }

    /// <summary>
    /// Mirror of MoveLeft, using Dir 5.
    /// </summary>
    public void MoveRight(bool value)
    {
        // not use
        if (Game01Main.instance.KeyType == 1)
            return;

        if (!value)
        {
            MoveVelocity = 0;
            keyPressed = false;
        }
        else
        {
            Dir = 5;
            MoveVelocity = Default_MoveVelocity;
            keyPressed = true;
            SetJump();
        }
    }

    /// <summary>
    /// Passing null stops Update from pinning the player's height.
    /// </summary>
    public void SetTargetObject(GameObject obj)
    {
        targetObject = obj;
    }

    //-----------------------------------------------------------------------------
    //		Collision and Coin get process
    //-----------------------------------------------------------------------------

    void OnTriggerEnter(Collider col)
    {
        if (bPause)
            return;
        if (Die)
            return;

        // Collision Coin
        GameObject go = col.transform.root.gameObject;

        // Enemies and items both carry a Game01Enemy on a child named script under the collider's
        // root object, and its Kind picks the reaction.
        if (col.tag == "Enemy" || col.tag == "Item")
        {
            Game01Enemy enemy_script = go.transform.Find("script").GetComponent<Game01Enemy>();
            // Kind 6 is harmless and rebounds while RevivalCount_1 is above zero; otherwise only
            // FaceType 2 kills and any other face rebounds.
            if (enemy_script.Kind == 6)
            {
                // rebirth player
                if (Game01Main.instance.RevivalCount_1 > 0)
                {
                    GameObject effect = Instantiate(Resources.Load("Prefabs/Effect_hit")) as GameObject;
                    effect.transform.position = go.transform.position;
                    if (Game01Main.instance != null)
                    {
                        Game01Main.instance.AddCombo(go);
                    }

                    StartJump();
                }
                else
                {
                    //	calm enemy do not die player
                    if (enemy_script.FaceType == 2)
                    {
                        // The game-over effect is shown only when there is no shield; with one,
                        // the Die block at the end spends the shield instead.
                        Die = true;

                        if (0 == Hp)
                        {
                            GameEffectOver.view(true);
                            GameEffectOver.instance.SetPosition(this.transform.position);
                            GameEffectOver.instance.UseEndCallback(false);
                        }
                    }
                    else
                    {
                        GameObject effect = Instantiate(Resources.Load("Prefabs/Effect_hit")) as GameObject;
                        effect.transform.position = go.transform.position;
                        if (Game01Main.instance != null)
                        {
                            Game01Main.instance.AddCombo(go);
                        }

                        StartJump();
                    }
                }
            }
            else if (enemy_script.Kind == 7)
            {
                //---------------------------------------------------------------------
                // check item check player
                //---------------------------------------------------------------------
                if (enemy_script.CheckPoint == 1)
                {
                    // need gameover player
                    // show endType
                    if (0 == Hp)
                    {
                        GameEffectOver.view(true);
                        GameEffectOver.instance.SetPosition(this.transform.position);
                        GameEffectOver.instance.UseEndCallback(false);
                    }

                    // The shared Die block at the end either spends the shield or deactivates the
                    // player.
                    Die = true;
                }
                else
                {
                    GameObject effect = Instantiate(Resources.Load("Prefabs/Effect_hit")) as GameObject;
                    effect.transform.position = go.transform.position;
                    if (Game01Main.instance != null)
                    {
                        Game01Main.instance.AddCombo(go);
                    }

                    StartJump();
                }
            }
            else
            {
                GameObject effect = Instantiate(Resources.Load("Prefabs/Effect_hit")) as GameObject;
                effect.transform.position = go.transform.position;

                // Other kinds always spawn the hit effect, but they only add combo and rebound
                // when the enemy has no target object.
                if (null == enemy_script.GetTargetObject())
                {
                    if (Game01Main.instance != null)
                    {
                        Game01Main.instance.AddCombo(go);
                    }

                    StartJump();
                }
            }
            
        }
        else if (col.tag.Equals("Hook"))
        {
            Game01Enemy enemy_script = go.transform.Find("script").GetComponent<Game01Enemy>();

			// Only hooks with CheckPoint 1 react: a shield is spent instead of grabbing, and
			// without one the player attaches so that Update follows the hook.
			if ( enemy_script.CheckPoint == 1 ) 
			{
				if ( Hp == 1 )
				{
                    Hp = 0;
                    SetShield(Hp);
                    //effect
                    if (ShieldBreak)
                    {
                        ShieldBreak.Play();

                        // The sound plays only when SoundEFF is 1, and only inside the ShieldBreak
                        // branch.
                        if (GameData.Instance.SoundEFF == 1)
                        {
                            if (sndShieldBreak)
                            {
                                sndShieldBreak.Play();
                            }
                        }
                    }
				}
				else
				{
					SetTargetObject( go );
				}
			}

        }
        else if (col.tag.Equals("Jem"))
        {
            // Gems add combo and a small effect without a rebound.
            GameObject effect = Instantiate(Resources.Load("Prefabs/Effect_hitSmall")) as GameObject;
            effect.transform.position = go.transform.position;
            if (Game01Main.instance != null)
            {
                Game01Main.instance.AddCombo(go);
            }
        }

        // Shared outcome for any branch above that set Die. A shield is consumed, Die is cleared
        // and the player relaunches through StartReJump; without a shield the object and its
        // children are deactivated.
        if ( Die )
		{
			if ( Hp == 1 )
			{
				Hp = 0;

                SetShield(0);

				Die = false;

				StartReJump();


                if (ShieldBreak)
                {
                    ShieldBreak.Play();

                    if (GameData.Instance.SoundEFF == 1)
                    {
                        if (sndShieldBreak)
                        {
                            sndShieldBreak.Play();
                        }
                    }
                }
            }  
			else
			{
				this.gameObject.SetActiveRecursively(false);
			}
		}
	}

	/// <summary>
	/// Handles solid contacts by collider name: Bottom kills or spends the shield, and Wall
	/// reverses facing.
	/// </summary>
	void OnCollisionEnter(Collision collision) {
		if (bPause)
			return;
		if (Die)
			return;
		
		Collider other = collision.collider;

		if ( other.name == "Bottom" )
		{
			// close bottom process
			// body down
			Die = true;

            if (Die)
            {
                // GameOver

                if (Hp == 1)
                {
                    Hp = 0;

                    SetShield(0);

                    Die = false;

                    StartReJump();

                    if (ShieldBreak)
                    {
                        ShieldBreak.Play();

                        if (GameData.Instance.SoundEFF == 1)
                        {
                            if (sndShieldBreak)
                            {
                                sndShieldBreak.Play();
                            }
                        }
                    }
                }
                else
                {
                    // Unlike the trigger path, the game-over effect is shown here together with
                    // the deactivation.
                    GameEffectOver.view(true);
                    GameEffectOver.instance.SetPosition(this.transform.position);
                    GameEffectOver.instance.UseEndCallback(false);

                    this.gameObject.SetActiveRecursively(false);
                }

            }
		}
		else if ( other.name == "Wall" )
		{
			// Dir, scale sign and x velocity flip together, with 50 added upward.
			// SetDelayTime(0.5f) holds off tilt steering in Game01UIControl for about half a
			// second, after which the delay returns to 0.
			if ( Dir == 0 )
			{
				Dir = 1;
                Game01UIControl.Instance.SetDelayTime(0.5f);
                transform.localScale = new Vector3(Mathf.Abs(transform.localScale.x), transform.localScale.y, transform.localScale.z);
				rigidbody.velocity = new Vector3(Mathf.Abs(rigidbody.velocity.x), rigidbody.velocity.y + 50f, rigidbody.velocity.z);
			}
			else if ( Dir == 1 )
			{
				Dir = 0;
                Game01UIControl.Instance.SetDelayTime(0.5f);
                transform.localScale = new Vector3(-Mathf.Abs(transform.localScale.x), transform.localScale.y, transform.localScale.z);
				rigidbody.velocity = new Vector3(-Mathf.Abs(rigidbody.velocity.x), rigidbody.velocity.y + 50f, rigidbody.velocity.z);
			}
		}
	}

    /// <summary>
    /// Velocity kept while the body is kinematic; Resume restores it and then clears it.
    /// </summary>
    private Vector3 velocity_temp;

    public void Pause ()
	{
        bPause = true;
        // Stored before isKinematic is set, because the body stops responding to physics once it
        // is kinematic.
        velocity_temp = rigidbody.velocity;
		rigidbody.isKinematic = true;

		if( head )
			head.animation.Stop();
		if( body )
			body.PauseAnim();
	}

	public void Resume ()
	{
		if(head.animation)
			head.animation.Play();
		if( body )
			body.UnpauseAnim();
		rigidbody.isKinematic = false;
        // Set only after isKinematic is cleared, so the saved motion resumes under physics.
        rigidbody.velocity = velocity_temp;
        velocity_temp = Vector3.zero;
        bPause = false;
	}

	public bool GetDie()
	{
		return Die;
	}

	/// <summary>
	/// Clearing Die reactivates the object and its children; setting it only raises the flag.
	/// </summary>
	public void SetDie( bool bDie )
	{
		Die = bDie;

		if( !Die )
		{
			gameObject.SetActiveRecursively(true);
		}
	}

	public void SetHero()
	{
		int heroSpriteIndex = 0;

		// Characters whose CharChange + 1 reaches MAX_CHAR_LEVEL use head sprite 10 + index (index
		// 2 gives 12). The body plays the sprite at index % 10, which is 2 either way, and fire is
		// hidden in both branches.
		if ( GameData.Instance.CharChange[GameData.Instance.MY_CharIdex] + 1 >= Constant.MAX_CHAR_LEVEL )
		{
			heroSpriteIndex = 10 + GameData.Instance.MY_CharIdex;
			if ( fire )
			{
				fire.SetActiveRecursively(false);
			}
		}
		else
		{
			heroSpriteIndex = GameData.Instance.MY_CharIdex;
            if (fire)
            {
                fire.SetActiveRecursively(false);
            }
        }

		if( head )
			head.PlayAnim(heroSpriteIndex);
		if( body )
			body.PlayAnim(heroSpriteIndex%10);

	}

    /// <summary>
    /// Tap steering for KeyType 1: toggles Dir between 0 and 1, flips scale and x velocity, and
    /// adds 50 upward. It does nothing while paused, because Pause makes the body kinematic.
    /// </summary>
    public void ChangeDir()
    {
        if (Game01Main.instance.KeyType == 0)
            return;

        if (!rigidbody.isKinematic)
        {
            if (Dir == 0)
            {
                Dir = 1;
                transform.localScale = new Vector3(Mathf.Abs(transform.localScale.x), transform.localScale.y, transform.localScale.z);
                rigidbody.velocity = new Vector3(Mathf.Abs(rigidbody.velocity.x), rigidbody.velocity.y + 50f, rigidbody.velocity.z);
            }
            else if (Dir == 1)
            {
                Dir = 0;
                transform.localScale = new Vector3(-Mathf.Abs(transform.localScale.x), transform.localScale.y, transform.localScale.z);
                rigidbody.velocity = new Vector3(-Mathf.Abs(rigidbody.velocity.x), rigidbody.velocity.y + 50f, rigidbody.velocity.z);
            }
        }
    }

    /// <summary>
    /// Tilt steering: turns only when the requested dir differs from the current one, and unlike
    /// the tap version it adds no upward speed.
    /// </summary>
    public void ChangeDir(int dir)
    {
        if (Game01Main.instance.KeyType == 0)
            return;

        if (!rigidbody.isKinematic)
        {
            if (Dir == 0 && dir == 1)
            {
                Dir = 1;
                transform.localScale = new Vector3(Mathf.Abs(transform.localScale.x), transform.localScale.y, transform.localScale.z);
                rigidbody.velocity = new Vector3(Mathf.Abs(rigidbody.velocity.x), rigidbody.velocity.y, rigidbody.velocity.z);
            }
            else if (Dir == 1 && dir == 0)
            {
                Dir = 0;
                transform.localScale = new Vector3(-Mathf.Abs(transform.localScale.x), transform.localScale.y, transform.localScale.z);
                rigidbody.velocity = new Vector3(-Mathf.Abs(rigidbody.velocity.x), rigidbody.velocity.y, rigidbody.velocity.z);
            }
        }
    }

    public void SetShield(int type)
    {
        // Type 0 hides the shield and resets it to animation 0; any other value only shows it.
        if (0 == type)
        {
            //visible false
            Shield.Hide(true);
            Shield.PlayAnim(0);
        }
        else
        {
            Shield.Hide(false);
        }
    }
}
