/*
 * Drives one Game03 obstacle sprite in fixed steps. Update runs Process about every 0.02 seconds
 * while Game03Main allows it, and Process picks a movement rule from Kind and AniCount_0. While
 * AniCount_0 is 0 the object travels sideways by Move_Xpos. StopMove or InitBottomBlock set it to
 * 1 and make the rigidbody kinematic, after which only the vertical drop by Move_Ypos runs. Kind 5
 * first plays a warning countdown, and Kind 100 moves freely on both axes. Touching the Hero while
 * still moving freezes the object and asks Game03Main to throw the hero.
 */
using UnityEngine;
using solvilor;

public class Game03Enemy : MonoBehaviour {

   
	public GameObject parent;
    public PackedSprite body;

	// 적 정보
	public float Xpos = 0;
	public float Ypos = 0;
	public int Kind = 0;
	public int AniCount_0 = 0;
	public int AniCount_1 = 0;
	public float Move_Xpos = 0.0f;
	public float Move_Ypos = 0.0f;
	public bool AniCheck = false;
	public bool ViewCheck = false;
	public int Speed = 1;

	/// <summary>
	/// Time gathered since the last Process step.
	/// </summary>
	private float frameTime = 0.0f;
	/// <summary>
	/// Distance already dropped in the current vertical move, measured against GetHeight.
	/// </summary>
	private float SumMove = 0.0f;


	// 충격,흙 먼지
	public PackedSprite effectShock;
	public PackedSprite effectDust;
	public PackedSprite effectWarning;

	// 결과
	public int result = 0;
    /// <summary>
    /// Steps left in the Kind 5 warning; Start sets it to 20.
    /// </summary>
    int warningCount = 0;

	// Use this for initialization
	void Start () {
		SumMove = 0;

		// Kinds 100 and 5 keep the body's default animation; every other kind plays the animation
		// whose index equals Kind.
		if (body && Kind != 100 && Kind != 5) {
            body.PlayAnim(Kind);
        }

		if (effectShock) {
			effectShock.Hide(true);
		}

		if (effectDust) {
			effectDust.Hide(true);
		}

		result = 0;
		SetPositionSync();

        if(Kind == 5) {
            warningCount = 20;

            if(effectWarning) {
                effectWarning.Hide(false);
                effectWarning.PlayAnim(0);
            }
        }
	}
	
	// Update is called once per frame
	void Update () {
	
		frameTime += Time.deltaTime;

		// The timer resets to 0 instead of subtracting 0.02, so a long frame still produces a
		// single step.
		if (frameTime > 0.02) {
			if (Game03Main.Instance.Operations_Run) {
                Process();
            }
            frameTime = 0;
       }   
	}
	
	// 게임 진행 화면
	void Process(){
		if (Kind != 100) {
			if (AniCount_0 == 0) {
                // Kind 5 waits 20 steps, switching the warning to animation 1 at 10 and hiding it
                // at 0. After that it moves sideways until its rigidbody turns kinematic.
                if(Kind == 5) {
                    if(warningCount > 0) {
                        warningCount--;

                        if(warningCount == 0) {
                            if(effectWarning) {
                                effectWarning.Hide(true);
                            }
                        } else if(warningCount == 10) {
                            if(effectWarning) {
                                effectWarning.PlayAnim(1);
                            }
                        }
                    } else if(!parent.rigidbody.isKinematic) {
                        Xpos+=Move_Xpos;            
					    parent.transform.Translate(Move_Xpos,0,0);   
                    }
                } else {
                    Xpos+=Move_Xpos;            
				    parent.transform.Translate(Move_Xpos,0,0);
                }
            } else {
				if (Move_Ypos != 0) {		
					// The last step is clamped so the drop ends at the full height. For example,
					// with height 50, SumMove 45 and Move_Ypos -10, 50 <= 55, so Move_Ypos becomes
					// 45 - 50 = -5 and SumMove reaches exactly 50.
					if( GetHeight() <= SumMove+Mathf.Abs(Move_Ypos) ) {
						   Move_Ypos  = SumMove-GetHeight();
					}
					SumMove+=Mathf.Abs(Move_Ypos);
					
					Ypos+=Move_Ypos;       
					parent.transform.Translate(0,Move_Ypos,0);
					
					// After the full height is covered, both counters reset, so the next drop
					// needs a new Move_Ypos.
					if(SumMove >= GetHeight()) {
							SumMove = 0;
							Move_Ypos = 0;
					}
				} else {
	                
				}
            } 
		} else {
            Xpos += Move_Xpos;
			Ypos += Move_Ypos;
            parent.transform.Translate(Move_Xpos, Move_Ypos, 0);


            // ViewCheck clears once Xpos is more than 100 units outside the span from SC_X to SC_X
            // + SC_W.
            if (Xpos <= Game03Main.Instance.SC_X - 100 || Xpos > Game03Main.Instance.SC_X + Game03Main.Instance.SC_W + 100){
					ViewCheck = false;
			}
		}
	}
	
	public void SetPosition(float x, float y) {
		parent.transform.position = new Vector3(x, y, parent.transform.position.z);
	}
	
	public Vector3 GetPosition() {
		return parent.transform.position;    
	}
	
	public float GetHeight() {
		return body.height-2;
	}
	
	public void SetPositionSync() {
		SetPosition(Xpos, Ypos);
	}
	
	public void InitBottomBlock() {
		AniCount_0 = 1;
		parent.rigidbody.isKinematic = true;
	}
	
	public void StopMove(){
		AniCount_0 = 1;
		parent.rigidbody.isKinematic = true;

		switch (Kind) {
		case 0:
			break;
		case 1:
			break;
		case 2:
			break;
		case 3:
			break;
		case 4:
			break;
		}
	}
	
	void OnCollisionEnter(Collision collision) {
		string name = collision.collider.tag;
		
		// Reacts only while the object is still in its sideways phase and the other collider is
		// tagged Hero.
		if (AniCount_0 == 0 && name == "Hero") {
            if(Kind == 5) {
                // debug
                DebugMsg.Log("collision : " + collision.collider.tag);

                // The kinematic check means a Kind 5 object throws the hero at most once.
                if(!parent.rigidbody.isKinematic) {    
			        parent.rigidbody.isKinematic = true;

                    int dir = 1;

                    // The throw direction follows the sign of Move_Xpos; zero counts as +1.
                    if (Move_Xpos < 0) {
					    dir = -1;
				    }

				    Game03Main.Instance.ThrowHero(dir);
                }
            } else if (Kind != 100){
                parent.rigidbody.isKinematic = true;
            
				int dir = 1;
				
				if (Move_Xpos < 0) {
					dir = -1;
				}

				Game03Main.Instance.ThrowHero(dir);
			} else {
			}
		}
	}

	public void ChangeDiaColor(){
		// Applies only to a Kind 100 object that has already stopped moving.
		if (Kind == 100 && AniCount_0 == 1) {
			body.PlayAnim(1);
		}
	}

    // 효과 보여주기
    public void ShowEffect(Vector3 pos, int type) {
        // Type 0 shows the dust effect and any other value shows the shock effect, each moved to
        // pos.x. Sound plays only when SoundEFF is 1 and an AudioSource is attached.
        if (type == 0) {
            if (effectDust) {
                effectDust.transform.position = new Vector3(pos.x, effectShock.transform.position.y, effectShock.transform.position.z);
                effectDust.Hide(false);
                effectDust.PlayAnim(0);

                if (GameData.Instance.SoundEFF == 1 && audio != null) {
                    audio.Play();
                }
            }
        } else {
            if (effectShock) {
                effectShock.transform.position = new Vector3(pos.x, effectShock.transform.position.y, effectShock.transform.position.z);
                effectShock.Hide(false);
                effectShock.PlayAnim(0);

                if (GameData.Instance.SoundEFF == 1 && audio != null) {
                    audio.Play();
                }
            }
        }
    }

    // 대포 방향 바꾸기
    public void SetDir(int dir) {
        // Only -1 mirrors the object, and no other value restores a positive x scale.
        if (dir == -1) {
            transform.localScale = new Vector3(-Mathf.Abs(transform.localScale.x), transform.localScale.y, transform.localScale.z);
        }
    }
}
