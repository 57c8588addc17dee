/*
 * Logs on start and closes the card game view when OnFinishedCardAnimation is called.
 */
using UnityEngine;

public class CardAnimation : MonoBehaviour
{
	public CardAnimation ()
	{
	}
	
	private void  Start ()
	{
		Debug.Log ("CardAnimation start");
	}
	
	private void  Update ()
	{
	}
	
	public void  OnFinishedCardAnimation ()
	{
		Debug.Log ("OnFinishedCardAnimation");
		CardGame.view (false);
	}
}
