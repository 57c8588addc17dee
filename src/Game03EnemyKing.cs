/*
 * Moves the large Game03 enemy vertically in 0.1-second steps while Game03Main allows it, with
 * three modes chosen by Game03Main.BurnCheck and burningEndingAni. Normally it creeps by Move_Ypos
 * each step while MouthFrame is 0, after skipping any delay steps that SetGreatDelay queued. In
 * the burn ending it moves back to y = -450 and then takes a speed scaled by BurnCount_1. Under
 * BurnCheck it is held no lower than SC_Y - 60. Entering a trigger tagged Bottom plays face
 * animation 2 and throws the hero. view creates and destroys the static Instance.
 */
using UnityEngine;
using System.Collections;
using System;
using System.Diagnostics;

public class Game03EnemyKing : MonoBehaviour {

	private const float G03_ENEMY_SPEED = 1f;
	private const float G03_ENEMY_SPEED_STEP = 0.5f;
	private const float G03_ENEMY_SPEED_MAX = 5f;
	private const int GREAT_DELAY = 20;

	public float Xpos = 0; // 화면 중 x 위치
	public float Ypos = 0; // 화면 중 y 위치
	
	private int MouthFrame = 0; // 캐릭터 입상태
	
	private float frameTime;

	public PackedSprite body; // 몸 이미지
	public PackedSprite face; // 얼굴 이미지

	public bool burningEndingAni = false; // 이감 엔딩 애니메이션 체크

	public float Move_Ypos = 0;
	
	private int baseDelay = 0;
	
	private int MoveDelyCount = 0;
	
	public Animation downAni = null;



	public GameObject parent;
	
	void Start () {
		MouthFrame = 0;
		
		Ypos = -450; 
		
		SetPosition(Xpos, Ypos);
		
		Move_Ypos = G03_ENEMY_SPEED; 
	}
	
	// Update is called once per frame
	void Update () {
		frameTime += Time.deltaTime;
		
		if (frameTime > 0.1f) {
			if (Game03Main.Instance.Operations_Run) {
				Process ();
			}
			
			frameTime = 0;
		}  
	}
	
	
	// 게임 진행 화면
	void Process () {
		if (!Game03Main.Instance.BurnCheck) {
			if (burningEndingAni) {
				if (MouthFrame == 0) {
					Ypos+=Move_Ypos;          
					if (Ypos > -450) {
						
						Ypos = -450;
						burningEndingAni = false;
						
						if(Game03Main.Instance.BurnCount_1 >= 1){
							// Speed grows by 0.5 per burn and is capped at 5. BurnCount_1 = 3
							// gives 1 + 1.5 = 2.5, and 8 or more gives 5.
							Move_Ypos = Mathf.Min(G03_ENEMY_SPEED+Game03Main.Instance.BurnCount_1*G03_ENEMY_SPEED_STEP,G03_ENEMY_SPEED_MAX);
						} else {
							Move_Ypos = G03_ENEMY_SPEED;
						}
						
						SetPosition (Xpos, Ypos);
					} else {
						parent.transform.Translate(0,Move_Ypos,0);
					}
				}
			} else {
				
				if (MouthFrame == 0) {
					// Each skipped step uses up one delay step. SetGreatDelay copies baseDelay,
					// which stays 0 until SetBaseDelay sets it to 20, or 2 seconds at this step
					// rate.
					if(MoveDelyCount>0){
						MoveDelyCount--;
						
						return;
					}
					
					
					Ypos+=Move_Ypos;          
					parent.transform.Translate(0,Move_Ypos,0);
					
				} else {
					
				}
			}
			
		} else {
			Ypos+=Move_Ypos;
			
			// When a step would carry it below SC_Y - 60, it snaps to that floor.
			if (Ypos < Game03Main.Instance.SC_Y-60) {
				
				Ypos = Game03Main.Instance.SC_Y-60;
				
				SetPosition (Xpos, Ypos);
			}else{
				parent.transform.Translate(0,Move_Ypos,0);
			}
		}
	}
	
	public void SetPosition(float x, float y) {
		parent.transform.position = new Vector3(x, y, parent.transform.position.z);
	}
	
	public Vector3 GetPosition() {
		return parent.transform.position;
	}
	
	//애니
	public void SetFaceAnimation(int type) {
		MouthFrame = type;
		
		if (face) {
			face.PlayAnim(type);
		}
	}
	
	public int GetMouthFame() {
		return MouthFrame;
	}

	
	public void SetPause() {
		if (face) {
			face.PauseAnim();
		}
	}
	
	//애니
	public void SetResume() {
		if (face) {
			face.Animating = true;
		}
	}
	
	public void SetPositionSync() {
		if (Ypos < -450) {
			Ypos = -450;
		}
		
		SetPosition(Xpos, Ypos);
	}
	
	void OnTriggerEnter(Collider collider) {
		String TpName = collider.tag;
		
		if (TpName == "Bottom") {
			StartCoroutine("GameOverAni");
		}
	}
	
	public void SetGreatDelay() {
		MoveDelyCount = baseDelay; 
		
	}
	
	public void SetBaseDelay() {
		baseDelay = GREAT_DELAY;
	}
	
	IEnumerator GameOverAni() {
		SetFaceAnimation(2);
		
		yield return new WaitForSeconds(0.4f);
		
		if (Game03Player.Instance != null) {
			Game03Main.Instance.ThrowHero(Game03Player.Instance.GetDirection());
		}
	}
	
	public void PlayAnimaion() {
		if (downAni && !downAni.isPlaying) {
			downAni.Play();
		}
	}
	
	public static Game03EnemyKing Instance = null;
	public static void view(bool isflag) {
		if (isflag) {
			if (Instance == null) {
				GameObject go = (GameObject)Instantiate (Resources.Load ("Prefabs/Game03/Jiant"));
				Instance = go.GetComponent<Game03EnemyKing> ();
			}
			
		} else {
			if (Instance != null)
			{
				// view never assigns parent, so this destroys whatever parent the prefab's
				// serialized field references.
				GameObject.Destroy(Instance.parent);
				Instance = null;		
			}
		}
	}
	
}
