// Stand-ins for the ad and analytics services (Google Mobile Ads, Heyzap, Chartboost, Flurry and
// Google Analytics), which can't be had here: each call prints one line of what it would show or send.
using UnityEngine;

namespace GoogleMobileAds.Api
{
	public enum AdSize { Banner }
	public enum AdPosition { Top }

	public class AdRequest
	{
		public class Builder
		{
			public AdRequest Build() => new AdRequest();
		}
	}

	public class BannerView
	{
		readonly string adUnitId;
		readonly AdPosition position;
		/// <summary>
		/// The size is dropped and LoadAd ignores its request; the real banner fetches an ad of
		/// that size over the network and draws it, while this one only prints.
		/// </summary>
		public BannerView(string adUnitId, AdSize size, AdPosition position) { this.adUnitId = adUnitId; this.position = position; }
		public void LoadAd(AdRequest request) { Debug.Log("Admob banner loaded: " + adUnitId); }
		public void Show() { Debug.Log("Admob banner shown at " + position); }
		public void Hide() { Debug.Log("Admob banner hidden"); }
	}

	public class InterstitialAd
	{
		readonly string adUnitId;
		public InterstitialAd(string adUnitId) { this.adUnitId = adUnitId; }
		public void LoadAd(AdRequest request) { Debug.Log("Admob interstitial loaded: " + adUnitId); }
		public void Show() { Debug.Log("Admob interstitial shown: " + adUnitId); }
		public void Destroy() { Debug.Log("Admob interstitial destroyed: " + adUnitId); }
	}
}

namespace ChartboostSDK
{
	public enum CBLocation { Default }

	public static class Chartboost
	{
		public static void cacheInterstitial(CBLocation location) { Debug.Log("Chartboost interstitial cached at " + location); }
		public static void showInterstitial(CBLocation location) { Debug.Log("Chartboost interstitial shown at " + location); }
	}
}

public static class HeyzapAds
{
	public const int FLAG_NO_OPTIONS = 0;
	public static void start(string publisherId, int flags) { Debug.Log("Heyzap started: " + publisherId); }
}

public static class HZInterstitialAd
{
	public static void show(string tag) { Debug.Log("Heyzap interstitial shown: " + tag); }
}

public class FlurryAgent
{
	public static readonly FlurryAgent Instance = new FlurryAgent();
	public void onStartSession(string apiKey) { Debug.Log("Flurry session started: " + apiKey); }
}

public enum Fields { SCREEN_NAME }

public class EventHitBuilder
{
	internal string category, action;
	public EventHitBuilder SetEventCategory(string value) { category = value; return this; }
	public EventHitBuilder SetEventAction(string value) { action = value; return this; }
}

public class GoogleAnalyticsV3 : MonoBehaviour
{
	public void StartSession() { Debug.Log("Analytics session started"); }
	public void Dispose() { Debug.Log("Analytics session ended"); }
	public void LogScreen(string screenName) { Debug.Log("Analytics screen: " + screenName); }
	public void SetOnTracker(Fields field, object value) { Debug.Log("Analytics tracker " + field + " = " + value); }
	public void LogEvent(EventHitBuilder builder) { Debug.Log("Analytics event: " + builder.category + "/" + builder.action); }
}
