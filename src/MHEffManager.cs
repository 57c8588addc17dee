using UnityEngine;

public class MHEffManager : MonoBehaviour {
	// Use this for initialization
	void Awake()
	{
		// A setting of 0 means effects off; a missing AudioSource is skipped.
		if (GameData.Instance.SoundEFF == 0) {
		AudioSource audio = this.gameObject.GetComponent<AudioSource>();
		if(audio != null)
		{
			audio.Stop ();
		}
		}
	}

	void Start () {

	}
	
	// Update is called once per frame
	void Update () {
	
	}
}
