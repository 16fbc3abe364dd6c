// Plain stand-in for the Google Mobile Ads SDK (GoogleMobileAds.Api): it logs, with the ad unit
// id, the banner and interstitial that it would show.
using UnityEngine;

namespace GoogleMobileAds.Api
{
	public enum AdPosition
	{
		Top
	}

	public class AdSize
	{
		public static readonly AdSize Banner = new AdSize();
	}

	public class AdRequest
	{
		public class Builder
		{
			public AdRequest Build()
			{
				return new AdRequest();
			}
		}
	}

	public class BannerView
	{
		readonly string adUnitId;

		public BannerView(string adUnitId, AdSize size, AdPosition position)
		{
			this.adUnitId = adUnitId;
			Debug.Log("admob: banner " + adUnitId + " made at the " + position);
		}

		public void LoadAd(AdRequest request)
		{
			Debug.Log("admob: banner " + adUnitId + " loads");
		}

		public void Show()
		{
			Debug.Log("admob: banner " + adUnitId + " shown");
		}

		public void Hide()
		{
			Debug.Log("admob: banner " + adUnitId + " hidden");
		}
	}

	public class InterstitialAd
	{
		readonly string adUnitId;

		public InterstitialAd(string adUnitId)
		{
			this.adUnitId = adUnitId;
		}

		public void LoadAd(AdRequest request)
		{
			Debug.Log("admob: interstitial " + adUnitId + " loads");
		}

		public void Show()
		{
			Debug.Log("admob: interstitial " + adUnitId + " shown");
		}
	}
}
