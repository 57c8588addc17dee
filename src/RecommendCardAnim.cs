using UnityEngine;

public class RecommendCardAnim : MonoBehaviour {

	public bool playing {get;set;}

	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}

	void OnAnimationEnd()
	{
		UISelectRecommend.Instance.ShowResultPopup();
	}

}
