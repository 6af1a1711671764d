/*
 * Builds the home scene with a pet on a two-point path, a cushion with play frames and a message
 * panel, then checks walking, playing with a bought item, the tap jump and drag, and the timed pet
 * messages. ExtendHome must be set before the scene loads. Until polls a condition frame by frame,
 * Near compares world positions, and Played reads a sound-effect slot's history.
 */
using System;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class PetTests : World
{
	static Sprite[] Frames (string name, int count)
	{
		// The sprites are named name0 to name(count-1), which lets the tests identify a shown
		// frame by its sprite name.
		return Enumerable.Range (0, count).Select (i => Host.Sprite (name + i)).ToArray ();
	}

	// A saved home with character 1, past the first run and the greeting, the given items bought.
	static void Home (params string[] bought)
	{
		GameManager.SetActiveCharacter (1);
		SaveData.setFirstRun (false);
		SaveData.setNewCharacter (false);
		foreach (string name in bought) {
			Item item = SaveData.LoadItem (name);
			// Only boughtByOmochi is set, the flag for character 1, who is made active above.
			item.boughtByOmochi = true;
			SaveData.SaveItem (name, item);
		}
	}

	// The home scene's pet: MovingPath points, the pet's walking frames, the anim object, the
	// camera button.
	static void PetScene ()
	{
		// The points lie 6 apart at y -200 and the cushion at y -204 between them, so the pet
		// passes it while walking.
		Scenes.ExtendHome = () => {
			Transform background = GameObject.Find ("Background").transform;
			Transform path = Scenes.Obj ("MovingPath", background).transform;
			Scenes.Obj ("Point0", path).transform.localPosition = new Vector3 (3f, -200f, 0f);
			Scenes.Obj ("Point1", path).transform.localPosition = new Vector3 (-3f, -200f, 0f);
			GameObject pet = GameObject.Find ("Character");
			pet.AddComponent<Rigidbody2D> ();
			pet.AddComponent<DragUI> ();
			CharacterMoving moving = pet.AddComponent<CharacterMoving> ();
			moving.c1 = Host.Sprite ("c1");
			moving.anim1L = Frames ("left", 2);
			moving.anim1R = Frames ("right", 2);
			GameObject pillow = GameObject.Find ("Pillow");
			pillow.transform.localPosition = new Vector3 (0f, -204f, 0f);
			pillow.GetComponent<Image> ().sprite = Host.Sprite ("Pillow");
			pillow.GetComponent<AnimationSprites> ().animArray1 = Frames ("play", 3);
			Scenes.Ui<Image> ("anim1Pillow", background).transform.localScale = Vector3.zero;
			Scenes.Button ("ScreenshotButton", GameObject.Find ("HomeCanvas").transform).gameObject.AddComponent<ScreenshotButton> ();
		};
		Host.LoadScene ("HomeScene");
	}

	static bool Until (Func<bool> done, int frames)
	{
		// The condition is checked before each step and once more after the last, so it gets
		// frames + 1 checks and returns as soon as it holds.
		for (int i = 0; i < frames; i++, Host.Step ()) if (done ()) return true;
		return done ();
	}

	/// <summary>
	/// A squared distance of at most 0.1 means within about 0.32 units.
	/// </summary>
	static bool Near (Transform a, string b) { return (a.position - GameObject.Find (b).transform.position).sqrMagnitude <= 0.1f; }

	static string[] Played (AudioList slot) { return Host.Played (GameObject.Find ("objSE").GetComponents<AudioSource> ()[(int)slot]); }

	[Fact]
	public void PetWalksThePathAndNowAndThenPlaysWithABoughtItem ()
	{
		Home (SaveData.ITEM_1);
		PetScene ();
		Transform pet = GameObject.Find ("Character").transform;
		Transform pillow = GameObject.Find ("Pillow").transform;
		Transform anim = GameObject.Find ("anim1Pillow").transform;
		Transform badge = GameObject.Find ("Badge4").transform;
		Assert.True (Until (() => Near (pet, "Point0"), 30));
		Assert.True (Until (() => Near (pet, "Point1"), 50));
		Assert.True (Until (() => Near (pet, "Point0"), 50));

		// Playing is seen as the pet's scale dropping to zero; it must be at the cushion, with the
		// cushion hidden, the play animation at 0.65 and Badge4 shown.
		Assert.True (Until (() => pet.localScale == Vector3.zero, 40000));
		Assert.True (Near (pet, "Pillow"));
		Assert.Equal (Vector3.zero, pillow.localScale);
		Assert.Equal (0.65f, anim.localScale.x, 3);
		Assert.Equal (Vector3.one, badge.localScale);
		var shown = new System.Collections.Generic.HashSet<string> ();
		// Over 1450 frames, all three play frames must show while the pet stays hidden.
		for (int i = 0; i < 1450; i++, Host.Step ()) shown.Add (anim.GetComponent<Image> ().sprite.name);
		Assert.Equal (new[] { "play0", "play1", "play2" }, shown.OrderBy (s => s));
		Assert.Equal (Vector3.zero, pet.localScale);

		// A second later the play is over: pet and cushion are back at their scales, the animation
		// and badge are hidden, PlayFurniture has played 3 times and the walk resumes.
		Host.Run (1f);
		Assert.Equal (0.57f, pet.localScale.x, 3);
		Assert.Equal (0.65f, pillow.localScale.x, 3);
		Assert.Equal (Vector3.zero, anim.localScale);
		Assert.Equal (Vector3.zero, badge.localScale);
		Assert.Equal (3, Played (AudioList.PlayFurniture).Length);
		Assert.True (Until (() => Near (pet, "Point0") || Near (pet, "Point1"), 50));
		Assert.Empty (Debug.exceptions);
	}

	[Fact]
	public void WithNothingBoughtThePetKeepsWalking ()
	{
		Home ();
		PetScene ();
		Transform pet = GameObject.Find ("Character").transform;
		for (int i = 0; i < 60; i++) {
			// With nothing bought, the pet keeps its 0.57 walking scale at every one-second check
			// for 60 seconds.
			Host.Run (1f);
			Assert.Equal (0.57f, pet.localScale.x, 3);
		}
		Assert.True (Until (() => Near (pet, "Point0"), 50));
		Assert.True (Until (() => Near (pet, "Point1"), 50));
		Assert.Empty (Debug.exceptions);
	}

	[Fact]
	public void TapMakesThePetJumpOnceAndDragMovesIt ()
	{
		Home ();
		PetScene ();
		GameObject pet = GameObject.Find ("Character");
		Host.Step (3);
		Host.PointerDown (pet, Vector2.zero);
		Vector3 held = pet.transform.position;
		// Holding the pointer down keeps the pet still for ten steps.
		Host.Step (10);
		Assert.Equal (held, pet.transform.position);

		Host.PointerUp (pet, Vector2.zero);
		float top = held.y;
		for (int i = 0; i < 40; i++, Host.Step ()) top = Math.Max (top, pet.transform.position.y);
		// Releasing without a drag jumps once, peaking 32 above the held height, clears isJump
		// within 40 frames, and plays TapCharacter once.
		Assert.Equal (held.y + 32f, top, 3);
		Assert.False (DragUI.isJump);
		Assert.Equal (new[] { "TapCharacter" }, Played (AudioList.TapCharacter));

		Host.PointerDown (pet, Vector2.zero);
		Host.Drag (pet, Vector2.zero, new Vector2 (1f, -190f));
		// A drag puts the pet at the pointer's position; after release it ends below that point,
		// and no second tap sound plays.
		Assert.Equal (new Vector3 (1f, -190f, 0f), pet.transform.position);
		Host.PointerUp (pet, new Vector2 (1f, -190f));
		Host.Step (3);
		Assert.True (pet.transform.position.y < -190f);
		Assert.Single (Played (AudioList.TapCharacter));
		Assert.Empty (Debug.exceptions);
	}

	// The message panel: TopPanel sits on OverlayCanvas (its one child while no dialog is open).
	static void MessageScene ()
	{
		Scenes.ExtendHome = () => {
			Transform top = Scenes.Obj ("TopPanel", GameObject.Find ("OverlayCanvas").transform).transform;
			top.localPosition = new Vector3 (0f, 500f, 0f);
			TopPanelControl panel = top.gameObject.AddComponent<TopPanelControl> ();
			panel.omochi = Host.Sprite ("omochi");
			GameObject message = Scenes.Ui<Image> ("MessagePanel", top).gameObject;
			message.GetComponent<RectTransform> ().sizeDelta = new Vector2 (600f, 120f);
			message.AddComponent<SwipeDetection> ();
			Scenes.Text ("MessageTitle", message.transform);
			Scenes.Ui<Image> ("MessageIcon", message.transform);
			Scenes.Text ("MessageContent", message.transform);
			Scenes.Ui<Image> ("HeartGeneratingEffect", GameObject.Find ("HomeCanvas").transform);
		};
		Host.LoadScene ("HomeScene");
		Host.Step ();
	}

	[Fact]
	public void PetMessagesSlideDownEvery46SecondsAndClose ()
	{
		Home (SaveData.ITEM_1);
		SaveData.SavePlayerName ("Taro");
		MessageScene ();
		Transform top = GameObject.Find ("TopPanel").transform;
		Transform overlay = GameObject.Find ("OverlayCanvas").transform;
		float hidden = top.position.y;
		// The hidden panel sits at world y 620 for the local y 500 set in MessageScene.
		Assert.Equal (620f, hidden);
		// Ten entries with the same line for each of c1 to c5; the placeholder becomes the
		// player's name, coloured, followed by a newline.
		GameManager.current = ConversationList.CreateFromJSON ("{\"conversation\":[" + string.Join (",", Enumerable.Repeat ("{\"c1\":\"@なまえ やあ\",\"c2\":\"@なまえ やあ\",\"c3\":\"@なまえ やあ\",\"c4\":\"@なまえ やあ\",\"c5\":\"@なまえ やあ\"}", 10)) + "]}");

		// The first message slides down 115 between 39.4 s and 40.5 s, stays for at least 4.7 s
		// more, and is hidden again a second later.
		Host.Run (39.4f);
		Assert.Equal (hidden, top.position.y);
		Host.Run (1.1f);
		Assert.Equal (hidden - 115f, top.position.y);
		Assert.Equal ("おもち", TextOf ("MessageTitle"));
		Assert.Equal ("omochi", Find<Image> ("MessageIcon").sprite.name);
		Assert.Equal ("<color=#4097FFFF>@Taro</color>\nやあ", TextOf ("MessageContent"));
		Assert.Single (Played (AudioList.SlideDown));
		Host.Run (4.7f);
		Assert.Equal (hidden - 115f, top.position.y);
		Host.Run (1f);
		Assert.Equal (hidden, top.position.y);

		Host.Run (39.7f);
		Assert.Equal (hidden, top.position.y);
		Host.Run (0.7f);
		Assert.Equal (hidden - 115f, top.position.y);
		// A second child on the overlay counts as an open dialog, and the panel must hide within
		// six steps.
		GameObject dialog = Scenes.Obj ("Dialog", overlay);
		Host.Step (6);
		Assert.Equal (hidden, top.position.y);
		UnityEngine.Object.Destroy (dialog);

		Host.Run (46f);
		Assert.Equal (hidden - 115f, top.position.y);
		GameObject message = GameObject.Find ("MessagePanel");
		// Moving the mouse up 30 between pointer down and drag counts as a swipe that closes the
		// panel; three slides down have played by then.
		Host.MoveMouse (new Vector3 (100f, 100f, 0f));
		Host.PointerDown (message, Vector2.zero);
		Host.MoveMouse (new Vector3 (100f, 130f, 0f));
		Host.Drag (message, Vector2.zero, Vector2.zero);
		Host.Step (5);
		Assert.Equal (hidden, top.position.y);
		Assert.Equal (3, Played (AudioList.SlideDown).Length);
		Assert.Empty (Debug.exceptions);
	}

	[Fact]
	public void NoMessageBeforeTheFirstItemOrDuringTheFirstRun ()
	{
		Home ();
		MessageScene ();
		Transform top = GameObject.Find ("TopPanel").transform;
		float hidden = top.position.y;
		// With no item bought, no message comes within 41 s.
		Host.Run (41f);
		Assert.Equal (hidden, top.position.y);

		Home (SaveData.ITEM_1);
		SaveData.setFirstRun (true);
		UnityEngine.SceneManagement.SceneManager.LoadScene ("HomeScene");
		Host.Step (2);
		top = GameObject.Find ("TopPanel").transform;
		Host.Run (41f);
		Assert.Equal (hidden, top.position.y);
		// With the first-run flag set, the message stays hidden and its text empty even with an
		// item bought.
		Assert.Equal ("", TextOf ("MessageContent"));

		SaveData.setFirstRun (false);
		// Once the first-run flag is cleared, a message shows within 46 s.
		Host.Run (46f);
		Assert.Equal (hidden - 115f, top.position.y);
		Assert.Empty (Debug.exceptions);
	}
}
