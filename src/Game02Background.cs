/*
 * Keeps one vertical offset that scrolls two side sprites together. MoveSide lowers the offset and
 * wraps it, and each Update pushes the current offset to both sprites.
 */
using UnityEngine;

public class Game02Background : MonoBehaviour {
	public Sprite sideLeft;
	public Sprite sideRight;
	
	float nLeftPixel;
	
	private static Game02Background _instance;

	public static Game02Background Instance
	{
		get
		{
			if(_instance == null)
			{
				_instance = FindObjectOfType(typeof(Game02Background)) as Game02Background;

				if(_instance == null)
				{
					_instance = new GameObject ("script", typeof(Game02Background)).GetComponent<Game02Background> ();
				}
			}
			
			return _instance;
		}
	}

	void Start () {
	}
	
	void Update () {
		sideLeft.SetLowerLeftPixel(new Vector2(0,nLeftPixel));
		sideRight.SetLowerLeftPixel(new Vector2(0,nLeftPixel));
	}
	
	public void MoveSide(float move)
	{
		nLeftPixel -= move;
		// Example: an offset of 5 moved by 8 gives -3, which wraps to 1024; the leftover 3 is
		// dropped, not carried over.
		if(nLeftPixel <= 0)
		{
			nLeftPixel = 1024;
		}
	}
	
	public void resetLeftPixcel()
	{
	}
}
