using UnityEngine;


public class CameraSize : MonoBehaviour
{
	public Rect rect;
	
	
	
	void Awake ()
	{
		Camera component = base.transform.GetComponent<Camera> ();
		float num = (float)Screen.width;
		float num2 = (float)Screen.height;
		float num3 = 640f;
		float num4 = 960f;
		// Letterboxes to 640x960. A 1536x1536 screen keeps 1024 pixels, giving x 0.1667 and width
		// 0.667. A taller screen gets bars top and bottom, and an exact match keeps its rect.
		if (num / num2 > num3 / num4) {
			float num5 = (float)Screen.height * (num3 / num4);
			float num6 = 1f - num5 / num;
			component.rect = new Rect (num6 / 2f, 0f, 1f - num6, 1f);
		} else {
			if (num / num2 < num3 / num4) {
				float num7 = (float)Screen.width * (num4 / num3);
				float num8 = 1f - num7 / num2;
				component.rect = new Rect (0f, num8 / 2f, 1f, 1f - num8);
			}
		}
		// Stored so other code can read the fitted rect.
		this.rect = component.rect;
	}
}
