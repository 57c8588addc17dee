using UnityEngine;

public class Game01Enemy : MonoBehaviour
{
	public bool ViewCheck;		// 화면 출력 상태
	public float Xpos;			// X 좌표
	public float Ypos;			// Y 좌표
	public int Width;			// 가로길이
	public int Height;			// 세로길이
	
	public int Move_Xpos;		// X 값 증가량
	public int Move_Ypos;		// Y 값 증가량
	public int Move_Width;		// 가로길이 이동폭
	public int Move_Height;		// 세로길이 이동폭
	
	public int Kind;			// 타입 구분
	public float Speed;			// 이동속도
	public int Dir;				// 이동방향
	public int Angle;			// 움직이는 각도
	public int CheckPoint;
	public int AniCount_0;		// 구간애니메이션 적용시 사용되는 보정값
	public int AniCount_1;		// 구간애니메이션 적용시 사용되는 보정값
	public int MoveFrame;		// Y축 이동 프레임수
	public int FaceType;		// 얼굴 타입
	
	GameObject enemyObject;			// 배경 애니메이션을 적용할 오브젝트
	PackedSprite fish;				// Fish Sprite
	GameObject targetObject;		// 낚시줄 객체
	public GameObject hitObject;	// 낚시줄 객체에 맞는 객체
	
	float currTime = 0.0f;
	
	void Start()
	{
		enemyObject = transform.root.gameObject;
		targetObject = null;
		
		// Hook objects have no Fish child, so fish stays null and face changes skip the sprite.
		if(enemyObject.tag != "Hook") {
			fish = enemyObject.transform.Find("Fish").GetComponent<PackedSprite>();
			Width = (int)fish.width;
			fish.PlayAnim( FaceType );
		}
	}
	
	void Update()
	{
		if (!Game01Main.instance.Operations_Run) return;
		
		currTime += Time.deltaTime;
		
		// A step runs at most once per frame and only after more than 0.01 s has passed. Each step
		// moves a fixed amount that is not scaled by elapsed time.
		if (currTime > 0.01f)
		{
			Game01EnemyProcess();			
			currTime = 0.0f;
		}
	}
	
	void OnDestroy()
    {
    }
	
	void Game01EnemyProcess()
	{
		if (ViewCheck) {
			if (targetObject == null) {
				///////////////
				// 이동 속도 //
				///////////////
				if (Kind == 5) {	// 직선 이동
					Xpos -= Speed;
				}
				else if (Kind == 6) {	// 지정 구역 에서만 이동
					if (Angle == 1) {
						Xpos -= Speed;
					}
					else {
						if (Dir == 0) {
							// Kind 6 walks until 15 steps before CheckPoint, then stands still. At
							// CheckPoint, Dir becomes a countdown from 220. Below 100 the face
							// turns angry, and at 0 it walks again with a new CheckPoint of 150 to
							// 180.
							if (AniCount_0 + 15 < CheckPoint) {
								Xpos -= Speed;
							}
							
							if (++AniCount_0 == CheckPoint) {
								AniCount_0 = 0;
								Dir = 220;
								
								SetEnemyFace( 1 );
						        enemyObject.animation.Play( "Puffer_ready" );

							}
						}
						else {
							if (FaceType == 1 && Dir < 100) {
								SetEnemyFace(2);
								enemyObject.animation.Play("Puffer_anger");
							}
							
							if (--Dir <= 0) {
								SetEnemyFace( 0 );
								Dir = 0;
								CheckPoint = MiniUtils.MY_RandSpace(150, 180);
							}
						}
					}
				}
				else if (Kind == 7) {
					// Kind 7 moves left until Xpos reaches AniCount_0, then sinks 5 per step.
					if (CheckPoint == 0) {
						Xpos -= Speed;
						if (Xpos <= AniCount_0) {
							CheckPoint = 1;
							AniCount_0 = 0;
						}
					}
					else if (CheckPoint == 1) {
						Ypos += 5;
					}
				}
				else if (Kind == 8) {
					// Kind 8 rises 10 per step until it passes SC_Y, then waits about 30 steps. It
					// then drops 50 per step and hides once it is 50 below the bottom edge.
					if (AniCount_0 == 0) {
						Ypos -= 10;
						CheckPoint = 0;
						if (Ypos <= Game01Main.instance.SC_Y) {		// 플레이 화면 상단 넘어갔을때 초기화
							AniCount_0 = 1;
						}
					}
					else if (AniCount_0 <= 30) {
						AniCount_0++;
					}
					else {
						Ypos += 50;
						CheckPoint = 1;
						
						// 헌재는 적당히 넘어갔을때로 수정 50
						if (Ypos - Height / 2 >= Game01Main.instance.SC_Y + Game01Main.instance.SC_H + 50) 
						{
							ViewCheck = false;
						}
					}
				}
				else {
					Xpos -= Speed;
				}
				
				// 위치 갱신
				enemyObject.transform.position = new Vector3(Xpos, Ypos, enemyObject.transform.position.z);
			}
			else {	// 낚시줄에 맞혔을때만 자기 객체를 적용함.
				// Once hooked, x stays fixed and y follows the line.
				enemyObject.transform.position = new Vector3(Xpos, targetObject.transform.position.y, enemyObject.transform.position.z);
				
				// 플레이 화면 하단 넘어갔을때 초기화
				if (enemyObject.transform.position.y - Height / 2 >= Game01Main.instance.SC_Y + Game01Main.instance.SC_H + 50) 
				{
					ViewCheck = false;
				}
			}
			
			// 플레이 화면 왼쪽 끝 넘어갔을때 초기화
			if (Xpos + Width / 2 < Game01Main.instance.SC_X - 20) 
			{
				ViewCheck = false;
			}
		}
	}
	
	public void SetEnemyFace(int type)
	{
		FaceType = type;
		
		if (fish != null) {
			fish.PlayAnim( FaceType );
		}
	}
	
	// 연결 대상 낚시줄 객체 지정
	public void SetTargetObject(GameObject obj)
	{
		this.targetObject = obj;
		
		if (obj != null) {
			// 포지션 수정
			enemyObject.transform.position = new Vector3(enemyObject.transform.position.x, enemyObject.transform.position.y, targetObject.transform.position.z - 2);
			
			// 애니메이션 종료
			if (fish != null && fish.animation != null) {
				fish.animation.Stop();				
			}
		}
	}
	
	public GameObject GetTargetObject()
	{
		return targetObject;
	}
	
	void OnTriggerEnter(Collider col) 
	{
		// Only an object in its drop phase, with AniCount_0 above 30, catches the enemies it
		// touches.
		if( AniCount_0 > 30 )
		{
			if( col.tag == "Enemy" )
			{
				Game01Enemy tempEnemy = col.gameObject.transform.parent.transform.Find("script").GetComponent<Game01Enemy>();
				if( tempEnemy )
				{
					tempEnemy.SetTargetObject( this.gameObject );
				}
			}
		}
	}
	
	public void StartEffect()
	{
	}
	
	public void Pause(){
		if (fish != null && fish.animation != null) {
			fish.animation.Stop();				
		}
	}
	
	public void Resume(){
		if (fish != null && fish.animation != null) {
			fish.animation.Play();				
		}
	}


}
