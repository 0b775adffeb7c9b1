// Stand-in for the AdMob plug-in (GoogleMobileAds.Api), not the ad service: every ad loads at once,
// and what is loaded, shown, hidden and destroyed is printed.
using UnityEngine;

namespace GoogleMobileAds.Api
{
	public class AdRequest
	{
		public class Builder
		{
			public AdRequest Build() { return new AdRequest(); }
		}
	}

	public class AdSize
	{
		public static readonly AdSize SmartBanner = new AdSize();
	}

	public enum AdPosition { Bottom }

	public class BannerView
	{
		readonly string adUnitId;
		public BannerView(string adUnitId, AdSize size, AdPosition position) { this.adUnitId = adUnitId; }
		public void LoadAd(AdRequest request) { Debug.Log("Banner loaded: " + adUnitId); }
		public void Show() { Debug.Log("Banner shown"); }
		public void Hide() { Debug.Log("Banner hidden"); }
		public void Destroy() { Debug.Log("Banner destroyed"); }
	}

	public class InterstitialAd
	{
		readonly string adUnitId;
		bool loaded;
		public InterstitialAd(string adUnitId) { this.adUnitId = adUnitId; }
		public void LoadAd(AdRequest request) { loaded = true; Debug.Log("Interstitial loaded: " + adUnitId); }
		public bool IsLoaded() { return loaded; }
		public void Show() { Debug.Log("Interstitial shown"); }
		public void Destroy() { loaded = false; Debug.Log("Interstitial destroyed"); }
	}
}
