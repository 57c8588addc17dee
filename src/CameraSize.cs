/*
 * In Awake, letterboxes or pillarboxes the camera to a 640x960 aspect and stores the resulting
 * viewport in rect for other code to read.
 */
using UnityEngine;


public class CameraSize : MonoBehaviour
{
	public Rect rect;
	
	
	
	void Awake ()
	{
		Camera cam = base.transform.GetComponent<Camera> ();
		float screenWidth = Screen.width;
		float screenHeight = Screen.height;
		float targetWidth = 640f;
		float targetHeight = 960f;
		if (screenWidth / screenHeight > targetWidth / targetHeight) {
			float fittedWidth = Screen.height * (targetWidth / targetHeight);
			float unusedWidth = 1f - fittedWidth / screenWidth;
			cam.rect = new Rect (unusedWidth / 2f, 0f, 1f - unusedWidth, 1f);
		} else {
			// For example, at 1080x1920 the fitted height is 1620 and 0.15625 is unused, so y is
			// about 0.078 and height is 0.84375. Equal aspects leave cam.rect unchanged.
			if (screenWidth / screenHeight < targetWidth / targetHeight) {
				float fittedHeight = Screen.width * (targetHeight / targetWidth);
				float unusedHeight = 1f - fittedHeight / screenHeight;
				cam.rect = new Rect (0f, unusedHeight / 2f, 1f, 1f - unusedHeight);
			}
		}
		this.rect = cam.rect;
	}
}
