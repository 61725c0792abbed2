// Stand-in for the ConsoliAds ad and analytics SDK (not the SDK): no ad network, no analytics server.
// Every call the game makes is written to the log, and no ad is ever shown.
using UnityEngine;

public class ConsoliAds
{
	public static ConsoliAds Instance = new ConsoliAds();

	/// <summary>Set in the SDK's settings; it begins every analytics line.</summary>
	public string productName = "";
	public string moreFunURL = "https://example.com/more-games";

	public string MoreFunURL()
	{
		return moreFunURL;
	}
}

public static class ConsoliGSSUtills
{
	public static void logScreen(string screenName)
	{
		Debug.Log(screenName);
	}

	public static void showAd(int adNumber)
	{
		Debug.Log("Ad " + adNumber + " asked for.");
	}

	public static void showExitAd()
	{
		Debug.Log("Exit ad asked for.");
	}
}
