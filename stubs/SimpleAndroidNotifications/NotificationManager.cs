// Stand-in for the local notification plugin (Assets.SimpleAndroidNotifications), as the game's
// scripts call it. A plain device stand-in: nothing is shown; the pending notifications are kept
// in NotificationManager.Pending for the host to read, and logged with Debug.Log.
using System;
using System.Collections.Generic;
using UnityEngine;

namespace Assets.SimpleAndroidNotifications
{
	public enum NotificationIcon
	{
		Heart,
		Message
	}

	public class NotificationParams
	{
		public int Id;
		public TimeSpan Delay;
		public string Title;
		public string Message;
		public string Ticker;
		public bool Sound;
		public bool Vibrate;
		public bool Light;
		public NotificationIcon SmallIcon;
		public Color SmallIconColor;
		public string LargeIcon;
	}

	public static class NotificationManager
	{
		/// <summary>
		/// Not the plugin's: the notifications scheduled and not cancelled, in order, for the host
		/// to read.
		/// </summary>
		public static List<NotificationParams> Pending = new List<NotificationParams> ();

		/// <summary>
		/// A notification with the same Id as a pending one replaces it.
		/// </summary>
		public static void SendCustom (NotificationParams notificationParams) {
			Pending.RemoveAll (p => p.Id == notificationParams.Id);
			Pending.Add (notificationParams);
			Debug.Log ("NotificationManager.SendCustom: " + notificationParams.Id + " in " + notificationParams.Delay
				+ " \"" + notificationParams.Title + "\" \"" + notificationParams.Message + "\"");
		}

		public static void CancelAll () {
			Pending.Clear ();
			Debug.Log ("NotificationManager.CancelAll");
		}
	}
}
