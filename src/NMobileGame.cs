/*
 * Reaches a Java bridge object through Unity's AndroidJavaClass so that C# can start login-related
 * calls on the Android side. Initialize must run first: it looks up the class, fetches its
 * singleton through getInstance, stores it in the static fields and passes it the channeling key
 * and debug flag. No call returns a value to C#.
 */
using UnityEngine;

// 네이버 유니티 본체 스크립트 비슷
public class NMobileGame : MonoBehaviour {
	
	private static AndroidJavaClass PRIVILIXBridgeClass; 
	private static AndroidJavaObject PRIVILIXBridge;

	
	// Constructor
	private NMobileGame() {
	}		

	// Initialize
	public static void Initialize( string channelingKey, bool isDebug ) {
		Debug.Log("NMobileGame Constructor 3");
		
		// Create class reference
		PRIVILIXBridgeClass = new AndroidJavaClass( "kr.co.solvilor.unitynavergame.PRIVILIXBridgeBase" );
		
		// Get static instance
		PRIVILIXBridge = PRIVILIXBridgeClass.CallStatic<AndroidJavaObject>("getInstance");
		
		Debug.Log("NMobileGame Initialize");
		PRIVILIXBridge.Call("Initialize", channelingKey, isDebug );
	}

	public static void isValidToken() {
		// Until Initialize has stored the bridge, this method and the ones below return at once
		// and the call is dropped without error.
		if( PRIVILIXBridge == null ) { return; }
		PRIVILIXBridge.Call("isValidToken");
	}
		
	// Login
	public static void Login(){
		if( PRIVILIXBridge == null ) { return; }
		PRIVILIXBridge.Call("login");
	}
	
		
	// Logout
	public static void Logout(){
		if( PRIVILIXBridge == null ) { return; }
		PRIVILIXBridge.Call("logout");
	}
	
	// Get My Profile
	public static void GetProfile(){
		if( PRIVILIXBridge == null ) { return; }
		PRIVILIXBridge.Call("getMyProfile");
	}
	
	// Modify My Profile
	public static void ModifyProfile(){
		if( PRIVILIXBridge == null ) { return; }
		PRIVILIXBridge.Call("getMyProfile");
	}

}
