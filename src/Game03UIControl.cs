/*
 * Holds the third game's HUD labels, burn slider and warning overlay, and forwards screen taps,
 * pause and resume to Game03Main. Instance finds the component already in the scene or, if there
 * is none, creates one on a new object named "script".
 */
using UnityEngine;

public class Game03UIControl : MonoBehaviour 
{
	public UILabel DiaScore;
	public UILabel TotalScore;
	public UISlider BurnGauge;
	public GameObject ScreenWarning;

	public bool bPressed = false;

	private static Game03UIControl _instance;
	
	public static Game03UIControl Instance
	{
		get
		{
			if(_instance == null)
			{
				_instance = FindObjectOfType(typeof (Game03UIControl)) as Game03UIControl;
				if(_instance == null)
				{
					_instance = new GameObject( "script", typeof(Game03UIControl) ).GetComponent<Game03UIControl>();
				}
			}
			return _instance;
		}
	}
	
	void Start ()
	{
		if(ScreenWarning) 
		{
			ScreenWarning.SetActiveRecursively(false);
		}
	}

	void Update()
	{
	}

	public void OnClickScreen()
	{
		Game03Main.Instance.SetPlayerJump();
	}


	public void SetBurnGauge(int nPoint, int maxPoint)
	{
		if(BurnGauge) {
			// The slider takes a 0–1 fraction: 30 points of a 100 maximum give 0.3.
			BurnGauge.sliderValue = ( 1.0f / maxPoint ) * nPoint;
		}
	}
	
	public void SetBurnGauge(float nPoint, int maxPoint)
	{
		if(BurnGauge) {
			BurnGauge.sliderValue = ( 1.0f / maxPoint ) * nPoint;
		}
	}

	public void SetDiaScore(int score)
	{
		if( DiaScore != null )
		{	
			DiaScore.text = score.ToString();
		}
	}
	
	public void SetTotalScore(int score)
	{
		TotalScore.text = score.ToString();		
	}
	
	public void ButtonPause()
	{
		if( Game03Main.Instance != null )
		{	
			Game03Main.Instance.Pause();
		}		
	}
	
	public void SetResume()
	{
		
		if( Game03Main.Instance != null )
		{	
			Game03Main.Instance.Resume();
		}
	}

	public void SetWarning(int type)
	{
		if( type == 1) {
			// Type 1 shows the overlay and any other value hides it; the active check avoids
			// re-applying a state that is already set.
			if(!ScreenWarning.active) 
				ScreenWarning.SetActiveRecursively(true);
		}
		else {
			if(ScreenWarning.active) 
				ScreenWarning.SetActiveRecursively(false);
		}			
	}
	
}
