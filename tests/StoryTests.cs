/*
 * Plays the opening slides and Potechi's ending through their scenes and exercises the cheat menu.
 * Opening registers a scene with music, effects, the overlay canvas and four slides. Home loads
 * the home scene with the pet, its path points, the camera button, the tutorial manager and the
 * cheat object added. The tests then step frames and tap buttons by name. Expected texts are read
 * from the private static fields of Constants, with marker letters turned into colour tags.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Numerics;
using System.Reflection;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using Xunit;

public class StoryTests : World
{
	/// <summary>
	/// Reads a private static string field of Constants by name; a wrong key leaves GetField
	/// returning null and the call throws.
	/// </summary>
	static string Line (string key) { return (string)typeof (Constants).GetField (key, BindingFlags.Static | BindingFlags.NonPublic).GetValue (null); }
	/// <summary>
	/// R opens the colour and E closes it, so "aRbcEd" becomes
	/// "a&lt;color=#ff9c39ff&gt;bc&lt;/color&gt;d".
	/// </summary>
	static string Colored (string s) { return s.Replace ("R", "<color=#ff9c39ff>").Replace ("E", "</color>"); }

	// The opening: music, effects, the overlay and the slide that holds OpeningTutorial.
	static void Opening ()
	{
		Host.RegisterScene ("Opening", () => {
			Scenes.SoundEffects ();
			Scenes.Obj ("objBGM").AddComponent<BGMController> ().BGMClip = Host.Clip ("BGM", 60f);
			Scenes.Ui<Canvas> (Constants.OVERLAY_CANVAS);
			Scenes.Ui<Image> ("Opening").gameObject.AddComponent<OpeningTutorial> ().openingSprites = Enumerable.Range (1, 4).Select (i => Host.Sprite ("slide" + i)).ToArray ();
		});
		Host.RegisterPrefab ("Prefabs/OpeningTutorial", () => Prefabs.MessageBox ("OpeningTutorial"));
		Host.LoadScene ("Opening");
		Host.Step ();
	}

	// Home with what the ending and the cheat look up; Potechi (2) is the pet, past the first run.
	static void Home ()
	{
		Scenes.ExtendHome = () => {
			Transform bg = GameObject.Find ("Background").transform;
			GameObject pet = GameObject.Find ("Character");
			pet.AddComponent<Rigidbody2D> ();
			CharacterMoving move = pet.AddComponent<CharacterMoving> ();
			move.anim2L = move.anim2R = new[] { Host.Sprite ("walk") };
			Transform path = Scenes.Obj ("MovingPath", bg).transform;
			Scenes.Obj ("P0", path).transform.localPosition = new Vector3 (-20f, -200f, 0f);
			Scenes.Obj ("P1", path).transform.localPosition = new Vector3 (20f, -200f, 0f);
			Scenes.Obj ("CenterPoint", bg).transform.localPosition = new Vector3 (0f, -200f, 0f);
			Scenes.Obj ("RightPoint", bg).transform.localPosition = new Vector3 (10f, -200f, 0f);
			ScreenshotButton shot = Scenes.Button ("ScreenshotButton", bg).gameObject.AddComponent<ScreenshotButton> ();
			Host.Wire (shot.GetComponent<Button> (), shot.CaptureScreenshot);
			shot.potechiBreakupImage = Host.Sprite ("bye");
			Scenes.Obj ("TutorialManager").AddComponent<TutorialScript> ();
			Scenes.Obj ("Cheat").AddComponent<Cheat> ();
			Scenes.Obj (Constants.TOP_PANEL, GameObject.Find ("OverlayCanvas").transform);
		};
		Host.RegisterPrefab ("Prefabs/TutorialBottom", () => Prefabs.MessageBox ("TutorialBottom"));
		Host.RegisterPrefab ("Prefabs/TutorialArrow", () => Scenes.Ui<Image> ("TutorialArrow").gameObject.AddComponent<TutorialArrow> ().gameObject);
		Host.RegisterPrefab ("Prefabs/AddedToAlbumDialog", () => Prefabs.PhotoDialog ("AddedToAlbumDialog"));
		Host.RegisterPrefab ("Prefabs/CheatingDialog", () => {
			GameObject d = Prefabs.Dialog ("CheatingDialog", "CloseIcon", new string[0]);
			Scenes.Ui<InputField> ("CheatInputField", d.transform);
			Scenes.Ui<InputField> ("TapCheatInputField", d.transform);
			foreach (string b in new[] { "ResetHeart", "ResetTap", "StartEnding", "ResetEverything" }) Scenes.Button (b, d.transform);
			return d;
		});
		GameManager.SetActiveCharacter (2);
		SaveData.setFirstRun (false);
		SaveData.setNewCharacter (false);
		Host.LoadScene ("HomeScene");
		Host.Run (0.2f);
	}

	[Fact]
	public void OpeningTypesFourSlidesThenIsSavedAsSeen ()
	{
		Opening ();
		AudioSource bgm = Find<AudioSource> ("objBGM");
		for (int n = 1; n <= 4; n++) {
			string full = Colored (Line ("OPENING_TUTOR_MESSAGE" + n));
			Assert.Equal ("slide" + n, Find<Image> ("Opening").sprite.name);
			Assert.Equal (Vector3.one, GameObject.Find ("OpeningTutorial").transform.localScale);
			Host.Run (0.3f);
			// After 0.3 s the message is only partly typed; the first tap completes it and the
			// second moves on.
			Assert.InRange (TextOf ("TutorialBottomText").Length, 1, full.Length - 1);
			Host.Tap ("TutorialBottomButton");
			Assert.Equal (full, TextOf ("TutorialBottomText"));
			Host.Run (0.5f);
			Assert.Equal (full, TextOf ("TutorialBottomText"));
			// The music holds until the last slide is passed.
			Assert.Empty (Host.Played (bgm));
			Host.Tap ("TutorialBottomButton");
		}
		Host.Step ();
		// Passing the fourth slide saves the opening as seen, starts the BGM and removes the
		// slide.
		Assert.False (SaveData.IsOpening ());
		Assert.Equal (new[] { "BGM" }, Host.Played (bgm));
		Assert.Null (GameObject.Find ("Opening"));

		SceneManager.LoadScene ("Opening");
		Host.Step (2);
		// On a reload with the opening seen, the slide is scaled to zero, no tutorial appears and
		// the music starts at once.
		Assert.Equal (Vector3.zero, GameObject.Find ("Opening").transform.localScale);
		Assert.Null (GameObject.Find ("OpeningTutorial"));
		Assert.Equal (new[] { "BGM" }, Host.Played (Find<AudioSource> ("objBGM")));
		Assert.Empty (Debug.exceptions);
	}

	// Each slide's message is typed a letter per 0.1 s, a marked word whole and coloured, never
	// showing a marker letter or an unclosed colour tag.
	[Fact]
	public void TypingColoursMarkedWordsWhole ()
	{
		Opening ();
		for (int n = 1; n <= 4; n++) {
			string m = Line ("OPENING_TUTOR_MESSAGE" + n);
			// Only prefixes with as many E as R count as frames, so a marked word appears whole:
			// for "aRbcEd" they are "a", then "a" with the coloured "bc", then the same with "d".
			var expected = Enumerable.Range (1, m.Length).Select (i => m.Substring (0, i))
				.Where (p => p.Count (c => c == 'R') == p.Count (c => c == 'E')).Select (Colored).ToList ();
			var shown = new List<string> { TextOf ("TutorialBottomText") };
			float start = Time.time;
			// The loop stops at the full text or after m.Length seconds, ten times the typing
			// time, so a stalled typer can't hang the test.
			while (shown.Last () != expected.Last () && Time.time < start + m.Length) {
				Host.Step ();
				if (TextOf ("TutorialBottomText") != shown.Last ()) shown.Add (TextOf ("TutorialBottomText"));
			}
			Assert.Equal (expected, shown);
			// One step per 0.1 s, with 0.15 s of slack below.
			Assert.InRange (Time.time - start, 0.1f * expected.Count - 0.15f, 0.1f * expected.Count);
			Host.Tap ("TutorialBottomButton");
			// The first tap shows the whole text and the second goes to the next slide.
			Host.Tap ("TutorialBottomButton");
			Host.Step ();
		}
	}

	[Fact]
	public void EndingSaysGoodbyeTakesThePhotoAndLeaves ()
	{
		SaveData.SaveHeartNum (1000);
		Home ();
		AudioSource bgm = Find<AudioSource> ("objBGM");
		SaveData.setFirstRun (true);
		// With first run set, StartEnding does nothing.
		Find<TutorialScript> ("TutorialManager").StartEnding ();
		Host.Run (1f);
		Assert.False (GameManager.isEnding);
		Assert.Null (GameObject.Find ("TutorialBottom"));

		SaveData.setFirstRun (false);
		// With first run cleared and the first play 140 hours back, the ending starts without
		// StartEnding being called.
		TimeUtil.SaveFirstTimePlaying (DateTime.Now.AddHours (-140));
		// A dialog still open beside the top panel holds the ending back; it starts once all the same.
		GameObject open = Scenes.Obj ("OpenDialog", GameObject.Find ("OverlayCanvas").transform);
		Host.Run (3.1f);
		UnityEngine.Object.Destroy (open);
		Host.Run (0.1f);
		Assert.Equal ("EndingBGM", bgm.clip.name);
		// Messages 11 and 14 are not checked; the pet is gone from message 15 on.
		foreach (int n in new[] { 1, 2, 3, 4, 5, 6, 7, 8, 9, 10, 12, 13, 15, 16 }) {
			Assert.Equal (Line ("POTECHI_ENDING_MESSAGE" + n), TextOf ("TutorialBottomText"));
			Assert.Equal (n > 13, GameObject.Find ("Character") == null);
			if (n == 10) {
				// At message 10 the camera button takes the farewell photo, shown as album entry
				// No.11 with the bye sprite.
				Host.Tap ("ScreenshotButton");
				Assert.Equal ("No.11", TextOf ("ItemNo"));
				Assert.Equal ("そつぎょうしたポテチ", TextOf ("ItemDescription"));
				Assert.Equal ("bye", Find<Image> ("AlbumImage").sprite.name);
				Host.Tap ("AddedToAlbumDialog/CloseButton");
			} else Host.Tap ("TutorialBottomButton");
			Host.Run (2.1f);
		}
		// Afterwards the breakup and ending flags are saved, the hearts are reset to 0 and the
		// usual music returns.
		Assert.Equal (1, PlayerPrefs.GetInt (SaveData.POTECHI_BREAKUP));
		Assert.Equal (1, PlayerPrefs.GetInt ("IS_ENDING"));
		Assert.Equal ("0", SaveData.LoadHeartNum ().ToString ());
		Assert.Equal ("0", TextOf ("HeartText"));
		Assert.Equal ("BGM", bgm.clip.name);
		// A further BreakUp call after the ending must raise nothing.
		GameManager.BreakUp (true);
		Host.Run (1f);
		Assert.Empty (Debug.exceptions);
	}

	// Quick clicks a frame apart, then a pause that ends the burst.
	static void Burst (int clicks)
	{
		for (int i = 0; i < clicks; i++) Host.Click (Vector3.zero);
		Host.Run (0.3f);
	}

	[Fact]
	public void CheatMenuAddsResetsEndsAndRestarts ()
	{
		Home ();
		Host.Tap ("HeartIcon");
		// A burst of four after the heart icon opens nothing, and a burst of five with no new icon
		// tap opens nothing either.
		Burst (4);
		Burst (5);
		Assert.Null (GameObject.Find ("CheatingDialog"));

		Host.Tap ("HeartIcon");
		// The icon tap followed by five clicks opens the cheat dialog; six clicks work too.
		Burst (5);
		BigInteger hearts = GameManager.GetHeartNum ();
		InputField add = Find<InputField> ("CheatInputField");
		add.text = "500";
		// Ending the edit adds the number to the saved hearts and closes the dialog.
		add.onEndEdit.Invoke (add.text);
		Assert.Equal ((hearts + 500).ToString (), SaveData.LoadHeartNum ().ToString ());
		Host.Step ();
		Assert.Null (GameObject.Find ("CheatingDialog"));

		Host.Tap ("HeartIcon");
		Burst (6);
		InputField taps = Find<InputField> ("TapCheatInputField");
		// 10001 taps is refused and leaves the count at 0; 10000 is accepted.
		taps.text = "10001";
		taps.onEndEdit.Invoke (taps.text);
		Host.Step ();
		Assert.Equal (0f, SaveData.LoadTapNum ());
		taps.text = "10000";
		taps.onEndEdit.Invoke (taps.text);
		Host.Step ();
		Assert.Equal (10000f, SaveData.LoadTapNum ());
		Assert.Null (GameObject.Find ("CheatingDialog"));

		// The dialog is opened anew for each reset button.
		foreach (string b in new[] { "ResetTap", "ResetHeart" }) {
			Host.Tap ("HeartIcon");
			Burst (5);
			Host.Tap (b);
		}
		Assert.Equal (0f, SaveData.LoadTapNum ());
		Assert.Equal ("0", SaveData.LoadHeartNum ().ToString ());

		Host.Tap ("HeartIcon");
		Burst (5);
		Host.Tap ("StartEnding");
		// StartEnding sets the ending flag at once; a frame later the dialog is closed and the
		// first farewell line is showing.
		Assert.True (GameManager.isEnding);
		Host.Step ();
		Assert.Null (GameObject.Find ("CheatingDialog"));
		Assert.Equal (Line ("POTECHI_ENDING_MESSAGE1"), TextOf ("TutorialBottomText"));

		SceneManager.LoadScene ("HomeScene");
		Host.Step (2);
		Host.Tap ("HeartIcon");
		Burst (5);
		Item speaker = SaveData.LoadItem (SaveData.ITEM_2);
		// Set to 99 so the reset back to a fresh item's values shows.
		speaker.heartGenPerLevel = speaker.heartNeededToUpgrade = 99;
		SaveData.SaveItem (speaker.itemName, speaker);
		Host.Tap ("ResetEverything");
		speaker = SaveData.LoadItem (SaveData.ITEM_2);
		Item fresh = new Item (SaveData.ITEM_2, SaveData.HeartNeeded (SaveData.ITEM_2));
		Assert.Equal (fresh.heartGenPerLevel, speaker.heartGenPerLevel);
		Assert.Equal (fresh.heartNeededToUpgrade, speaker.heartNeededToUpgrade);
		// ResetEverything also returns to the splash screen with no active character and first run
		// set.
		Assert.NotNull (GameObject.Find ("SplashScreen"));
		Assert.Equal (0, SaveData.LoadActiveCharacter ());
		Assert.True (SaveData.IsFirstRun ());
		Assert.Empty (Debug.exceptions);
	}
}
