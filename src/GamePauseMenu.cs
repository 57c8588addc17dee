/*
 * Shows the pause menu overlay and routes its buttons. Resume tells the current game's UI
 * controller to resume, restart calls the game controller's Restart, and quit loads the MainMenu
 * scene. view(true) creates at most one overlay, and view(false) destroys it and clears instance
 * so the menu can be opened again.
 */
using UnityEngine;

public class GamePauseMenu : MonoBehaviour {
	#region Public Variable
	public GameObject	parent;
	#endregion Public Variable
	
	#region Instance Method
	static public GamePauseMenu	instance = null;
	static public void	view(bool isflag) {
		if( isflag == true ) {
			if( instance == null ) {
				GameObject	obj = (GameObject)Instantiate(Resources.Load("Prefabs/GamePause"));
				instance = obj.transform.Find("script").GetComponent<GamePauseMenu>();
				instance.parent = obj;
			}
		}else {
			if( instance != null ) {
				Destroy(instance.parent);
				instance = null;
			}
		}
	}
	#endregion Instance Method
	
	#region MonoBehaviour function
	// Use this for initialization
	void Start () {
	}
	
	// Update is called once per frame
	void Update () {
		// 광고화면(GCM등록창)이 있다면 ESC로는 종료하지 않는다.
		if(Input.GetKeyDown(KeyCode.Escape) && UIPopup_GCM.Instance==null) {
			// Escape acts exactly like the resume button.
			OnButtonResume();
		}
	}
	#endregion MonoBehaviour function
	
	#region Private Function
	/// <summary>
	/// Only the three known game states are handled; any other GAME_STATE just closes the menu.
	/// </summary>
	void OnButtonRestart() {
		view(false);
		
		// 각각에 맞는 게임상태로 바꾼다.
		switch( MHMain.Instance.GAME_STATE )
		{
		case Constant.GAME_01 :
			Game01Main.instance.Restart();
			break;
		case Constant.GAME_02 :
			Game02Main.Instance.Restart();
			break;
		case Constant.GAME_03 :
			Game03Main.Instance.Restart();
			break;
		}
	}
	
	void OnButtonQuit() {
		// Quitting goes straight to the MainMenu scene without resuming the game first.
		Application.LoadLevel("MainMenu");
	}
	
	void OnButtonResume() {
		// 각각에 맞는 게임상태로 바꾼다.
		switch( MHMain.Instance.GAME_STATE )
		{
		case Constant.GAME_01 :
			Game01UIControl.Instance.SetResume();
			break;
		case Constant.GAME_02 :
			Game02UIControl.Instance.SetResume();
			break;
		case Constant.GAME_03 :
			Game03UIControl.Instance.SetResume();
			break;
		}
		
		// The menu closes after the UI controller resumes, whatever GAME_STATE is.
		view(false);
	}
	#endregion Private Function
}
