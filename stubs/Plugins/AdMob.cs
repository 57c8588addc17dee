// A plain stand-in for the AdMob plugin (AdBannerObserver, AdmobAndroidEvent, AdMobDelegate), written for
// this project. No ad is ever ready: a request never calls back.
using System;
using UnityEngine;

public delegate void AdMobDelegate();

public static class AdBannerObserver
{
	public static void requestInterstitalAd(string publisherId, bool isTesting, AdMobDelegate onLoaded)
	{
		Console.WriteLine("AdBannerObserver.requestInterstitalAd " + publisherId);
	}

	public static void showInterstitialAd()
	{
		Console.WriteLine("AdBannerObserver.showInterstitialAd");
	}
}

public class AdmobAndroidEvent : MonoBehaviour
{
}
