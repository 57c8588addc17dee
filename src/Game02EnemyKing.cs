/*
 * Drives one shared creature in game 02 that is loaded from a prefab, rises in steps and runs a
 * periodic jump phase that shakes the camera. Update takes one step every 0.1 seconds. While the
 * main game runs, that step is Process. During the game-over animation it is ProcessOver instead,
 * which keeps raising the creature until it passes SC_Y + SC_H + 200 and then clears GameOverAni.
 * JumpCount counts steps down to the next jump phase; above 30 the creature climbs. ScrollDown and
 * CheckScrollState set ScrollCheck so that one climbing step is skipped. Both climb speed and the
 * gap between jumps depend on player_AniCount_1.
 */
using UnityEngine;

public class Game02EnemyKing : MonoBehaviour {
	
	float frameTime;
	
	int JumpCount;
	public bool ScrollCheck;
	int UpCount;
	public float Xpos;
	public float Ypos;
	
	int BodyFrame;
	int MouthFrame;
	
	public PackedSprite Body;
	public PackedSprite Mouth;

	public GameObject OldObject;
	
	int GameOver_AniCount;
	
	public GameObject parent;
	
	public static Game02EnemyKing instance = null;
	
	/// <summary>
	/// True loads the prefab only when no instance exists and takes the component from its child
	/// named script; false destroys the whole loaded object.
	/// </summary>
	public static void view(bool isflag)
	{
		if (isflag)
		{
			if(instance == null)
			{
				GameObject loadObj = (GameObject)Instantiate( Resources.Load("Prefabs/Game02/Gorilla")  );
				instance = loadObj.transform.Find("script").GetComponent <Game02EnemyKing >();
				instance.parent = loadObj;
			}
		}
		else if (instance != null)
		{
			Destroy(instance.parent);
			// The instance is cleared so it can be created again.
			instance = null;
		}
	}
	
	
	void Start () 
	{
		frameTime = 0;
		JumpCount = 200;
		Xpos = parent.transform.position.x;
		Ypos = Game02Main.Instance.SC_Y-320;
		SetPosition(Xpos, Ypos);
		
		BodyFrame = 0;
		SetMouthFrame(0);
		
		GameOver_AniCount = 0;
	}
	
	void Update () 
	{
		frameTime += Time.deltaTime;
		// A step is taken once more than 0.1 seconds have gathered; the counter resets whether or
		// not a step ran.
		if (frameTime > 0.1f)
		{
			if (Game02Main.Instance.Operations_Run)
			{
				Process();
			}
			else if (Game02Main.Instance.GameOverCheck && Game02Main.Instance.GameOverAni)
			{
				ProcessOver();
			}
			frameTime = 0;
		}

	}
	
	public void Stop()
	{
		parent.animation.Stop();
	}	
	
	public void Play()
	{
		parent.animation.Play();
	}	
	
	void Process()
	{
		if(Game02Main.Instance.BurnCheck == false)
		{
			// The decrement comes before the test, so the jump phase covers counts 29 to 0. Counts
			// 29 to 21 hold Ypos at SC_Y-200. Counts 20 to 11 move it by (250-SC_M)/8 per step,
			// and count 11 pins it to SC_M-250. Counts 10 to 0 drop it by 50 per step.
			if(--JumpCount < 30)
			{
				BodyFrame ^= 1;
				
				if(JumpCount > 20)
				{
					Ypos = Game02Main.Instance.SC_Y-200;
					Game02Main.Instance.ShakeCamera();
				}
				else if(JumpCount > 10)
				{
					Ypos += (250-Game02Main.Instance.SC_M) / 8;
					SetMouthFrame(1);
					
					if(JumpCount == 11)
					{
						Ypos = Game02Main.Instance.SC_M-250;
						SetMouthFrame(0);
					}
					Game02Main.Instance.ShakeCamera();
				}
				else
				{
					Game02Main.Instance.ResetCamera();
					Ypos -= 50;
					if(JumpCount == 0)
					{
						// Example: with player_AniCount_1 at 1500, the next cycle starts at 120,
						// so 90 climbing steps (119 down to 30) pass before the next jump phase.
						if(Game02Main.Instance.player_AniCount_1 < 400)
						{
							JumpCount = 150;
						}
						else if(Game02Main.Instance.player_AniCount_1 < 1100)
						{
							JumpCount = 130;
						}
						else if(Game02Main.Instance.player_AniCount_1 < 2000)
						{
							JumpCount = 120;
						}
						else if(Game02Main.Instance.player_AniCount_1 < 5000)
						{
							JumpCount = 110;
						}
						else if(Game02Main.Instance.player_AniCount_1 < 12000)
						{
							JumpCount = 100;
						}
						else
						{
							JumpCount = 90;
						}
					}
				}
			}
			else
			{
				if(!ScrollCheck)
				{
					// Ypos rises only every fifth step: by 45, plus 23 or 15 depending on the new
					// body frame, plus a bonus from player_AniCount_1. Example: at 3000, with
					// BodyFrame turning to 1, it rises 45+15+6 = 66.
					if(++UpCount >= 5)
					{
						Ypos += 45;
						UpCount = 0;
						BodyFrame ^= 1;
						
						if(BodyFrame == 0)
						{
							Ypos += 23;
						}
						else
						{
							Ypos += 15;
						}
						if(Game02Main.Instance.player_AniCount_1 < 400)
						{
							Ypos += 0;
						}
						else if(Game02Main.Instance.player_AniCount_1 < 1500)
						{
							Ypos += 3;
						}
						else if(Game02Main.Instance.player_AniCount_1 < 5000)
						{
							Ypos += 6;
						}
						else if(Game02Main.Instance.player_AniCount_1 < 12000)
						{
							Ypos += 9;
						}
						else
						{
							Ypos += 12;
						}
					}
				}
				else
				{
					// A set ScrollCheck skips one climbing step without advancing UpCount, then is
					// cleared.
					ScrollCheck = false;
				}
			}
			
			SetBodyFrame(BodyFrame);
			SetPosition(Xpos , Ypos);
		}
	}
	
	public void Revival(){
		Ypos = Game02Main.Instance.SC_Y-320;
		SetMouthFrame(0);
		UpCount = 0;
		BodyFrame = 0;
		SetBodyFrame(BodyFrame);
		ScrollCheck = false;
		JumpCount = 200;
	}
	
	public void CheckScrollState()
	{
		if(Game02Main.Instance.BurnCheck == false)
		{
			if(JumpCount > 30)
			{
				ScrollCheck = true;
			}
		}
	}
	
    public void SetPosition(float x, float y)
    {
        parent.transform.position = new Vector3(x , y, parent.transform.position.z);
    }
    
    public Vector3 GetPosition()
    {
        return parent.transform.position;
    }

	public void ScrollDown(float y, bool isBad)
	{
		// This acts only while climbing (JumpCount above 30) and when isBad is false. Ypos is
		// lowered by SC_Y + 300 + y but never below SC_Y - 320, the same starting height used by
		// Start, Revival and ReSetData.
		if(JumpCount > 30 && isBad == false)
		{
			Ypos -= Game02Main.Instance.SC_Y + 300 + y;
			if(Ypos <= Game02Main.Instance.SC_Y-320)
			{
				Ypos = Game02Main.Instance.SC_Y-320;
			}
			SetPosition(Xpos,Ypos);
			ScrollCheck = true;
		}
	}
	
	public void SetBodyFrame(int frame)
	{
		Body.PlayAnim(frame);
	}
	
	public void SetMouthFrame(int frame)
	{
		Mouth.PlayAnim(frame);
	}
	
	public void ReSetData()
	{
		Ypos = Game02Main.Instance.SC_Y-320;
		JumpCount = 200;
		SetPosition(Xpos,Ypos);
	}
	
	public void SetBurnMode()
	{
		// Each call lowers Ypos by 10 only while it is at or above SC_Y - 320, so it can end up to
		// 10 below that height.
		if(Ypos >= Game02Main.Instance.SC_Y-320)
		{
			Ypos -= 10;
			SetPosition(Xpos,Ypos);
		}
	}
	
	public void SetPause()
	{
		Mouth.StopAnim();
	}
	
	/// <summary>
	/// Each step rises like a climbing step but without the five-step wait. The bonus grows with
	/// GameOver_AniCount: +3 for steps 0 to 2, +6 for step 3, +9 for steps 4 to 6, and +12 after
	/// that.
	/// </summary>
	void ProcessOver()
	{
		Ypos += 45;
		UpCount = 0;
		BodyFrame ^= 1;
		
		if(BodyFrame == 0)
		{
			Ypos += 23;
		}
		else
		{
			Ypos += 15;
		}
		
		if(GameOver_AniCount < 0)
		{
		}
		else if(GameOver_AniCount < 3)
		{
			Ypos += 3;
		}
		else if(GameOver_AniCount < 4)
		{
			Ypos += 6;
		}
		else if(GameOver_AniCount < 7)
		{
			Ypos += 9;
		}
		else
		{
			Ypos += 12;
		}
		GameOver_AniCount++;
		
		SetBodyFrame(BodyFrame);
		SetPosition(Xpos , Ypos);
		
		// Clearing GameOverAni stops Update from calling ProcessOver any further.
		if(Ypos > Game02Main.Instance.SC_Y + Game02Main.Instance.SC_H + 200)
		{
			Game02Main.Instance.GameOverAni = false;
		}
	}
}
