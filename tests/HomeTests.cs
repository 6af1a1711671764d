/*
 * Loads whole scenes through the simulated host and checks the outcome in texts, scales, saved
 * values and GameManager state: choosing a character, hearts earned at home and while away, the
 * like button, the bottom menu, quitting on Escape, and digit grouping. A local scale of zero or
 * one stands for hidden or shown throughout. Each test ends by expecting that no exception was
 * logged.
 */
using System;
using System.Numerics;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using Xunit;

public class HomeTests : World
{
	static Vector3 Scale (string name) { return GameObject.Find (name).transform.localScale; }
	/// <summary>
	/// SceneManager.LoadScene takes effect on a later frame, so this step is what makes the new
	/// scene's objects findable.
	/// </summary>
	static void Load (string scene) { SceneManager.LoadScene (scene); Host.Step (); }

	[Fact]
	public void ChoosingACharacterSavesItAndGoesHome ()
	{
		Host.LoadScene ("SelectCharacter");
		Host.Step ();
		Assert.Equal ("ポテチ", TextOf ("NameText"));
		// The first name shown is the initial character; tapping Character1 swaps in its name,
		// blood type and favourite food.
		Host.Tap ("Character1");
		Assert.Equal ("おもち", TextOf ("NameText"));
		Assert.Equal ("B型", TextOf ("BloodTypeText"));
		Assert.Equal ("きなこもち", TextOf ("FavoriteFoodText"));
		Host.Tap ("SelectButton");
		Assert.Equal ("この子でいいですか？", TextOf ("TopText"));
		Assert.Equal (Vector3.zero, Scale ("Character2"));
		Assert.Equal (Vector3.one, Scale ("BottomPanelSelected"));
		// The first-play time is already saved at the selection step, before confirming.
		Assert.NotEqual ("", PlayerPrefs.GetString (TimeUtil.FIRST_TIME_PLAYING, ""));
		Host.Tap ("BackButton");
		Assert.Equal ("どの子を育てますか？", TextOf ("TopText"));
		Assert.Equal (Vector3.one, Scale ("Character2"));
		Host.Tap ("Character3");
		Host.Tap ("SelectButton");
		Host.Tap ("ConfirmButton");
		Assert.Equal (3, SaveData.LoadActiveCharacter ());
		Assert.NotNull (GameObject.Find ("GameManager"));

		// With a character saved, the selection scene is expected to go straight home, so it is
		// gone and GameManager exists.
		Load ("SelectCharacter");
		Host.Step ();
		Assert.Null (GameObject.Find ("SelectCharacter"));
		Assert.NotNull (GameObject.Find ("GameManager"));

		// Active character 0 stands for none, so the selection scene stays and no GameManager is
		// made.
		GameManager.SetActiveCharacter (0);
		Load ("SelectCharacter");
		Assert.Null (GameObject.Find ("GameManager"));
		Host.PressKey (KeyCode.Escape);
		Assert.True (Host.Quitting);
		Assert.Empty (Debug.exceptions);
	}

	[Fact]
	public void HomeEarnsHearts ()
	{
		GameManager.SetActiveCharacter (2);
		Host.LoadScene ("HomeScene");
		Host.Run (1f);
		Assert.Equal ("0", TextOf ("HeartText"));
		Assert.Equal ("0/ 秒", TextOf ("HeartPerSecondText"));

		// Character 2, greeted, away for 1000 s, with items 0 and 1 bought.
		HomePrefabs.Play (2, 1000, 0, 1);
		SaveData.SaveHeartNum (1234567);
		SaveData.SaveFractionalHeartNum (0);
		SaveData.SaveTapNum (150);
		TimeUtil.SaveFirstTimePlaying (DateTime.Now.AddHours (-68));
		Load ("HomeScene");
		Host.Run (2f);
		// 2,636.95 while away (0.01 + 0.1 of the cushion's 1 and the speaker's 25.27 per second),
		// then whole hearts of 26.37 per second with the fraction carried: 53 from 53.69.
		Assert.Equal ("1,237,256", TextOf ("HeartText"));
		Assert.Equal ("26/ 秒", TextOf ("HeartPerSecondText"));
		Assert.Equal ("1237256", SaveData.LoadHeartNum ().ToString ());
		// 2,636 whole hearts earned away plus 53 at home make 2,689, which matches 1,237,256 -
		// 1,234,567.
		Assert.Equal ("2689", SaveData.LoadEarnedHeartNum ().ToString ());
		// A first play 68 hours back shows as day 3.
		Assert.Equal ("3", TextOf ("NumDayText"));
		Assert.Equal (Vector3.one, Scale ("Badge1"));
		Assert.Equal (Vector3.one, Scale ("Badge2"));
		Assert.Equal (Vector3.one, Scale ("Badge0"));
		Assert.Empty (Debug.exceptions);
	}

	[Fact]
	public void TappingLikeAddsHeartsAndSpawnsThem ()
	{
		HomePrefabs.Play (3);
		Host.LoadScene ("HomeScene");
		Host.Step ();
		Host.Tap ("LikeButton");
		// One tap adds 1 heart, counts one tap, and spawns the number and the box heart.
		Assert.Equal ("1", GameManager.heartNum.ToString ());
		Assert.Equal (1f, SaveData.LoadTapNum ());
		Assert.Equal ("+1", TextOf ("HomeCanvas/NumberHeart(Clone)"));
		Assert.NotNull (GameObject.Find ("Background/BoxHeart(Clone)"));

		// With two dinners bought, the next tap, made once the earlier box is gone, is expected to
		// add 1000.
		HomePrefabs.BuyDinners (2);
		Host.Run (3.5f);
		Assert.Null (GameObject.Find ("BoxHeart(Clone)"));
		Host.Tap ("LikeButton");
		Assert.Equal ("1001", GameManager.heartNum.ToString ());
		Assert.Equal ("+1000", TextOf ("NumberHeart(Clone)"));

		Host.Run (3.5f);
		Assert.True (SaveData.LoadItem (SaveData.ITEM_1).BuyItem ());
		Host.Run (2.5f);
		Assert.NotNull (GameObject.Find ("BoxHeart(Clone)"));
		// Buying more mid-interval leaves more ticks counted than the new, shorter interval.
		Host.Run (1.5f);
		// Topping up to MAX_HEART_NUM makes every purchase below affordable.
		GameManager.AddHeartNum (GameManager.MAX_HEART_NUM);
		for (int i = 1; i < 6; i++) Assert.True (SaveData.LoadItem (Item.GetItemNameByIndex (i)).BuyItem ());
		Host.Run (4f);
		Assert.NotNull (GameObject.Find ("BoxHeart(Clone)"));

		GameManager.isEnding = true;
		Host.Tap ("LikeButton");
		// During the ending, a tap still raises the saved tap count.
		Assert.Equal (2f, SaveData.LoadTapNum ());
		Assert.Empty (Debug.exceptions);
	}

	[Fact]
	public void BottomMenuOpensAndCloses ()
	{
		HomePrefabs.Play (1);
		Host.LoadScene ("HomeScene");
		Host.Step ();
		BottomMenuControl menu = Find<BottomMenuControl> ("BottomMenu");
		Assert.Equal (Vector3.zero, menu.badge4.transform.localScale);
		Host.Tap ("ShowMenu");
		// Six steps are enough for the menu to open fully, and ten below to close it.
		Host.Step (6);
		Assert.True (GameManager.getBottomMenuStatus ());
		Assert.Equal (1f, menu.b1.transform.localScale.x);
		Assert.Equal (1f, menu.t2.transform.localScale.y);
		Assert.Equal (1f, menu.menuShow.transform.localScale.y);
		Assert.Equal (0f, menu.menuHide.transform.localScale.y);
		Assert.True (menu.menuShow.GetComponent<Image> ().color.a >= 0.99f);
		Host.Tap ("ShowMenu");
		Host.Step (10);
		Assert.False (GameManager.getBottomMenuStatus ());
		Assert.Equal (0f, menu.b1.transform.localScale.x);
		Assert.Equal (0f, menu.menuShow.transform.localScale.y);
		Assert.Equal (1f, menu.menuHide.transform.localScale.y);
		Assert.Empty (Debug.exceptions);
	}

	[Fact]
	public void EscapeAtHomeQuits ()
	{
		HomePrefabs.Play (1);
		Host.LoadScene ("HomeScene");
		Host.Step ();
		Host.PressKey (KeyCode.Escape);
		Assert.True (Host.Quitting);
		// Quitting saves the last-play time, which the away earnings read on the next start.
		Assert.NotEqual ("", PlayerPrefs.GetString (TimeUtil.LAST_TIME_PLAYING, ""));
	}

	// Away time counts only for a greeted character, beyond an int's range, up to MAX_HEART_NUM.
	[Fact]
	public void HeartsEarnedAwayAreAddedOnResumeAndCapped ()
	{
		HomePrefabs.Play (1, 0, 4);
		Host.LoadScene ("HomeScene");
		Host.Step ();
		// CancelInvoke stops GameManager's repeating calls, so only the resume can change
		// heartNum.
		Find<GameManager> ("GameManager").CancelInvoke ();
		// Pause, backdating the last-play time by a day, then resume, so the resume counts one day
		// away.
		Action away = () => {
			Host.Pause ();
			TimeUtil.SaveLastTimePlaying (DateTime.Now.AddDays (-1));
			Host.Resume ();
		};
		GameManager.heartNum = 0;
		SaveData.SaveHeartNum (0);
		away ();
		// 86400 s of 0.01 and of 0.1 of the mirror's 407743.2 per second.
		ulong hearts = BigInteger.ToUInt64 (GameManager.heartNum);
		// The range is about one second's earnings wide (40,774 hearts), which allows for the
		// small drift in measured away time.
		Assert.InRange (hearts, 3522902131UL, 3522942905UL);
		Assert.Equal (hearts.ToString (), SaveData.LoadHeartNum ().ToString ());

		// Starting 5 below the cap, a day's earnings must clamp to MAX_HEART_NUM both in memory
		// and in the save.
		SaveData.SaveHeartNum (GameManager.MAX_HEART_NUM - 5);
		away ();
		Assert.Equal (GameManager.MAX_HEART_NUM.ToString (), GameManager.heartNum.ToString ());
		Assert.Equal (GameManager.MAX_HEART_NUM.ToString (), SaveData.LoadHeartNum ().ToString ());

		// With the new-character flag set, the resume must add nothing.
		SaveData.setNewCharacter (true);
		SaveData.SaveHeartNum (5);
		GameManager.heartNum = 5;
		away ();
		Assert.Equal ("5", GameManager.heartNum.ToString ());
		Assert.Empty (Debug.exceptions);
	}

	[Fact]
	public void FormatStringNumberGroupsDigitsByThree ()
	{
		// An empty string formats as "0", and grouping runs from the right in threes.
		Assert.Equal ("0", ZombieUtils.FormatStringNumber ("", ","));
		Assert.Equal ("7", ZombieUtils.FormatStringNumber ("7", ","));
		Assert.Equal ("999", ZombieUtils.FormatStringNumber ("999", ","));
		Assert.Equal ("1,000", ZombieUtils.FormatStringNumber ("1000", ","));
		Assert.Equal ("12,345,678", ZombieUtils.FormatStringNumber ("12345678", ","));
		Assert.Equal ("999,999,999,999,999,999,999,999,999,999,999,999,999", ZombieUtils.FormatStringNumber (GameManager.MAX_HEART_NUM.ToString (), ","));
	}
}
