/*
 * Stores three timestamps (last bonus, last play, first play) in PlayerPrefs as the text of
 * DateTime.ToBinary values and reads them back with FromBinary. Each getter returns the current
 * time when nothing is stored, so elapsed-time checks on a fresh install come out near zero.
 */
using UnityEngine;
using System;
public class TimeUtil
{
	public const string LAST_TIME_PLAYING = "LAST_TIME_PLAYING";
	public const string FIRST_TIME_PLAYING = "FIRST_TIME_PLAYING";
	public const string LAST_TIME_BONUS = "LAST_TIME_BONUS";
	public static void SaveLastTimeBonus (System.DateTime dateTime)
	{
		// ToBinary keeps the DateTime Kind, so a local time reads back as local.
		PlayerPrefs.SetString (LAST_TIME_BONUS, dateTime.ToBinary ().ToString ());
		Debug.Log ("SaveLastTimeBonus time : " + dateTime.ToString("HH':'mm':'ss.fff"));
	}

	public static System.DateTime GetLastTimeBonus ()
	{
		string saveString = PlayerPrefs.GetString (LAST_TIME_BONUS, null);
		// An empty stored string is treated the same as a missing key.
		if (saveString == null || saveString.Length < 1) {
			Debug.Log ("Saved time is invalid: " + saveString);
			return System.DateTime.Now;
		}
		// Convert.ToInt64 throws if the stored text is not an integer.
		long dateString = Convert.ToInt64 (saveString);
		System.DateTime savedTime = System.DateTime.FromBinary (dateString);
		Debug.Log ("Saved time loaded: " + savedTime.ToString("HH':'mm':'ss.fff"));

		return savedTime;
	}

	public static void SaveLastTimePlaying (System.DateTime dateTime)
	{
		PlayerPrefs.SetString (LAST_TIME_PLAYING, dateTime.ToBinary ().ToString ());
		Debug.Log ("SaveLastTimePlaying time : " + dateTime.ToString ("HH':'mm':'ss.fff"));
	}

	public static System.DateTime GetLastTimePlaying ()
	{
		string saveString = PlayerPrefs.GetString (LAST_TIME_PLAYING, null);
		if (saveString == null || saveString.Length < 1) {
			Debug.Log ("Saved time is invalid: " + saveString);
			return System.DateTime.Now;
		}
		long dateString = Convert.ToInt64 (saveString);
		System.DateTime savedTime = System.DateTime.FromBinary (dateString);

		return savedTime;
	}

	public static double GetLastTimePlayingInSeconds ()
	{
		System.DateTime savedTime = GetLastTimePlaying ();
		// Seconds since the last save: saved 10:00:00 and now 10:01:30 gives 90.
		double result = System.DateTime.Now.Subtract (savedTime).TotalSeconds;
		return result;
	}

	public static void SaveFirstTimePlaying (System.DateTime dateTime)
	{
		PlayerPrefs.SetString (FIRST_TIME_PLAYING, dateTime.ToBinary ().ToString ());
	}

	public static System.DateTime LoadFirstTimePlaying ()
	{
		string saveString = PlayerPrefs.GetString (FIRST_TIME_PLAYING, null);
		if (saveString == null || saveString.Length < 1) {
			return System.DateTime.Now;
		}
		long dateString = Convert.ToInt64 (saveString);
		System.DateTime savedTime = System.DateTime.FromBinary (dateString);
		return savedTime;
	}

	public static System.DateTime EndOfDay(System.DateTime date)
	{
		// Last millisecond of the given day: 14:20 on a date becomes 23:59:59.999 on that date,
		// with Kind Unspecified.
		return new System.DateTime(date.Year, date.Month, date.Day, 23, 59, 59, 999);
	}
}
