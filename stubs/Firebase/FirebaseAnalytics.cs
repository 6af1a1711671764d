// Stand-in for the analytics SDK's FirebaseAnalytics, as the game's scripts call it. A plain
// stand-in: no analytics service here. Each event is logged with Debug.Log and kept in
// LoggedEvents for the host to read.
using System.Collections.Generic;
using UnityEngine;

namespace Firebase.Analytics
{
	public static class FirebaseAnalytics
	{
		public const string EventLogin = "login";

		/// <summary>
		/// Not the SDK's: every event name given to LogEvent, in order, for the host to read.
		/// </summary>
		public static List<string> LoggedEvents = new List<string> ();

		public static void LogEvent (string name) {
			LoggedEvents.Add (name);
			Debug.Log ("FirebaseAnalytics.LogEvent: " + name);
		}
	}
}
