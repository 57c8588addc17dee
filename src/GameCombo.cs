using UnityEngine;

public class GameCombo : MonoBehaviour 
{
	// UI
	public GameObject parant;

	public UILabel ComboCnt;
		
	void Start()
	{

	}
	
	void Update()
	{
		
	}
	
	/// <summary>
	/// Expected to be called from an animation event; destroys the whole combo popup.
	/// </summary>
	void OnAnimationEnd()
	{
		Destroy( parant );
	}
	
	// 파라메타로 받아서 콤보 셋하는 함수
	public void SetCombo(int combo)
	{
		ComboCnt.text = combo.ToString ();
	}
}
