// A plain stand-in for the Android device-services plugin (EtceteraAndroid, EtceteraAndroidEventListener),
// written for this project. Toasts, dialogs, the web view and the e-mail composer are printed;
// notifications get increasing ids from 1.
using System;
using UnityEngine;

public static class EtceteraAndroid
{
	static int lastNotificationId;

	public static void showToast(string text, bool useShortDuration)
	{
		Console.WriteLine("toast: " + text);
	}

	public static void showProgressDialog(string title, string message)
	{
		Console.WriteLine("progress dialog: " + title + " " + message);
	}

	public static void hideProgressDialog()
	{
		Console.WriteLine("progress dialog hidden");
	}

	public static void inlineWebViewClose()
	{
		Console.WriteLine("web view closed");
	}

	public static void showEmailComposer(string toAddress, string subject, string body, bool isHTML)
	{
		Console.WriteLine("e-mail to " + toAddress + ": " + subject + "\n" + body);
	}

	public static int scheduleNotification(long secondsFromNow, string title, string subtitle, string tickerText, string extraData)
	{
		lastNotificationId++;
		Console.WriteLine("notification " + lastNotificationId + " in " + secondsFromNow + "s: " + title + " - " + subtitle);
		return lastNotificationId;
	}

	public static void cancelNotification(int notificationId)
	{
		Console.WriteLine("notification " + notificationId + " cancelled");
	}
}

public class EtceteraAndroidEventListener : MonoBehaviour
{
}
