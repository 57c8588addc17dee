/*
 * Moves one falling object in game 02 whose behavior is chosen by Kind. Update takes at most one
 * step per call, once more than 0.01 seconds have gathered and the main game's run flag is set.
 * Xpos and Ypos are kept here and copied onto the parent transform. Once Ypos falls more than 20
 * below SC_Y, ViewCheck is cleared and the same Update destroys the parent object. A countdown
 * started by SetWarning holds a kind 0 object in place before it starts to fall.
 */
using UnityEngine;

public class Game02Enemy : MonoBehaviour {
		
	public GameObject parent;	
	public PackedSprite body;
	public int Kind;
	public int AniCount_0;
	public int AniCount_1;
	public int Move_Ypos;
	public bool ViewCheck;
	public float Xpos;
	public float Ypos;
	float frameTime;
	
	int warningCount;
	public PackedSprite objWarning;
	
	void Start () 
	{
		ViewCheck = true;
	}
	
	void Update () 
	{
		frameTime += Time.deltaTime;
		// frameTime resets even when the run flag is off, so time spent stopped does not build up
		// into a burst of steps.
		if (frameTime > 0.01)
		{
			if (Game02Main.Instance.Operations_Run)
			{
				EnemyProcess();
			}
			frameTime = 0;
		}
		
		if (!ViewCheck)
		{
			Destroy(parent);
		}
	}
	
    public void SetPosition(int x, int y)
    {
		Xpos = x;
		Ypos = y;
        parent.transform.position = new Vector3(x, y, parent.transform.position.z);
    }
	
	void EnemyProcess()
	{
		switch(Kind)
		{
			case 0: //StarBall
				// Example: SetWarning sets 100; the warning switches to animation 1 when the count
				// reaches 30 and hides at 0, and only the step after that starts the fall.
				if (warningCount > 0)
				{
					warningCount--;
					if (warningCount == 0)
					{
						if(objWarning) objWarning.Hide(true);
					}
					else if (warningCount == 30)
					{
						if(objWarning) objWarning.PlayAnim(1);
					}
					
					
				}
				else
				{
					Ypos -=Move_Ypos;					
					SetRealPosition(Xpos,Ypos);
				}
			break;
			case 1: //bird
				break;
			case 2: //sign
				if (Game02Player.instance == null) return;
				// Signs and bombs move down only while the player's Ypos is at least SC_Y + SC_H -
				// 300; otherwise they keep their place.
				if (Game02Player.instance.Ypos >= Game02Main.Instance.SC_Y + Game02Main.Instance.SC_H - 300)
				{
					Ypos -= Move_Ypos;
					SetRealPosition(Xpos,Ypos);	//상대 스크롤...
				}
			break;
			case 3: //bomb
				if (Game02Player.instance == null) return;
				if (Game02Player.instance.Ypos >= Game02Main.Instance.SC_Y + Game02Main.Instance.SC_H - 300)
				{
					Ypos -= Move_Ypos;
					SetRealPosition(Xpos,Ypos);	//상대 스크롤...
				}
				SetRealPosition(Xpos,Ypos);
			break;
			case 4://diamond
				Ypos -=Move_Ypos;
				SetRealPosition(Xpos,Ypos);
			break;
		}
		
        if (this.Ypos < Game02Main.Instance.SC_Y - 20)
        {
            ViewCheck = false;
        }
	}
	
	void SetRealPosition(float x, float y)
    {
        parent.transform.position = new Vector3(x,y,parent.transform.position.z);
    }
	
	public void SetSignType(int type)
    {
		// AniCount_1 stores the type for every Kind, but only Kind 2 picks an animation, and a
		// type outside 0 to 5 leaves the current animation playing.
		AniCount_1 =type;
		if(Kind == 2)
		{
			switch(AniCount_1)
			{
				case 0:
					body.PlayAnim(0);
			        break;
				case 1:
					body.PlayAnim(2);
			        break;
				case 2:
					body.PlayAnim(3);
			        break;
				case 3:
					body.PlayAnim(1);
			        break;
				case 4:
					body.PlayAnim(4);
			        break;
				case 5:
					body.PlayAnim(5);
			        break;
			}
		}
		else if(Kind == 3)
		{
		}
	}
	
	public void ChangeDiaColor()
	{
		if (Kind == 4)
		{
			// Only a diamond (Kind 4) whose AniCount_0 is 1 switches to animation 1; every other
			// call does nothing.
			if (AniCount_0==1)
			{
				body.PlayAnim(1);
			}
		}
	}
	
	public void SetWarning()
	{
		warningCount = 100;
		if(objWarning) 
		{
			objWarning.Hide(false);
			objWarning.PlayAnim(0);
		}
			
	}
}
