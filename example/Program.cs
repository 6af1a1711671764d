// The start: plays the Unity player's and the user's part for one run of the game on the engine
// stand-in. Launch, choose Character3, tap the like button 20 times, run 5 s and print what the
// home screen shows. A second run continues from the saved data.
using System;
using System.IO;
using UnityEngine;
using UnityEngine.UI;

public static class Program
{
	public static void Main ()
	{
		Debug.quiet = true;
		string data = Environment.GetEnvironmentVariable ("PERSISTENT_DATA_PATH");
		Host.NewWorld (string.IsNullOrEmpty (data) ? Path.Combine (Directory.GetCurrentDirectory (), "persistentData") : data);
		Console.WriteLine ("Saved data: " + Application.persistentDataPath);
		Scenes.Register ();
		Host.LoadScene ("Splash");
		Host.Run (2.1f);
		if (GameObject.Find ("SelectCharacter") != null) {
			Console.WriteLine ("Character screen: " + GameObject.Find ("NameText").GetComponent<Text> ().text);
			Host.Tap ("Character3");
			Console.WriteLine ("Tapped Character3: " + GameObject.Find ("NameText").GetComponent<Text> ().text);
			Host.Tap ("SelectButton");
			Console.WriteLine (GameObject.Find ("TopText").GetComponent<Text> ().text);
			Host.Tap ("ConfirmButton");
		} else {
			Console.WriteLine ("A character is saved: straight to the home screen");
		}
		Host.Step ();
		Console.WriteLine ("Home screen, character " + GameManager.GetActiveCharacter ());
		for (int i = 0; i < 20; i++) Host.Tap ("LikeButton");
		Host.Run (5f);
		Console.WriteLine ("heartDisplay: " + GameObject.Find ("HeartText").GetComponent<Text> ().text);
		Console.WriteLine ("heartPerSecond: " + GameObject.Find ("HeartPerSecondText").GetComponent<Text> ().text);
		Console.WriteLine ("NumDayText: " + GameObject.Find ("NumDayText").GetComponent<Text> ().text);
		Console.WriteLine ("saved taps: " + SaveData.LoadTapNum ());
		Host.Quit ();
	}
}
