// Stand-in for the mobile ads SDK's banner API (GoogleMobileAds.Api), as the game's scripts call
// it. A plain stand-in: no ad service here. Each call is logged with Debug.Log and kept in
// BannerView.Requests for the host to read.
using System.Collections.Generic;
using UnityEngine;

namespace GoogleMobileAds.Api
{
	public class BannerView
	{
		/// <summary>
		/// Not the SDK's: what was asked of every banner, in order, for the host to read.
		/// </summary>
		public static List<string> Requests = new List<string> ();

		private string adUnitId;

		public BannerView (string adUnitId, AdSize adSize, AdPosition position) {
			this.adUnitId = adUnitId;
			Ask ("BannerView " + adUnitId + " " + adSize + " " + position);
		}

		public void LoadAd (AdRequest request) {
			Ask ("LoadAd " + adUnitId);
		}

		public void Show () {
			Ask ("Show " + adUnitId);
		}

		private static void Ask (string what) {
			Requests.Add (what);
			Debug.Log ("GoogleMobileAds: " + what);
		}
	}

	public class AdSize
	{
		public static readonly AdSize Banner = new AdSize ("Banner");

		private string sizeName;

		private AdSize (string sizeName) {
			this.sizeName = sizeName;
		}

		public override string ToString () {
			return sizeName;
		}
	}

	public enum AdPosition
	{
		Bottom
	}

	public class AdRequest
	{
		private AdRequest () { }

		public class Builder
		{
			public AdRequest Build () {
				return new AdRequest ();
			}
		}
	}
}
