// Plain stand-in for the GSSdk ad SDK that the scenes call (ad sequences, the banner and screen
// logging): it logs what it would show.
using UnityEngine;

public enum AdSequence
{
	NewScene
}

public class GSSdk
{
	static GSSdk instance;
	/// <summary>True once ShowBanner has made the banner.</summary>
	public bool admobBanner;

	public static GSSdk Instance
	{
		get { return instance ?? (instance = new GSSdk()); }
	}

	public void ShowSequence(int sequence)
	{
		Debug.Log("ad: sequence " + sequence + " shown");
	}

	public void ShowBanner()
	{
		admobBanner = true;
		Debug.Log("ad: banner shown");
	}

	public void HideBanner()
	{
		Debug.Log("ad: banner hidden");
	}

	public void LogScreen(string screen)
	{
		Debug.Log("analytics: screen " + screen);
	}
}
