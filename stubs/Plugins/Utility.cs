// A plain stand-in for the game's device utility plugin (Utility: contacts, SMS, KakaoStory;
// UtilityEventListener, UtilityMobiEvent), written for this project. The contact list is the JSON file
// that the setting GAME_CONTACTS names (an array of {"Name", "Number"}), else empty; an SMS is printed
// and answered sent ("-1") on the listener's next frame, as the device answers later; KakaoStory is not there.
using System;
using System.IO;
using UnityEngine;

public delegate void UtilityMobiEvent(string result);

public static class Utility
{
	internal static UtilityMobiEvent smsAnswer;	// waiting for UtilityEventListener to deliver

	public static void Init()
	{
		Console.WriteLine("Utility.Init");
	}

	public static string GetContactList()
	{
		string path = Environment.GetEnvironmentVariable("GAME_CONTACTS");
		if (string.IsNullOrEmpty(path) || !File.Exists(path)) return "[]";
		return File.ReadAllText(path);
	}

	public static void SendMessage(string action, string number, string message, UtilityMobiEvent onResult)
	{
		Console.WriteLine("sms to " + number + ": " + message);
		smsAnswer = onResult;
	}

	public static bool isAvailableKakaoStory()
	{
		return false;
	}

	public static void sendPostingLink(string title, string desc, string imageURL, string link, string appName)
	{
		Console.WriteLine("KakaoStory post: " + title + " - " + desc + " " + link);
	}
}

public class UtilityEventListener : MonoBehaviour
{
	void Awake()
	{
		DontDestroyOnLoad(gameObject);
	}

	void Update()
	{
		UtilityMobiEvent answer = Utility.smsAnswer;
		if (answer == null) return;
		Utility.smsAnswer = null;
		answer("-1");
	}
}
