using UnityEngine;

public class iOSPush : MonoBehaviour {
	/// <summary>
	/// Lays out a test button for registering push notifications; all sizes are in GUI pixels.
	/// </summary>
	private int positionStartX = 20;
	private int positionStartY = 20;

	private int widthObj = 200;
	private int heightObj = 100;
	private int distanceObj = 20;
		
	// i for layout y value array	
	private int[] layoutY = new int[6];	
	// i for layout x value array	
	private int[] layoutX = new int[2];

	// Use this for initialization
	void Start () {
		// make initial position
		// initial position for the first layoutY[] 	
		layoutY[0] = positionStartY;
		
		// position that I need to get by myself	
		layoutY[1] = ( layoutY[0] + distanceObj );
		// Each row after the second is one button height plus the gap below the one above; row 2
		// is 20 + 20 + 100 + 20 = 160.
		layoutY[2] = ( layoutY[1] + heightObj + distanceObj );
		layoutY[3] = ( layoutY[2] + heightObj + distanceObj );
		layoutY[4] = ( layoutY[3] + heightObj + distanceObj );
		layoutY[5] = ( layoutY[4] + heightObj + distanceObj );
	
		
		// initial position for the first layoutX[]
		layoutX[0] = positionStartX;
		// position that I need to get by myself
		layoutX[1] = positionStartX + widthObj + distanceObj;
	}
	
	void OnGUI () {
		if(GUI.Button(new Rect(layoutX[0], layoutY[1], widthObj, heightObj), "Regist")) {
			// The token and message callbacks only log what they receive.
			pushBinding.regPush(tokenRecieve, msgRecieve);
		}
	}

	private void tokenRecieve (string str) {
		Debug.Log(str);
	}


	private void msgRecieve (string str) {
		Debug.Log(str);
	}
}
