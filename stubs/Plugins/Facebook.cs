// A plain stand-in for the Facebook plugin (FacebookController, FacebookListener), written for this
// project. There is never a session: a login and a message to friends answer failure through the
// given callback (a non-null message with no invited friend in it).
using System;
using UnityEngine;

public class FacebookController : MonoBehaviour
{
	const string NO_SESSION = "no session";

	public static bool isSession { get { return false; } }

	public static bool isSessionValid()
	{
		return false;
	}

	public static void FB_onDebug(bool isDebug)
	{
		Console.WriteLine("FacebookController.FB_onDebug " + isDebug);
	}

	public static void FB_init()
	{
		Console.WriteLine("FacebookController.FB_init");
	}

	public static void SET_BIT(int bit)
	{
		Console.WriteLine("FacebookController.SET_BIT " + bit);
	}

	public static void FB_login(fbookListenerDelegate callback)
	{
		Console.WriteLine("FacebookController.FB_login");
		callback(NO_SESSION);
	}

	public static void FB_sendMessage2Friends(string title, string message, fbookListenerDelegate callback)
	{
		Console.WriteLine("FacebookController.FB_sendMessage2Friends " + title + ": " + message);
		callback(NO_SESSION);
	}
}

public static class FacebookListener
{
	public static void setCB(fbookListenerDelegate callback)
	{
		Console.WriteLine("FacebookListener.setCB " + (callback == null ? "null" : callback.Method.Name));
	}
}
