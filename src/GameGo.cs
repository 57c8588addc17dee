/*
 * Shows the GO overlay that follows Ready and mutes its sounds when effect sounds are off. When
 * its animation ends, it sets the ready flag on the game controller matching GAME_STATE. The
 * static view method creates one instance from the prefab and records the component found on its
 * Go child.
 */
using UnityEngine;

public class GameGo : MonoBehaviour {
	#region Public Variable
	public GameObject		parent;
	public AudioSource		sndGo;
	public AudioSource		sndBoom;
	#endregion Public Variable
	
	#region Instance Method
	static public GameGo	instance = null;
	static public void	view(bool isflag) {
		if( isflag == true ) {
			if( instance == null ) {
				GameObject	obj = (GameObject)Instantiate(Resources.Load("Prefabs/GameGO"));
				// The script sits on the child named Go, so parent keeps the prefab root and
				// view(false) destroys the whole overlay.
				instance = obj.transform.Find("Go").GetComponent<GameGo>();
				instance.parent = obj;
			}
		}else {
			if( instance != null ) {
				Destroy(instance.parent);
			}
		}
	}
	#endregion Instance Method
	
	#region MonoBehaviour function
	/// <summary>
	/// A SoundEFF of 0 means effect sounds are off, so both clips are stopped as soon as the object
	/// exists. Sources left unassigned are skipped.
	/// </summary>
	void Awake() {
		// 효과음 설정
		if( GameData.Instance.SoundEFF==0 && sndGo!=null ) {
			sndGo.Stop();
		}
		if( GameData.Instance.SoundEFF==0 && sndBoom!=null ) {
			sndBoom.Stop();
		}
	}
	
	// Use this for initialization
	void Start () {
		// Removes the Ready overlay that opened this one, so the two are not shown together.
		GameReady.view(false);
	}
	
	// Update is called once per frame
	void Update () {
	}
	#endregion MonoBehaviour function
	
	#region Private Function
	void	OnAnimationEnd() {
		// 각각에 맞는 게임상태로 바꾼다.
		switch( MHMain.Instance.GAME_STATE )
		{
		case Constant.GAME_01 :
			Game01Main.instance.GameReadyCheck = true;
			break;
		case Constant.GAME_02 :
			Game02Main.Instance.GameReadyCheck = true;
			break;
		case Constant.GAME_03 :
			Game03Main.Instance.GameReadyCheck = true;
			break;
		}
	}
	#endregion Private Function
}
