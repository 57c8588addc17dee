using UnityEngine;
using solvilor;

public class Game03Effect : MonoBehaviour {

	public PackedSprite effectSprite;

	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}
	
	/// <summary>
	/// Hides the sprite once the effect has finished playing.
	/// </summary>
	private void EndEffect() {
		if (effectSprite) {
			effectSprite.Hide(true);
		}
	}
}
