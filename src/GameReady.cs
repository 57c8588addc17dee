/*
 * Shows the Ready overlay that starts a round and mutes its sound when effect sounds are off. When
 * its animation ends it opens the GO overlay, whose Start removes this one. The sequence is
 * therefore Ready, then GO, then the game's ready flag.
 */
using UnityEngine;

public class GameReady : MonoBehaviour {
	#region Public Variable
	public GameObject	parent;
	public AudioSource	sndReady;
	#endregion Public Variable
	
	#region Private Variable
	#endregion Private Variable
	
	#region Instance Method
	static public GameReady	instance = null;
	static public void	view(bool isflag) {
		if( isflag == true ) {
			if( instance == null ) {
				GameObject	obj = (GameObject)Instantiate(Resources.Load("Prefabs/GameReady"));
				instance = obj.GetComponent<GameReady>();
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
	void Awake()
	{
		// 효과음 설정
		if( GameData.Instance.SoundEFF==0 && sndReady!=null ) {
			sndReady.Stop();
		}
	}
	
	// Use this for initialization
	void Start () {
	}
	
	// Update is called once per frame
	void Update () {
	}
	#endregion MonoBehaviour function
	
	#region Private Function
	void	OnAnimationEnd() {
		// Hands off to GameGo; this overlay stays until GameGo.Start calls view(false).
		GameGo.view(true);
	}
	#endregion Private Function
}
