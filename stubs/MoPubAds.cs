// Stand-in for the MoPub ad service (a plain stand-in): no ad is served here; each call prints what the service would do.
using UnityEngine;

public enum MoPubAdPosition { TopLeft, TopCenter, TopRight, Centered, BottomLeft, BottomCenter, BottomRight }

public static class MoPubAds
{
	public static string _bannerAdUnitId = "banner-unit";
	public static string _interstitialOnStartId = "interstitial-on-start";
	public static string _interstitialOnSelectionId = "interstitial-on-selection";
	public static string _interstitialOnExit = "interstitial-on-exit";
	public static string _interstitialOnGpEndId = "interstitial-on-gameplay-end";
	public static string _locMainMenuScene = "main-menu";
	public static string _locSelectionScene = "selection";
	public static string _locGameExit = "game-exit";
	public static string _locGameOver = "game-over";

	public static void initBanner(string adUnitId, MoPubAdPosition position) => Print($"initBanner {adUnitId} at {position}");
	public static void loadAd(string adUnitId, string location) => Print($"loadAd {adUnitId} for {location}");
	public static void showAd(string adUnitId, string location) => Print($"showAd {adUnitId} at {location}");
	public static void hideBanner(bool hide) => Print($"hideBanner {hide}");
	public static void destroyBanner() => Print("destroyBanner");
	public static void showLogs(bool show) => Print($"showLogs {show}");
	static void Print(string call) => Debug.Log("[ads] " + call);
}
