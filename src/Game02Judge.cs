using UnityEngine;

public class Game02Judge : MonoBehaviour {
	public GameObject parent;
	public static Game02Judge instance = null;
	
	/// <summary>
	/// The instance is not cleared on hide; once its object is destroyed it compares equal to null,
	/// so a later view(true) loads a new prefab.
	/// </summary>
	public static void view(bool isflag)
	{
		if (isflag)
		{
			if(instance == null)
			{
				GameObject loadObj = (GameObject)Instantiate( Resources.Load("Prefabs/Game02/Judge")  );
				instance = loadObj.GetComponent <Game02Judge >();
				instance.parent = loadObj;
			}
		}
		else if (instance != null)
		{
			Destroy(instance.parent);
		}
	}
	
	
	public PackedSprite spriteResult;
	
	void Start () {
		
	}
	
	void Update () {
		// Follows 120 units above the player only while the run is active.
		if (Game02Main.Instance.Operations_Run )
		{
			if (Game02Player.instance != null)
			{
				parent.transform.position = new Vector3(Game02Player.instance.GetPosition().x,
					Game02Player.instance.GetPosition().y+120,parent.transform.position.z);
			}
		}
		
	}
	
	public void SetAnimaition(int type, Vector3 position)
	{
		parent.transform.position = new Vector3(position.x, position.y,  parent.transform.position.z);
		// Rating types 1 to 3 map to animations 2 to 0 in reverse; any other type keeps the
		// current animation.
		switch(type)
		{
			case 1:
				spriteResult.PlayAnim(2);
			break;
			case 2:
				spriteResult.PlayAnim(1);
			break;
			case 3:
				spriteResult.PlayAnim(0);
			break;
		}
	}
	
	public void EndAnimation()
	{
		Destroy(instance.parent);
	}
}
