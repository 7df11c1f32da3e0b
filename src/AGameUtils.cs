using UnityEngine;

/// <summary>
/// Store links, the feedback mail and analytics. The addresses are settings that name no product;
/// no analytics service is to be had, so its calls are logged lines.
/// </summary>
public static class AGameUtils
{
	public static string MORE_APPS_URL = "https://example.com/more-apps";
	public static string RATE_US_URL = "https://example.com/rate";
	public static string FEEDBACK_MAIL = "mailto:feedback@example.com?subject=Feedback";

	public static void moreAppsLink()
	{
		Application.OpenURL(MORE_APPS_URL);
	}

	public static void rateUsLink()
	{
		Application.OpenURL(RATE_US_URL);
	}

	public static void SendFeedbackMail()
	{
		Application.OpenURL(FEEDBACK_MAIL);
	}

	public static void initAnalytics()
	{
		Debug.Log("[analytics] init");
	}

	public static void closeAnalytics()
	{
		Debug.Log("[analytics] close");
	}

	public static void logAnalytics(string eventName)
	{
		Debug.Log("[analytics] " + eventName);
	}
}
