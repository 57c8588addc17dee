/*
 * Destroys its own GameObject once more than five seconds have accumulated.
 */
using UnityEngine;


public class BurningStart : MonoBehaviour
{
	private float currTime;
	
	

	void Start ()
	{
	}
	
	void Update ()
	{
		currTime += Time.deltaTime;
		if (currTime > 5f) {
			Destroy (base.gameObject);
		}
	}
}
