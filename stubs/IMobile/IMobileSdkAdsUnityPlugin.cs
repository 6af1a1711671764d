// Stand-in for the full-screen ad SDK's Unity plugin class (IMobileSdkAdsUnityPlugin), as the
// game's scripts call it. A plain stand-in: no ad service here. Each call is logged with
// Debug.Log and kept in Requests for the host to read; nothing is shown.
using System.Collections.Generic;
using UnityEngine;

public static class IMobileSdkAdsUnityPlugin
{
	public enum AdType
	{
		Banner,
		BigBanner,
		SkyScraper,
		WideSkyScraper,
		SmallSquare,
		Square,
		Rectangle,
		BigRectangle,
		HalfPage
	}

	/// <summary>
	/// Not the SDK's: what was asked, in order, for the host to read.
	/// </summary>
	public static List<string> Requests = new List<string> ();

	public static void registerFullScreen (string publisherId, string mediaId, string spotId) {
		Ask ("registerFullScreen " + publisherId + " " + mediaId + " " + spotId);
	}

	public static void start (string spotId) {
		Ask ("start " + spotId);
	}

	public static void show (string spotId) {
		Ask ("show " + spotId);
	}

	private static void Ask (string what) {
		Requests.Add (what);
		Debug.Log ("IMobileSdkAdsUnityPlugin: " + what);
	}
}
