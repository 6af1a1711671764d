/*
 * Tests the sound, dialog and heart-effect components inside a simulated host, where Host.Step and
 * Host.Run drive frames and time, Host.Played returns the clips an AudioSource has played, and
 * Scenes builds the objects each test needs. The first test maps each sound action to its
 * AudioList slot, then checks the saved BGM status on volumes and the music clip switches. The
 * second checks dialog closing, the tutorial touch layer and text-heart alignment. The third
 * checks how the heart effects move, fade and are destroyed over time.
 */
using System;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class EffectTests : World
{
	[Fact]
	public void EachActionPlaysItsClipMuteSilencesAndMusicSwitches ()
	{
		SoundController se = Scenes.SoundEffects ();
		BGMController music = Scenes.Obj ("objBGM").AddComponent<BGMController> ();
		music.BGMClip = Host.Clip ("BGM", 60f);
		music.ShareNBonusClip = Host.Clip ("ShareNBonus", 60f);
		music.EndingBGM = Host.Clip ("EndingBGM", 60f);
		// The AudioSources are read only after one step, so anything the controllers set up on
		// their first frame is already there.
		Host.Step ();
		AudioSource[] sources = se.GetComponents<AudioSource> ();
		AudioSource bgm = music.GetComponent<AudioSource> ();
		// Each tuple pairs an action with the AudioList slot whose integer value indexes se's
		// AudioSource array, and with the one clip name that source should then have played.
		var actions = new (Action play, AudioList slot, string clip)[] {
			(se.SlideDownEffect, AudioList.SlideDown, "SlideDown"),
			(se.CharacterEffect, AudioList.TapCharacter, "TapCharacter"),
			(se.ThrowEffect, AudioList.ThrowFuriture, "ThrowFuniture"),
			(se.UnlockEffect, AudioList.UnlockBuyAddPhotoSuccess, "UnlockBuyAddPhotoSuccess"),
			(se.LikeEffect, AudioList.Like, "LikeButton"),
			(se.CameraEffect, AudioList.Camera, "CameraButton"),
			(se.CancelEffect, AudioList.Cancel, "Cancel"),
			(se.OtherEffect, AudioList.Other, "OtherButton"),
			(se.LevelUpEffect, AudioList.LevelUp, "LevelUp"),
		};
		foreach (var a in actions) {
			a.play ();
			// Comparing against a one-element array fails if the action plays its clip twice or
			// plays a different clip on that slot.
			Assert.Equal (new[] { a.clip }, Host.Played (sources[(int)a.slot]));
		}
		// Slot 0 is expected to play once at once, a second time by 0.5 s and a third time by 2.5
		// s, and no more after that.
		se.PlayFunitureEffect ();
		Assert.Single (Host.Played (sources[0]));
		Host.Run (0.5f);
		Assert.Equal (2, Host.Played (sources[0]).Length);
		Host.Run (2f);
		Assert.Equal (new[] { "PlayFuniture", "PlayFuniture", "PlayFuniture" }, Host.Played (sources[0]));

		// Status 0 sets every sound-effect source and the music to volume 0 while the music keeps
		// playing; status 1 brings the effects back to 1 and the music to 0.5.
		SaveData.SaveBgmStatus (0);
		GameManager.EnableBgm ();
		Assert.All (sources, s => Assert.Equal (0f, s.volume));
		Assert.Equal (0f, bgm.volume);
		Assert.True (bgm.isPlaying);
		SaveData.SaveBgmStatus (1);
		GameManager.EnableBgm ();
		Assert.All (sources, s => Assert.Equal (1f, s.volume));
		Assert.Equal (0.5f, bgm.volume);

		music.setBonusBGM ();
		Assert.Equal ("ShareNBonus", bgm.clip.name);
		music.setEndingBGM ();
		Assert.Equal ("EndingBGM", bgm.clip.name);
		music.setNormalBGM ();
		// The played history starts with the BGM clip assigned at setup, so four entries show that
		// each switch restarts playback and setNormalBGM returns to BGM.
		Assert.Equal (new[] { "BGM", "ShareNBonus", "EndingBGM", "BGM" }, Host.Played (bgm));
		Assert.True (bgm.isPlaying);
		Assert.True (bgm.loop);
	}

	[Fact]
	public void DialogHelpersCloseTapAndDimAndLineUpHearts ()
	{
		// This creates objSE, which is looked up by name below to check the Cancel sound that
		// closing the dialog plays.
		Scenes.SoundEffects ();
		Transform overlay = Scenes.Ui<Canvas> ("OverlayCanvas").transform;
		Image dim = Scenes.Ui<Image> ("BlurredBackground", overlay);
		dim.gameObject.AddComponent<BlurredBackground> ();
		// The dialog is a child of the dimmed background, and the dimming is expected to switch
		// off one step after the dialog is gone.
		DismissCanvas dismiss = Scenes.Obj ("SettingDialog", dim.transform).AddComponent<DismissCanvas> ();
		Scenes.Button ("CloseIcon", dismiss.transform, () => dismiss.Dismiss ("SettingDialog"));
		Button layerButton = Scenes.Button ("TutorialTouchLayer", overlay);
		Host.Wire (layerButton, layerButton.gameObject.AddComponent<TutorialTouchLayerControl> ().OnTouch);
		int top = 0, bottom = 0;
		GameObject topButton = Scenes.Button ("TutorialTopButton", overlay, () => top++).gameObject;
		Scenes.Button ("TutorialBottomButton", overlay, () => bottom++);
		Host.Step ();
		Assert.True (dim.enabled);

		Host.Tap ("CloseIcon");
		Assert.Null (GameObject.Find ("SettingDialog"));
		Assert.Equal (new[] { "Cancel" }, Host.Played (GameObject.Find ("objSE").GetComponents<AudioSource> ()[(int)AudioList.Cancel]));
		Host.Step ();
		Assert.False (dim.enabled);

		// The touch layer is expected to forward a tap to the top button while it exists, and to
		// the bottom button once it is gone.
		Host.Tap ("TutorialTouchLayer");
		Assert.Equal ((1, 0), (top, bottom));
		UnityEngine.Object.Destroy (topButton);
		// Object.Destroy takes effect at the end of the frame, so the step is needed before the
		// second tap.
		Host.Step ();
		Host.Tap ("TutorialTouchLayer");
		Assert.Equal ((1, 1), (top, bottom));

		// a 14-point text is 7 wide per ASCII character; the hearts are 40 wide
		BuyItemPositioning buy = Scenes.Obj ("BuyItemDialog").AddComponent<BuyItemPositioning> ();
		GameObject[] texts = new GameObject[3], hearts = new GameObject[3];
		for (int i = 0; i < 3; i++) {
			Text text = Scenes.Text ("Text" + i, buy.transform);
			text.text = new string ('9', i + 1);
			text.transform.localPosition = new Vector3 (100f, 10f * i, 0f);
			texts[i] = text.gameObject;
			hearts[i] = Scenes.Ui<Image> ("Heart" + i, buy.transform).gameObject;
			hearts[i].GetComponent<RectTransform> ().sizeDelta = new Vector2 (40f, 40f);
		}
		(buy.text1, buy.text2, buy.text3, buy.heart1, buy.heart2, buy.heart3) = (texts[0], texts[1], texts[2], hearts[0], hearts[1], hearts[2]);
		InitPosition row = Scenes.Obj ("Row").AddComponent<InitPosition> ();
		(row.text, row.heart) = (texts[2], hearts[2]);
		Host.Step ();
		// Text i holds i + 1 characters, which is 3.5 per character at half width; the heart is
		// expected at the text's x minus that half width minus 10, so "999" at x 100 gives 100 -
		// 10.5 - 10 = 79.5, with y kept.
		for (int i = 0; i < 3; i++) Assert.Equal (new Vector3 (100f - 3.5f * (i + 1) - 10f, 10f * i, 0f), hearts[i].transform.localPosition);

		row.Align ();
		// Align places the heart 20 to the left of the text, at 59 against 79.
		Assert.Equal (new Vector3 (79f, 20f, 0f), texts[2].transform.localPosition);
		Assert.Equal (new Vector3 (59f, 20f, 0f), hearts[2].transform.localPosition);
		row.UpdateAlign ();
		row.UpdateAlign ();
		// After two UpdateAlign calls the pair sits 212 further right and is still 20 apart.
		Assert.Equal (new Vector3 (291f, 20f, 0f), texts[2].transform.localPosition);
		Assert.Equal (new Vector3 (271f, 20f, 0f), hearts[2].transform.localPosition);
	}

	[Fact]
	public void HeartsFlyFadeAndAreDestroyedOnTime ()
	{
		// Resources.Load of this path returns this builder's result, so the red heart spawned by
		// RotateSelf carries a FlyHeart.
		Host.RegisterPrefab ("Prefabs/FlyHeartRed", () => {
			GameObject heart = Scenes.Ui<Image> ("FlyHeartRed").gameObject;
			heart.AddComponent<FlyHeart> ();
			return heart;
		});
		Transform overlay = Scenes.Ui<Canvas> ("OverlayCanvas").transform;
		Transform box = UnityEngine.Object.Instantiate (Resources.Load ("Prefabs/BoxHeart") as GameObject).transform;
		Transform number = UnityEngine.Object.Instantiate (Resources.Load ("Prefabs/NumberHeart") as GameObject).transform;
		Transform aura = Scenes.Obj ("Aura").AddComponent<Rotator> ().transform;
		RotateSelf self = Scenes.Obj ("Shine").AddComponent<RotateSelf> ();
		self.showHeart = true;
		self.heartColor = "Red";

		Host.Step ();
		// After the first step, the overlay's first child is the heart that RotateSelf spawned
		// because showHeart is set.
		Transform heart = overlay.GetChild (0);
		float start = heart.localPosition.y;
		Host.Run (0.48f);
		// The multipliers count updates: 24 of 120 for the heart spawned on the first step, and 25
		// of 12 for the box and 25 of 4 for the number, which both existed before that step.
		Assert.Equal (start + 24 * 120f, heart.localPosition.y, 2);
		Assert.Equal (25 * 12f, box.localPosition.y, 2);
		Assert.InRange (box.localPosition.x, -0.01f, 24.01f);
		Assert.Equal (25 * 4f, number.localPosition.y, 2);
		Assert.Equal (0.5f, number.GetComponent<Text> ().color.a, 3);
		Assert.Equal (0f, number.GetComponent<Outline> ().effectColor.a, 3);
		Assert.Equal (-22.5f, aura.eulerAngles.z, 2);
		Assert.Equal (-10f, self.transform.eulerAngles.z, 2);
		Assert.Equal (5, overlay.childCount);

		Host.Run (0.48f);
		// Each pair of runs frames one lifetime: the number goes between 0.96 s and 1.00 s, the
		// aura just after 2 s, and the box and heart just after 3 s.
		Assert.True (number);
		Host.Run (0.04f);
		Assert.False (number);
		Host.Run (0.98f);
		Assert.True (aura);
		Host.Run (0.04f);
		Assert.False (aura);
		Host.Run (0.96f);
		Assert.True (box && heart);
		Host.Run (0.06f);
		Assert.False (box || heart);
		// More than 20 children show that hearts keep spawning while the Shine object lives.
		Assert.True (overlay.childCount > 20);

		UnityEngine.Object.Destroy (self.gameObject);
		Host.Step (2);
		// Two steps after Shine is destroyed, the overlay is expected to be empty.
		Assert.Equal (0, overlay.childCount);
		Assert.Empty (Debug.exceptions);
	}
}
