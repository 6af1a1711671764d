/*
 * Checks the home scene's status, settings, change-name and breakup dialogs. Each test builds a
 * fresh home with GoHome, which plays a character, loads HomeScene and runs one second. Status
 * taps the status button and steps once before returning the dialog, whose text fields the tests
 * read. Every test ends by asserting that no exception was logged.
 */
using System;
using System.Numerics;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class DialogTests : World
{
	/// <summary>
	/// xUnit makes a new instance for each test, so the home prefabs are registered before every
	/// test.
	/// </summary>
	public DialogTests () { HomePrefabs.Register (); }

	static void GoHome (int character, params int[] items)
	{
		HomePrefabs.Play (character, 0, items);
		Host.LoadScene ("HomeScene");
		// One second of frames lets the home scene's behaviours start and update before anything
		// is tapped.
		Host.Run (1f);
	}

	static InitStatusDialog Status ()
	{
		Host.Tap ("StatusButton");
		// One step after the tap lets the new dialog run a frame before its fields are read.
		Host.Step ();
		return Find<InitStatusDialog> ("StatusDialog");
	}

	[Fact]
	public void StatusShowsTheRelationship ()
	{
		// A fresh character with nothing bought shows the lowest rows: 5%, Lv.1 and the bare room.
		GoHome (3);
		InitStatusDialog s = Status ();
		Assert.Equal ("5%", s.addictPercent.text);
		Assert.Equal ("Lv.1", s.level.text);
		Assert.Equal ("なにもない殺風景な部屋", s.ease.text);
		Host.Tap ("StatusClose");
		Assert.Null (GameObject.Find ("StatusDialog"));

		// 600000 hearts pay for the first three items; with one dinner, 150 taps and stored totals
		// of 1000 taps and 2000 hearts, the grand tap count reads 1,150 and grand hearts read the
		// earned hearts plus 2000.
		GameManager.AddHeartNum (600000);
		for (int i = 0; i < 3; i++) Assert.True (SaveData.LoadItem (Item.GetItemNameByIndex (i)).BuyItem ());
		HomePrefabs.BuyDinners (1);
		SaveData.SaveTapNum (150);
		SaveData.SaveGrandTapNum (1000);
		SaveData.SaveGrandHeartNum (2000);
		Host.Run (1f);
		// Cancelling GameManager's timers keeps the earned hearts still, so the expected text
		// computed below matches the dialog.
		Find<GameManager> ("GameManager").CancelInvoke ();
		// Twenty hours since the first play still reads as day 1.
		TimeUtil.SaveFirstTimePlaying (DateTime.Now.AddHours (-20));
		s = Status ();
		Assert.Equal ("カナ", s.name.text);
		Assert.Equal ("1", s.day.text);
		Assert.Equal ("150", s.tap.text);
		Assert.Equal ("1,150", s.grandTap.text);
		string earned = (SaveData.LoadEarnedHeartNum () + GameManager.currentEarned).ToString ();
		Assert.Equal (ZombieUtils.FormatStringNumber (earned, ","), s.heart.text);
		Assert.Equal (ZombieUtils.FormatStringNumber ((BigInteger.Parse (earned) + 2000).ToString (), ","), s.grandHeart.text);
		// The expected percentages fit 5% per item and 10% per dinner: three items and one dinner
		// give 25%.
		Assert.Equal ("25%", s.addictPercent.text);
		Assert.Equal ("イイネのことをよく考える", s.addiction.text);
		Assert.Equal ("ハッシュタグを研究中", s.hobby.text);
		Assert.Equal ("20%", s.trustworthyPercent.text);
		Assert.Equal ("すこし気になる存在", s.trustworthy.text);
		Assert.Equal ("Lv.3", s.level.text);
		Assert.Equal ("まあまあ快適", s.ease.text);
		Assert.Empty (Debug.exceptions);
	}

	// Percent, trust and level rows at the ends of their tables.
	[Fact]
	public void StatusTableLookups ()
	{
		GoHome (1);
		// The helper sets the counts, runs one second, opens and closes the dialog, then returns
		// it so its text fields can be read after it closes.
		Func<int, int, float, InitStatusDialog> status = (items, dinners, taps) => {
			GameManager.totalBoughtItems = items;
			HomePrefabs.BuyDinners (dinners);
			SaveData.SaveTapNum (taps);
			Host.Run (1f);
			InitStatusDialog s = Status ();
			Host.Tap ("StatusClose");
			return s;
		};
		// Ten items and five dinners reach 100% and the top rows, while 99 taps still give 10%
		// trust.
		InitStatusDialog d = status (10, 5, 99);
		Assert.Equal ("100%", d.addictPercent.text);
		Assert.Equal ("イイネ中毒、完治！", d.addiction.text);
		Assert.Equal ("10%", d.trustworthyPercent.text);
		Assert.Equal ("Lv.10", d.level.text);
		Assert.Equal ("最高の引きこもり部屋", d.ease.text);
		// One hundred taps move trust up to 20%, and one item alone shows 5%.
		d = status (1, 0, 100);
		Assert.Equal ("5%", d.addictPercent.text);
		Assert.Equal ("20%", d.trustworthyPercent.text);
		Assert.Equal ("ちょっとだけ落ち着く", d.ease.text);
		// One dinner alone gives 10%, and 25000 taps reach 100% trust.
		d = status (0, 1, 25000);
		Assert.Equal ("10%", d.addictPercent.text);
		Assert.Equal ("イイネの数を数えはじめた", d.addiction.text);
		Assert.Equal ("100%", d.trustworthyPercent.text);
		Assert.Equal ("かけがえのない存在", d.trustworthy.text);
		Assert.Empty (Debug.exceptions);
	}

	[Fact]
	public void SettingsToggleMusicAndOpenDialogs ()
	{
		GoHome (2);
		Host.Tap ("SettingButton");
		Assert.Equal (SettingControl.BGM_ON, TextOf ("BGMSE/Status"));
		// Turning sound off mutes both sources and saves 0; turning it back on saves 1 and
		// restores BGM to 0.5.
		Host.Tap ("BGMSE");
		Assert.Equal (SettingControl.BGM_OFF, TextOf ("BGMSE/Status"));
		Assert.Equal (Vector3.one, GameObject.Find ("ToggleIconOff").transform.localScale);
		Assert.Equal (Vector3.zero, GameObject.Find ("ToggleIconOn").transform.localScale);
		Assert.Equal (0, SaveData.LoadBgmStatus ());
		Assert.Equal (0f, Find<AudioSource> ("objBGM").volume);
		Assert.Equal (0f, Find<AudioSource> ("objSE").volume);
		Host.Tap ("BGMSE");
		Assert.Equal (SettingControl.BGM_ON, TextOf ("BGMSE/Status"));
		Assert.Equal (1, SaveData.LoadBgmStatus ());
		Assert.Equal (0.5f, Find<AudioSource> ("objBGM").volume);

		// The settings panels open the store page and put the breakup and change-name dialogs
		// under OverlayCanvas.
		Host.Tap ("EvaluateApp");
		Assert.Equal (new[] { "https://play.google.com/store/apps" }, Host.OpenedURLs);
		Host.Tap ("BreakupPanel");
		Assert.NotNull (GameObject.Find ("OverlayCanvas/BreakupDialog"));
		Host.Tap ("ChangeNamePanel");
		Assert.NotNull (GameObject.Find ("OverlayCanvas/ChangeNameDialog"));
		Assert.Empty (Debug.exceptions);
	}

	[Fact]
	public void ChangingTheNameSavesItTrimmed ()
	{
		SaveData.SavePlayerName ("たろう");
		GoHome (2);
		Host.Tap ("SettingButton");
		Host.Tap ("ChangeNamePanel");
		Assert.Equal ("<size=24>今の名前：</size> たろう", TextOf ("CurrentName"));
		InputField input = Find<InputField> ("NameInputField");
		// The button takes no tap while the field is empty or only spaces; " じろう " is accepted,
		// saved without its spaces, and the dialog closes.
		Assert.False (Host.Tap ("ChangeNameButton"));
		input.text = "   ";
		Assert.False (Host.Tap ("ChangeNameButton"));
		input.text = " じろう ";
		Assert.True (Host.Tap ("ChangeNameButton"));
		Assert.Equal ("じろう", SaveData.LoadPlayerName ());
		Assert.Null (GameObject.Find ("ChangeNameDialog"));
		Assert.Empty (Debug.exceptions);
	}

	[Fact]
	public void BreakingUpKeepsTheFurnitureAndStartsOver ()
	{
		GoHome (3, 0);
		SaveData.SaveTapNum (150);
		Host.Tap ("SettingButton");
		Host.Tap ("BreakupPanel");
		// Discard followed by Cancel closes both dialogs and changes nothing: the character is
		// still 3 and its 150 taps remain.
		Host.Tap ("DiscardButton");
		Host.Tap ("CancelButton");
		Assert.Null (GameObject.Find ("BreakupDialog"));
		Assert.Null (GameObject.Find ("SettingDialog"));
		Assert.Equal (3, GameManager.GetActiveCharacter ());
		Assert.Equal (150f, SaveData.LoadTapNum ());

		Host.Tap ("SettingButton");
		Host.Tap ("BreakupPanel");
		Assert.Equal (Vector3.one, GameObject.Find ("Character3").transform.localScale);
		// Keep swaps the option panel for the confirm panel.
		Host.Tap ("KeepButton");
		Assert.Equal (Vector3.one, GameObject.Find ("ConfirmPanel").transform.localScale);
		Assert.Equal (Vector3.zero, GameObject.Find ("OptionPanel").transform.localScale);
		// Confirming and stepping loads the character select scene; the tap count resets while the
		// grand total keeps the 150 taps, and the bought item stays bought.
		Host.Tap ("BreakupButton");
		Host.Step ();
		Assert.NotNull (GameObject.Find ("SelectCharacter"));
		Assert.Null (GameObject.Find ("GameManager"));
		Assert.Equal (0, GameManager.GetActiveCharacter ());
		Assert.Equal (0f, SaveData.LoadTapNum ());
		Assert.Equal (150f, SaveData.LoadGrandTapNum ());
		Assert.True (SaveData.LoadItem (SaveData.ITEM_1).isBought ());
		Assert.Empty (Debug.exceptions);
	}

	// Discarding through the confirm dialog: every count resets, totals add up to the cap, the
	// furniture goes back to level 1 unbought while its album photos stay.
	[Fact]
	public void BreakUpResets ()
	{
		GoHome (1);
		Item cushion = SaveData.LoadItem (SaveData.ITEM_1);
		cushion.boughtByOmochi = cushion.addedToAlbumOmochi = true;
		cushion.currentLevel = 5;
		cushion.heartGenRate = 9;
		cushion.heartGenPerLevel = cushion.heartNeededToUpgrade = 99;
		SaveData.SaveItem (cushion.itemName, cushion);
		HomePrefabs.BuyDinners (2);
		Find<GameManager> ("GameManager").CancelInvoke ();
		GameManager.SetVideoBonus ();
		PlayerPrefs.SetInt ("BONUS_TIME", 100);
		SaveData.SetEnding (true);
		SaveData.SaveHeartNum (1000);
		SaveData.SaveEarnedHeartNum (700);
		SaveData.SaveGrandHeartNum (300);
		SaveData.SaveTapNum (150);
		SaveData.SaveGrandTapNum (50);
		SaveData.SaveFractionalHeartNum (0.5);
		GameManager.tapHeartNumber = 1000;
		GameManager.totalUnlockedDinner = 2;
		GameManager.totalBoughtItems = 1;

		// The confirm dialog is built directly and placed under OverlayCanvas, then stepped once
		// so it can run before it is tapped.
		HomePrefabs.Breakup<ConfirmBreakUpControl> ("ConfirmBreakupDialog").transform.SetParent (GameObject.Find ("OverlayCanvas").transform, false);
		Host.Step ();
		Host.Tap ("DiscardButton");
		Host.Tap ("BreakupButton");
		Assert.Null (GameObject.Find ("ConfirmBreakupDialog"));
		// Totals add the current counts: 300 + 700 earned hearts give 1000 grand hearts, and 50 +
		// 150 taps give 200 grand taps.
		Assert.Equal ("1000", SaveData.LoadGrandHeartNum ().ToString ());
		Assert.Equal (200f, SaveData.LoadGrandTapNum ());
		Assert.Equal ("0", SaveData.LoadHeartNum ().ToString ());
		Assert.Equal ("0", SaveData.LoadEarnedHeartNum ().ToString ());
		Assert.Equal ("0", GameManager.heartNum.ToString ());
		Assert.Equal (0f, SaveData.LoadTapNum ());
		Assert.Equal (0f, SaveData.LoadFractionalHeartNum ());
		Assert.False (SaveData.LoadDinner (SaveData.DINNER_2).isBought ());
		Assert.Equal (0, PlayerPrefs.GetInt ("BONUS_TIME"));
		Assert.False (GameManager.videoBonusInEffect);
		// The per-tap heart count returns to 1, and the dinner and item counts drop to zero.
		Assert.Equal ("1", GameManager.tapHeartNumber.ToString ());
		Assert.Equal (0, GameManager.totalUnlockedDinner + GameManager.totalBoughtItems);
		Assert.Equal (0, PlayerPrefs.GetInt ("IS_ENDING"));
		Assert.True (SaveData.IsNewCharacter ());
		Assert.Equal (0, SaveData.LoadActiveCharacter ());
		cushion = SaveData.LoadItem (SaveData.ITEM_1);
		Assert.False (cushion.isBought ());
		Assert.Equal (1, cushion.currentLevel);
		Assert.Equal (SaveData.ITEM_1_GEN, cushion.heartGenRate);
		Item fresh = new Item (SaveData.ITEM_1, SaveData.HeartNeeded (SaveData.ITEM_1));
		Assert.Equal (fresh.heartGenPerLevel, cushion.heartGenPerLevel);
		Assert.Equal (fresh.heartNeededToUpgrade, cushion.heartNeededToUpgrade);
		// The album flag survives the reset even though the cushion does not.
		Assert.True (cushion.addedToAlbumOmochi);

		// MAX_HEART_NUM - 1 plus 700 earned would pass the cap, so the grand total stops at
		// MAX_HEART_NUM.
		SaveData.SaveGrandHeartNum (GameManager.MAX_HEART_NUM - 1);
		SaveData.SaveEarnedHeartNum (700);
		GameManager.BreakUp (true);
		Assert.Equal (GameManager.MAX_HEART_NUM.ToString (), SaveData.LoadGrandHeartNum ().ToString ());
		// A step after BreakUp loads the character select scene.
		Host.Step ();
		Assert.NotNull (GameObject.Find ("SelectCharacter"));
		Assert.Empty (Debug.exceptions);
	}
}
