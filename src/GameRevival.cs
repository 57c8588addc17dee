/*
 * Plays the revival animation for the current game. Start closes the result screen. When the
 * animation ends, the controller matching GAME_STATE is told to revive before this overlay
 * destroys itself.
 */
using UnityEngine;

public class GameRevival : MonoBehaviour {
	#region Public Variable
	#endregion Public Variable
	
	#region Private Variable
	#endregion Private Variable
	
	#region Instance Method
	static public GameRevival	instance = null;
	static public void	view(bool isflag) {
		if( isflag == true ) {
			if( instance == null ) {
				GameObject	go = (GameObject)Instantiate(Resources.Load("Prefabs/GameRevival"));
				// Unlike the other overlays, the script sits on the prefab root, so view(false)
				// destroys its own gameObject.
				instance = go.transform.GetComponent<GameRevival>();
			}
		}else {
			if( instance != null ) {
				Destroy(instance.gameObject);
			}
		}
	}
	#endregion Instance Method
	
	#region MonoBehaviour function
	// Use this for initialization
	void Start () {
		GameResult.view(false);
	}
	
	// Update is called once per frame
	void Update () {
	}
	#endregion MonoBehaviour function
	
	#region Private Function
	public void	OnAnimaionEnd() {
		// StartRevival runs before view(false), so the game revives while this object still
		// exists. A GAME_STATE outside the three games revives nothing.
		StartRevival();
		view(false);
	}
	
	private void	StartRevival() {
		switch( MHMain.Instance.GAME_STATE )
		{
		case Constant.GAME_01 : Game01Main.instance.GameRevival_01();		break;
		case Constant.GAME_02 : Game02Main.Instance.GameRevival_02();		break;
		case Constant.GAME_03 : Game03Main.Instance.GameRevival_03();		break;
		}
	}
	#endregion Private Function
}
