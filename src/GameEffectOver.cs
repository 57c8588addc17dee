/*
 * Shows the Effect_Die prefab as one shared overlay through the static view method. When its
 * animation reports an end, it removes the overlay. Only if UseEndCallback enabled it does it then
 * tell the running game's controller to continue.
 */
using UnityEngine;

public class GameEffectOver : MonoBehaviour {
	#region Public Variable
	public GameObject	parent;
	#endregion Public Variable

	#region Private Variable
	private bool	bUseCallback = false;	// 애니메이션 종료시 callback함수 사용 여부(true일 때만 callback함수 발생)
	#endregion Private Variable

	#region Instance Method
	static public GameEffectOver instance = null;
	/// <summary>
	/// Passing true loads and instantiates the prefab only while no instance is recorded. Passing
	/// false destroys the whole instantiated object held in parent.
	/// </summary>
	static public void	view(bool isflag) {
		if( isflag == true ) {
			if( instance == null ) {
				GameObject	obj = (GameObject)Instantiate(Resources.Load("Prefabs/Effect_Die"));
				instance = obj.transform.GetComponent<GameEffectOver>();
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
	// Use this for initialization
	void Start () {
	}

	// Update is called once per frame
	void Update () {
	}
	#endregion MonoBehaviour function

	#region Public Function
	public void	OnEffectEnd() {
		// Destroy takes effect at the end of the frame, so the callback below still runs on this
		// component.
		view(false);

		if( bUseCallback == false ){
			return;
		}

		// GAME_STATE picks which of the three game controllers to notify. Game 2 is sent straight
		// to game over, while games 1 and 3 only get their ready flag set. Any other state does
		// nothing.
		switch( MHMain.Instance.GAME_STATE )
		{
		case  Constant.GAME_01 :			Game01Main.instance.GameReadyCheck = true;
			break;
		case  Constant.GAME_02 : 			Game02Main.Instance.SetGameOver(true);
			break;
		case  Constant.GAME_03 :			Game03Main.Instance.GameReadyCheck = true;
			break;
		}
	}

	public void	SetPosition(Vector3 newPosition) {
		if( parent ) {
			parent.transform.position = newPosition;
		}
	}

	public void	UseEndCallback(bool bUse) {
		bUseCallback = bUse;
	}
	#endregion Public Function
}
