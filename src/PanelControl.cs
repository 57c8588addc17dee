/*
 * Gives lazy singleton access. Instance returns the cached component, or else the first
 * PanelControl in the scene, or else a component on a newly created GameObject named PanelControl.
 */
using UnityEngine;

public class PanelControl : MonoBehaviour
{
	public Transform AnchorTransform;
	
	static private PanelControl _instance;
	
	public PanelControl() {;}
	
	static public PanelControl Instance {
		get {
			if(_instance == null) {
				_instance = FindObjectOfType(typeof(PanelControl)) as PanelControl;
				if(_instance == null) {
					_instance = new GameObject("PanelControl", typeof(PanelControl)).GetComponent<PanelControl>();
				}
			}
			return _instance;
		}
	}
	
	void Awake()
	{
		
	}

	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}
	
}
