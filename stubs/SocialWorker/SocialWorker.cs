// Stand-in for the native share plugin (SWorker.SocialWorker), as the game's scripts call it. A
// plain stand-in: this host has no share sheet, so every post is answered NotAvailable through
// onResult and the game's own browser fallback runs. Each post is logged with Debug.Log and kept
// in Requests for the host to read.
using System;
using System.Collections.Generic;
using UnityEngine;

namespace SWorker
{
	public enum SocialWorkerResult
	{
		Success,
		NotAvailable,
		Error
	}

	public static class SocialWorker
	{
		/// <summary>
		/// Not the plugin's: every post asked for, in order, for the host to read.
		/// </summary>
		public static List<string> Requests = new List<string> ();

		public static void PostTwitter (string message, string url, string imagePath, Action<SocialWorkerResult> onResult) {
			string what = "PostTwitter " + message + " " + url + " " + (imagePath ?? "(no image)");
			Requests.Add (what);
			Debug.Log ("SocialWorker: " + what + " - NotAvailable");
			if (onResult != null)
				onResult (SocialWorkerResult.NotAvailable);
		}
	}
}
