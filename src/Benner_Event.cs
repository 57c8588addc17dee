/*
 * Shows and closes a popup loaded from the Popup prefab. It keeps one shared instance whose parent
 * field holds the instantiated root, so closing can destroy the whole prefab. Escape or btn_close
 * closes it. It also computes a screen rectangle from the main camera's CameraSize viewport and
 * saves the current day of month to PlayerPrefs.
 */
using System;
using UnityEngine;


public class Benner_Event : MonoBehaviour
{
	private const string SAVE_DAY = "SAVE_DAY";
	public static Benner_Event instance = null;
	public GameObject parent;
	public UICheckbox checkbox;
	
	

	/// <summary>
	/// Opening reuses an existing instance, and the component is expected on a child named script.
	/// </summary>
	public static void view(bool flag)
	{
		if (flag) {
			if (instance == null) {
				GameObject obj = (GameObject)GameObject.Instantiate (Resources.Load ("Prefabs/Popup"));
				instance = obj.transform.Find ("script").GetComponent<Benner_Event> ();
				instance.parent = obj;
			}
			instance.set_WebView ();
		} else {
			if (instance != null) {
				Destroy (instance.parent);
				instance = null;
			}
		}
	}

	void Awake ()
	{
		
		if (instance == null) {
			instance = GameObject.FindObjectOfType (typeof(Benner_Event)) as Benner_Event;
		}
		this.parent.gameObject.SetActiveRecursively(false);
	}
	
	
	void Update ()
	{
		if (Input.GetKeyDown (KeyCode.Escape)) {
			btn_close ();
		}
	}
	
	public void set_WebView ()
	{
	}
	
	public Rect get(float sx, float sy, float wrate, float hrate)
	{
		Transform tf = Camera.mainCamera.transform;
		CameraSize camSize = tf.GetComponent<CameraSize>();
		Rect size = camSize.rect;
		
		Rect rect;
		rect = new Rect();
		rect.x = (sx + size.x) * Screen.width;
		rect.y = (sy + size.y) * Screen.height;
		rect.width  = size.width  * wrate * Screen.width;
		rect.height = size.height * hrate * Screen.height;
		
		// Screens wider than 800 pixels halve every value. For example, sx 0.1 plus size.x 0.05 at
		// width 1080 gives x 162, which then becomes 81.
		if (Screen.width > 800) {
			rect.x = rect.x / 2;
			rect.y = rect.y / 2;
			rect.width = rect.width / 2;
			rect.height = rect.height / 2;
		}
		

		return rect;
	}
	
	public void btn_close ()
	{
		EtceteraAndroid.inlineWebViewClose();
		view (false);
	}
	
	public static void saveDay ()
	{
		string dayStr = System.DateTime.Now.ToString ("dd");
		PlayerPrefs.SetString (SAVE_DAY, dayStr);
	}
	
	public static bool isShow ()
	{
		return true;
	}
}
