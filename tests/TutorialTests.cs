/*
 * Drives the home scene's tutorial through Host, checking each step's message, which taps are
 * refused, and the saved tutorial block after each stage. The message constants and the block
 * loader are private, so the tests read them by reflection. Every test starts from the state
 * World's constructor rebuilds.
 */
using System.Numerics;
using System.Reflection;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class TutorialTests : World
{
	public TutorialTests ()
	{
		TutorialPrefabs.Register ();
		// The base constructor has already set ExtendHome to null and re-registered the scenes, so
		// this gives each test the tutorial's home hook.
		Scenes.ExtendHome = TutorialPrefabs.Home;
	}

	/// <summary>
	/// Reads a non-public static string field of Constants by name; a misspelled name makes
	/// GetField return null and the call throws.
	/// </summary>
	static string Message (string name) { return (string)typeof (Constants).GetField (name, BindingFlags.Static | BindingFlags.NonPublic).GetValue (null); }

	static int Block ()
	{
		// Invokes SaveData's non-public LoadTutorialBlock; the tests expect it to rise by one with
		// each finished stage, from 1 up to 5.
		return (int)typeof (SaveData).GetMethod ("LoadTutorialBlock", BindingFlags.Static | BindingFlags.NonPublic).Invoke (null, null);
	}

	// The message box shows step n's message; the user closes it.
	static void Close (int n)
	{
		// The step number is appended to the key, so n = 4 compares against TUTOR_MESSAGE4.
		Assert.Equal (Message ("TUTOR_MESSAGE" + n), TextOf ("TutorialBottomText"));
		Assert.True (Host.Tap ("TutorialBottomButton"));
		Host.Step (2);
	}

	/// <summary>
	/// The character is chosen before HomeScene loads, and one second runs so the tutorial has
	/// shown its first message.
	/// </summary>
	static void Home (int character)
	{
		GameManager.SetActiveCharacter (character);
		Host.LoadScene ("HomeScene");
		Host.Run (1f);
	}

	[Fact]
	public void FirstRunWalksThroughEveryStepToTheBonus ()
	{
		Home (1);
		// Tapping LikeButton is refused while the tutorial holds the screen.
		Assert.False (Host.Tap ("LikeButton"));
		for (int n = 4; n <= 7; n++) Close (n);

		InputField name = Find<InputField> ("NameInputField");
		name.text = "   ";
		// A name of only spaces is refused; the padded name below is accepted and saved trimmed as
		// "Nana".
		Assert.False (Host.Tap ("ChangeNameButton"));
		name.text = " Nana ";
		Assert.True (Host.Tap ("ChangeNameButton"));
		Host.Step (2);
		Assert.Equal ("Nana", SaveData.LoadPlayerName ());
		Assert.Null (GameObject.Find ("InputNameDialog"));
		Assert.Equal (1, Block ());

		for (int n = 10; n <= 12; n++) Close (n);
		// Exactly ten taps are accepted and the eleventh is refused, leaving a saved tap count of
		// 10.
		for (int i = 0; i < 10; i++) Assert.True (Host.Tap ("LikeButton"));
		Assert.False (Host.Tap ("LikeButton"));
		Assert.Equal (10f, SaveData.LoadTapNum ());
		Assert.Equal (2, Block ());

		Close (14);
		Close (15);
		// BuyItemsButton cannot be tapped until ShowMenu has opened the menu.
		Assert.False (Host.Tap ("BuyItemsButton"));
		Assert.True (Host.Tap ("ShowMenu"));
		Host.Run (0.2f);
		Assert.True (Host.Tap ("BuyItemsButton"));
		Host.Run (0.2f);
		Assert.True (Host.Tap ("Item0"));
		Host.Step (2);
		Assert.True (Host.Tap ("ButtonPositive"));
		Host.Run (1f);
		Assert.True (Host.Tap ("BuySuccessDialog/CloseButton"));
		Host.Step (2);
		Assert.True (SaveData.LoadItem ("クッション").boughtByOmochi);
		Assert.Equal (3, Block ());

		for (int n = 21; n <= 23; n++) Close (n);
		Assert.Equal (Message ("TUTOR_MESSAGE24"), TextOf ("TutorialBottomText"));
		// The pet goes to play with the cushion, which ends step 24.
		Host.Run (4f);
		Close (25);
		Assert.True (Host.Tap ("ScreenshotButton"));
		Assert.Equal ("クッションで遊ぶおもち", TextOf ("ItemAddedPanel/ItemDescription"));
		Assert.True (Host.Tap ("AddedToAlbumDialog/CloseButton"));
		Host.Step (2);
		Assert.True (SaveData.LoadItem ("クッション").addedToAlbumOmochi);
		Assert.Equal (4, Block ());

		for (int n = 27; n <= 30; n++) Close (n);
		Assert.NotNull (GameObject.Find ("HeartBonusDialog"));
		Assert.Null (GameObject.Find ("TutorialBottom"));
		// The bonus dialog must leave at least 300 hearts.
		Assert.True (GameManager.GetHeartNum () >= new BigInteger (300));
		Assert.False (SaveData.IsFirstRun ());
		Assert.False (SaveData.IsNewCharacter ());
		Assert.Equal (5, Block ());
		// After the last block, taps are no longer blocked.
		Assert.True (Host.Tap ("LikeButton"));
		Assert.Empty (Debug.exceptions);
	}

	[Fact]
	public void FirstRunResumesAtTheSavedBlock ()
	{
		// Saving block 4 makes the run start at step 27, so the name dialog never appears.
		typeof (SaveData).GetMethod ("SaveTutorialBlock", BindingFlags.Static | BindingFlags.NonPublic).Invoke (null, new object[] { 4 });
		Home (2);
		for (int n = 27; n <= 30; n++) Close (n);
		Assert.Null (GameObject.Find ("InputNameDialog"));
		Assert.False (SaveData.IsFirstRun ());
		Assert.Equal (5, Block ());
		Assert.Empty (Debug.exceptions);
	}

	[Fact]
	public void NewCharacterIsGreetedWithButtonsLockedUntilClosed ()
	{
		// With first run off, only the new-character greeting is shown.
		SaveData.setFirstRun (false);
		Home (3);
		Assert.Equal (Message ("WELCOME_MESSAGE"), TextOf ("TutorialBottomText"));
		// The new-character flag is already cleared while the greeting is still open.
		Assert.False (SaveData.IsNewCharacter ());
		Assert.False (Host.Tap ("LikeButton"));
		Assert.True (Host.Tap ("TutorialBottomButton"));
		Assert.Null (GameObject.Find ("TutorialBottom"));
		Assert.True (Host.Tap ("LikeButton"));
		Assert.Empty (Debug.exceptions);
	}
}
