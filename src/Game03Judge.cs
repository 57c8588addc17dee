/*
 * Shows one judgement badge at a given position. view instantiates the Game03_Judge prefab into
 * the static instance, SetAnimaition moves it and picks a result animation, and EndAnimation
 * destroys it.
 */
using UnityEngine;
using solvilor;

public class Game03Judge : MonoBehaviour {

   
	public PackedSprite spriteResult;
	public GameObject parent = null;

	// Use this for initialization
	void Start () {
	}
	
	// Update is called once per frame
	void Update () 
	{
	    
    }


	
	public void SetAnimaition(int type, Vector3 position){
		parent.transform.position = new Vector3(position.x, position.y, parent.transform.position.z);
		
		// Types 1, 2 and 3 map to animations 2, 1 and 0; any other type starts no animation.
		switch (type) {
		case 1:
			// normal	
			spriteResult.PlayAnim(2);
			break;
		case 2:
			// good
			spriteResult.PlayAnim(1);
			break;
		case 3:
			// great
			spriteResult.PlayAnim(0);
			break;
		}
		
		
	}
	
	//이펙트 종료
	public void EndAnimation(){
		Destroy (instance.parent);
	}
	
	
	public static Game03Judge instance = null;
	public static void view(bool isflag)
	{
		if (isflag) {
			if (instance == null) {
				GameObject go = (GameObject)Instantiate(Resources.Load("Prefabs/Game03/Game03_Judge"));
				instance = go.GetComponent<Game03Judge>();
				instance.parent = go;
			}
			
		} else {
			if (instance != null)
			{
				Destroy(instance.parent);
			}
		}
	}
	
	
}
