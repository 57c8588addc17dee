/*
 * Drives the hero of the third game. A static view call creates one hero from a prefab or destroys
 * it, and Awake sets the movement values and shrinks the hero to 80%. Each frame, while Game03Main
 * allows play, Update adds gravity to the vertical velocity and moves the CharacterController.
 * Jump sets that velocity for a rise or, when pressed again in mid-air, for a fast drop. Landing
 * collisions drive scoring through Game03Main: the combo type comes from the block tag, each new
 * block is counted once, Kind 4 blocks add burn points, and a wall hit ends the game.
 */
using UnityEngine;

public class Game03Player : MonoBehaviour
{
	// Walk speed (world units) (walk, backwards & strafe speed)
	private const float Defalut_Speed = 600.0f;

	public const float Defalut_Gravity = 1700.0f;

	// Jump velocity (world units per second)
	private const float Defalut_JumpSpeed = 1000.0f;

	public float Xpos;		//X
	public float Ypos;		//Y
	private float frameTime;

	public float speed;
	public float jumpSpeed;
	public float gravity;
		
	private CollisionFlags collisionFlags;
	public bool Jumpcheck;
	public bool SlideCheck;
	
	public Game03Enemy bottomBlock = null;

	public PackedSprite body;
	public PackedSprite head;
	public GameObject fire;
	
	private bool downStep = false;
	
	// prefab
	[HideInInspector]
	public GameObject parent;
	// character component
	public CharacterController controller;
	private Vector3 moveDirection = Vector3.zero;

	// Bool for using controller component
	private bool useController = true;
	
	public static Game03Player Instance = null;
	// view
	// flag: true = view, false = hide
	public static void view(bool isflag)
	{
		if ( isflag == true ) 
		{
			if ( Instance == null ) 
			{
				// The prefab root is kept as parent, and SetPosition, GetPosition and destruction
				// act on it rather than on this component's transform.
				GameObject obj = (GameObject)Instantiate( Resources.Load("Prefabs/Game03/Game03_Hero") ) ;
				Instance = obj.GetComponent<Game03Player>();
				Instance.parent = obj;
				if( Instance.useController) {	
					Instance.controller = obj.GetComponent<CharacterController>(); 					
				}
			}
		}
		else 
		{
			if ( Instance != null ) 
			{
				Destroy( Instance.parent );
				// Clearing Instance lets the next view(true) build a fresh hero.
				Instance = null;
			}
		}
	}

	void Awake()
	{
		collisionFlags = CollisionFlags.Below;
		Jumpcheck = false;

		speed = Defalut_Speed;
		jumpSpeed = Defalut_JumpSpeed;
		gravity = Defalut_Gravity;

		// Only x and y shrink to 80%; z keeps its scale.
		transform.localScale = new Vector3( transform.localScale.x*0.8f, transform.localScale.y*0.8f, transform.localScale.z );
	}

	void Start()
	{	
		frameTime = 0f;		
		
		Init();
	}

	void Update()
	{
		// frameTime accumulates so Process runs at most once per 0.1 s window, and only while play
		// is running; the timer resets either way.
		frameTime += Time.deltaTime;
		if(frameTime>0.1f) 
		{ 
			if( Game03Main.Instance.Operations_Run )
				Process(); 
			frameTime = 0f;
		}		
		
		if( Game03Main.Instance.Operations_Run) 
		{
			if( useController) 
			{					
				// Velocity is integrated per frame. At 60 fps with gravity 1700, the vertical
				// speed drops by about 28 each frame, so a 1000 jump peaks after about 0.59 s,
				// roughly 294 units up.
				moveDirection.y -= gravity * Time.deltaTime;
				collisionFlags = controller.Move(moveDirection * Time.deltaTime);
			}
			else {
				
				rigidbody.AddForce( new Vector3(0, -gravity, 0), ForceMode.Force);
			}
		}
		
		// IsGrounded returns false, so Jumpcheck is cleared by the collision handlers rather than
		// here.
		if (IsGrounded ())
			Jumpcheck = false;

	}
	
	void Process()
	{
		if(SlideCheck) 
		{
		}
	}

	void OnTriggerEnter(Collider other)
	{
		string tg = other.tag;
		if(tg =="Jem" ) {
			
			Game03Enemy enemy = other.GetComponent<Game03Enemy>();
			GameObject effect = Instantiate( Resources.Load("Prefabs/Effect_hitSmall") ) as GameObject;
			effect.transform.position = other.transform.position;
			
			if(Game03Main.Instance != null) {
				Game03Main.Instance.AddCombo(enemy, 0);
			}
			return;
		}
	}
	
	void OnControllerColliderHit(ControllerColliderHit hit)
	{
		string tg = hit.collider.tag;
		
		if( Jumpcheck ) 
		{
			// When the monster's mouth frame is 2, the jump ends here and the method returns, so
			// the Wall, Bottom and Enemy tags are not checked for this hit.
			if( Game03Main.Instance.monster.GetMouthFame() == 2 ) 
			{
				Jumpcheck = false;
				return;
			}
			else if( tg =="Enemy_Wow"|| tg =="Enemy_Good" || tg =="Enemy_Bad" ) 
			{						
				Jumpcheck = false;
				gravity = Defalut_Gravity;
				// The Game03Enemy sits on the parent of the collider that was hit, not on the
				// collider itself.
				Transform tmpHit = hit.collider.gameObject.transform.parent;
				Game03Enemy enemy = tmpHit.GetComponent<Game03Enemy>();
				
				// ShowEffect type 1 marks a hit from a fast drop (downStep) and type 0 a normal
				// landing; Kind 4 blocks get their own effect below instead.
				if(enemy.Kind != 4) {
					if (downStep)
					{
						enemy.ShowEffect(transform.position, 1);					
					}
					else
					{
						enemy.ShowEffect(transform.position, 0);
					}
				}

				// bottomBlock holds the last normal block landed on. Landing on it again adds no
				// count and no combo; only the drop check below runs.
				if( bottomBlock != enemy ) {
					Game03Main.Instance.blockNum++;
					// Kind 4 blocks add the game's base burn points through BurnPointSum(-1) and
					// are hidden through ViewCheck. They are never stored in bottomBlock, so every
					// hit on them counts.
					if(enemy.Kind == 4) {
						GameObject effect = Instantiate( Resources.Load("Prefabs/Effect_hit")) as GameObject;
						effect.transform.position = tmpHit.transform.position;
						
						Game03Main.Instance.BurnPointSum(-1);
						Game03Main.Instance.G3_JumpClashCheck(3);
						int addType = 0;
						// The combo type comes from the tag: Wow gives 3, Good gives 2, and any
						// other tag (Bad) gives 1.
						if( tg =="Enemy_Wow") 
						{	
							Game03Main.Instance.ActionEnemyKing(0);
							addType = 3;
							Game03Main.Instance.wowNum++;
						}
						else if( tg =="Enemy_Good")
						{
							addType = 2;
						}
						else
						{
							addType = 1;
						}
						Game03Main.Instance.AddCombo( enemy, addType );
						enemy.ViewCheck = false;
					}
					else
					{
						int addType = 0;
						if( tg =="Enemy_Wow") 
						{	
							Game03Main.Instance.ActionEnemyKing(0);
							addType = 3;
							Game03Main.Instance.wowNum++;
							
							if (downStep) Game03Main.Instance.ShakeCamera();
							
						}
						else if( tg =="Enemy_Good")
						{
							addType = 2;
						}
						else
						{
							addType = 1;
						}
						
						Game03Main.Instance.AddCombo( enemy, addType );
						bottomBlock = enemy;
						if(enemy.AniCount_0 == 0)
							enemy.StopMove();
						if( tg =="Enemy_Wow") 
						{	
							Game03Main.Instance.G3_JumpClashCheck(1);													
						}
						else if( tg =="Enemy_Good")
						{
							Game03Main.Instance.G3_JumpClashCheck(0);
						}
						else 
						{
							Game03Main.Instance.G3_JumpClashCheck(0);
						}
					}

					if (downStep)
					{
						Game03Main.Instance.DownMonster();
					}
					
				}else{
					if (downStep)
					{
						Game03Main.Instance.DownMonster();
					}
				}
			}
		}
		
		// Wall hits end the game whether or not a jump is in progress.
		if( tg =="Wall") 
		{
			DebugMsg.Log( tg ) ;
			Game03Main.Instance.SetGameOver();
		}
		
		if( tg =="Bottom") 
		{
			Jumpcheck = false;
		}

		if( tg =="Enemy")
		{
			DebugMsg.Log("Plyer colliderHit : "+tg);
			// Here the Game03Enemy is on the hit collider itself. Its parent's rigidbody is made
			// kinematic, and the hero is thrown toward -1 when Move_Xpos is negative, otherwise
			// toward 1.
			Transform enemy = hit.collider.transform;
			Game03Enemy enemyScript = enemy.GetComponent<Game03Enemy>();
			enemyScript.parent.rigidbody.isKinematic = true;
			int direction = 1;
			
			if(enemyScript.Move_Xpos < 0.0f )
				direction = -1;
			Game03Main.Instance.ThrowHero(direction);
		}
	}
	
	void Init()
	{
		SetHero();
	}
	// Set position
	public void SetInitPosition(float x, float y)
	{
		Xpos = x;
		Ypos = y;
		
		SetPosition(Xpos, Ypos);
	}

	// Update position
	// x: x (screen unit)
	// y: y (screen unit)
	public void SetPosition(float x, float y)
	{
		// Only x and y change; the prefab's z depth is kept.
		parent.transform.position = new Vector3(x, y, parent.transform.position.z);
	}

	// Get position
	public Vector3 GetPosition()
	{
		return parent.transform.position;
	}

	// Get height of model
	public float GetHeight() {
		float ret = 0.0f;
		if(useController) {
			// Returns half the controller height, or 0 when no controller is used.
			ret = controller.height/2;			
		}
		return ret;
	}
	
	public void Jump()
	{
		// downStep is cleared on every press, so only a second press during a jump sets it again.
		downStep = false;
		if( useController) 
		{
			if( !SlideCheck) 
			{
				if (!Jumpcheck )
				{
					gravity = Defalut_Gravity;
					// The zero vector stays zero after TransformDirection and the speed scale, so
					// the jump is purely vertical.
					moveDirection = new Vector3(0.0f, 0.0f, 0.0f);
					
					// Calculate actual motion
					moveDirection = transform.TransformDirection(moveDirection);
					moveDirection *= speed;
	
					// Jump! But only if the player is on the ground.
					moveDirection.y = jumpSpeed;				
					
					Jumpcheck = true;
					
					if( GameData.Instance.SoundEFF == 1 && audio != null )
					{
						audio.Play();
		
					}
				}
				else 
				{
					moveDirection.y = 0;
					// A second press in the air stops the rise and multiplies gravity by 41 (to
					// 69,700), so the hero drops almost at once. downStep tells the collision
					// handler that this was a drop. Gravity returns to normal on the next block
					// landing or the next jump.
					gravity = Defalut_Gravity*41.0f;
					
					downStep = true;
				}
			}
		}
		else {
			if( !SlideCheck) 
			{
				if ( !Jumpcheck )
				{
					Jumpcheck = true;
					parent.rigidbody.AddForce(Vector3.up*jumpSpeed, ForceMode.VelocityChange );
				}
				else
				{
					parent.rigidbody.AddForce(Vector3.down*jumpSpeed, ForceMode.VelocityChange );
					downStep = true;
				}					
			}			
		}		
	}

	public bool IsGrounded()
	{
		return false;
	}

	public void SetPause()
	{
		if(useController) {			
		}
		else {			
			parent.rigidbody.isKinematic = true;
		}

		if(parent.animation)
			parent.animation.Stop();

		if(body)
			body.PauseAnim();
	}
	
	public void SetResume()
	{
		if(useController) 
		{
		}
		else {
			parent.rigidbody.isKinematic = false;
		}
		if(parent.animation)
			parent.animation.Play();	

		if(body)
			body.Animating = true;
	}

	// direction: 1 = right,  -1 =  left
	public void ChangeDirection(int dir )
	{
		if(dir > 0) 
			transform.localScale = new Vector3(-Mathf.Abs(transform.localScale.x), transform.localScale.y, transform.localScale.z);	
		else 
			parent.transform.localScale = new Vector3(Mathf.Abs(parent.transform.localScale.x), parent.transform.localScale.y, transform.localScale.z);					
		
	}
	
	public int GetDirection() {
		int dir = 1;
		// A negative x scale counts as direction 1; any other scale counts as -1.
		if(parent.transform.localScale.x < 0) 
			dir = 1;
		else 
			dir = -1;
		return dir;
	}
	
	public void GameOverMotion(int dir)
	{
		if( useController) {
			// SlideCheck blocks every later Jump. The hero is launched sideways at dir times speed
			// with an upward jumpSpeed, and Update's gravity then brings it down.
			SlideCheck = true;

			gravity = Defalut_Gravity;
				
			moveDirection = new Vector3(dir, 0.0f, 0.0f);
			moveDirection *= speed;
			moveDirection.y = jumpSpeed;		
			
			GameObject effect = Instantiate( Resources.Load("Prefabs/Effect_hit") ) as GameObject;
			effect.transform.position = this.parent.transform.position;
		}
	}
	
	public void SetHero()
	{
		int viewID = 0;
		// At the top level the head shows frame 10 plus the character index, while the body uses
		// viewID % 10, which is the plain index. For example, index 3 gives head 13 and body 3.
		// The fire object is turned off in both cases.
		if( (GameData.Instance.CharChange[GameData.Instance.MY_CharIdex] + 1) >= Constant.MAX_CHAR_LEVEL)
		{
			viewID = 10 + GameData.Instance.MY_CharIdex;
			if( fire){
				fire.SetActiveRecursively(false);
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
}
