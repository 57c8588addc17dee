/*
 * Shows the game-over overlay and moves on to the result screen. That happens automatically after
 * 3 seconds, or earlier by button once 1 second has passed. GameResult's Start then closes this
 * overlay through view(false), which also clears instance.
 */
using UnityEngine;

public class GameOver : MonoBehaviour
{
	#region Public Variable
	public GameObject	parent;
	#endregion Public Variable
	
	#region Private Variable
	private float	liveTime;
	public AudioSource	sndGameOver;
	#endregion Private Variable
	
	#region Instance Method
	static public GameOver	instance = null;
	static public void	view(bool isflag) {
		if( isflag == true ) {
			if( instance == null ) {
				GameObject	obj = (GameObject)Instantiate(Resources.Load("Prefabs/GameOver"));
				instance = obj.transform.Find("script").GetComponent<GameOver>();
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
	void Awake()
	{
		// 효과음 설정
		if( GameData.Instance.SoundEFF==0 && sndGameOver!=null ) 
		{
			sndGameOver.Stop();
		}
	}
	
	// Use this for initialization
	void Start () {
	}
	
	// Update is called once per frame
	void Update () {
		liveTime += Time.deltaTime;
		// Once past 3 seconds this calls GameResult.view every frame. Only the first call creates
		// the screen, since later calls find GameResult.instance set.
		if( liveTime > 3.0f ) {
			GameResult.view(true);
		}
	}
	#endregion MonoBehaviour function
	
	#region Public Function
	public void	OnButtonGameOver() {
		// Taps within the first second after the overlay appears are ignored.
		if( liveTime < 1.0f ) return;
		
		GameResult.view(true);
	}
	#endregion Public Function
}
