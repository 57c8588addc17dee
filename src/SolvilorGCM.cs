/*
 * Bridges Unity to an Android Java push-messaging class through JNI. Init must run first, because
 * it stores the activity, the Java class and both callbacks that the other methods use. The Java
 * side calls MessageFromGCMClass and MetaDataFromGCMClass, which forward the text to those
 * callbacks.
 */
using UnityEngine;

public class SolvilorGCM : MonoBehaviour
{
	private static AndroidJavaObject _activity;
	private static AndroidJavaClass utilClass;

	private static GcmDelegate mGcmDelegate;
	private static GcmDelegate mGcmDelegateMetaData;

	private static bool DEBUG = true;
	
	// The device's messages find this object by name in every level.
	void Awake()
	{
		// The object survives scene loads, so messages that find it by name still arrive in every
		// level.
		DontDestroyOnLoad(gameObject);
	}

	public static void Init(GcmDelegate _delegate,GcmDelegate _delegateMetaData,bool debug) 
	{
		Debug.Log("Solvilor Unity GCM v1.130529 _ 3");
		DEBUG= debug;
		mGcmDelegate 			= _delegate;
		mGcmDelegateMetaData	= _delegateMetaData;
		AndroidJavaClass jc = new AndroidJavaClass("com.unity3d.player.UnityPlayer");
		_activity = jc.GetStatic<AndroidJavaObject>("currentActivity");
		utilClass = new AndroidJavaClass("kr.co.solvilor.gcm.GCMBridge");

		Debug.Log("solvilor gcm init end");
	}

	public static void GetMetaData()
	{
		AndroidJavaClass jc = new AndroidJavaClass("com.unity3d.player.UnityPlayer");
		// This looks up the current activity again instead of using the cached one.
		utilClass.CallStatic ("SendMetaData", jc.GetStatic<AndroidJavaObject>("currentActivity"));
	}
	
	public static void Regist(string projectNumber)
	{
		Debug.Log ( "Solvilor Unity GCM Regist _activity : " );
		utilClass.CallStatic ("Regist", _activity, projectNumber); 
		Debug.Log ( "Solvilor Unity GCM Regist end" );
	}
	
	public static void UnRegist()
	{
		utilClass.CallStatic ("Unregist", _activity);
	}
    //Receive a message from Unity Wrapper Class in GCM 
	public static void MessageFromGCMClass(string msg)
	{
		if(DEBUG) {
			Debug.Log("MessageFromGCMClass : " + msg);
		}
		// Throws if Init has not set a callback.
		mGcmDelegate.Invoke( msg );
	}
	
	public static void MetaDataFromGCMClass(string msg)
	{
		if(DEBUG) {
			Debug.Log("MetaDataFromGCMClass : " + msg);
		}
		mGcmDelegateMetaData.Invoke( msg );
		// The stored metadata is deleted on the Java side only after the callback returns.
		utilClass.CallStatic ("DeleteMetaData", _activity);
	}
}
