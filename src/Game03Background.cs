using UnityEngine;
using solvilor;

/// <summary>
/// Has no behaviour of its own.
/// </summary>
public class Game03Background : MonoBehaviour {

	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}
}
