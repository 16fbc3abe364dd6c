// Plain stand-in for the Heyzap ads SDK: it logs what it would show.
using UnityEngine;

public class HeyzapAds
{
	public const int FLAG_NO_OPTIONS = 0;

	public static void start(string publisherId, int options)
	{
		Debug.Log("heyzap: starts for " + publisherId);
	}
}

public class HZInterstitialAd
{
	public static void show(string tag)
	{
		Debug.Log("heyzap: interstitial " + tag + " shown");
	}
}
