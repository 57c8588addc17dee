// A plain stand-in for the sprite library's static sprite (its texture offset), written for this project.
using UnityEngine;

public class Sprite : MonoBehaviour
{
	Vector2 mLowerLeftPixel;

	public Vector2 lowerLeftPixel { get { return mLowerLeftPixel; } }

	public void SetLowerLeftPixel(Vector2 lowerLeft) { mLowerLeftPixel = lowerLeft; }
}
