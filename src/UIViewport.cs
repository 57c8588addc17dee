/*
 * Each LateUpdate, fits this camera's viewport to the screen area between two transforms as seen
 * by the source camera, which defaults to Camera.main. It then scales the orthographic size by
 * that height.
 */
using UnityEngine;

[AddComponentMenu("NGUI/UI/Viewport Camera"), RequireComponent(typeof(Camera)), ExecuteInEditMode]
public class UIViewport : MonoBehaviour
{
	public Camera sourceCamera;
	public Transform topLeft;
	public Transform bottomRight;
	public float fullSize = 1f;
	
	private Camera mCam;
	
	
	void Start ()
	{
		this.mCam = base.camera;
		if (this.sourceCamera == null)
		{
			this.sourceCamera = Camera.main;
		}
	}
	
	void LateUpdate ()
	{
		if (this.topLeft != null && this.bottomRight != null)
		{
			Vector3 topLeftScreen = this.sourceCamera.WorldToScreenPoint(this.topLeft.position);
			Vector3 bottomRightScreen = this.sourceCamera.WorldToScreenPoint(this.bottomRight.position);
			Rect rect = new Rect(topLeftScreen.x / Screen.width, bottomRightScreen.y / Screen.height, (bottomRightScreen.x - topLeftScreen.x) / Screen.width, (topLeftScreen.y - bottomRightScreen.y) / Screen.height);
			// With fullSize 1 and a viewport half the screen tall, the size becomes 0.5. Values
			// are only assigned when they differ.
			float orthoSize = this.fullSize * rect.height;
			if (rect != this.mCam.rect)
			{
				this.mCam.rect = rect;
			}
			if (this.mCam.orthographicSize != orthoSize)
			{
				this.mCam.orthographicSize = orthoSize;
			}
		}
	}
}
