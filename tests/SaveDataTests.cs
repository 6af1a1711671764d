/*
 * Checks the save layer: values never saved load as defaults, and small values round-trip through
 * their PlayerPrefs keys. Items, dinners and heart counts beyond the numeric limits live in files
 * under the persistent data path. Play times must come back with their exact ticks and kind.
 */
using System;
using System.IO;
using System.Numerics;
using UnityEngine;
using Xunit;

public class SaveDataTests : World
{
	/// <summary>
	/// True when a save file by that name exists under Application.persistentDataPath; used to see
	/// which loads write a default file.
	/// </summary>
	static bool Saved (string file) { return File.Exists (Path.Combine (Application.persistentDataPath, file)); }

	[Fact]
	public void MissingValuesGiveTheirDefaults ()
	{
		Assert.Equal (0, SaveData.LoadActiveCharacter ());
		Assert.Equal ("", SaveData.LoadPlayerName ());
		// Missing heart counts load as null rather than zero, unlike the grand total below.
		Assert.Null (SaveData.LoadHeartNum ());
		Assert.Null (SaveData.LoadEarnedHeartNum ());
		// Loading the grand total with no file both returns 0 and writes the file, as the next
		// assertions check.
		Assert.False (Saved (SaveData.GRAND_HEART_NUM));
		Assert.Equal ("0", SaveData.LoadGrandHeartNum ().ToString ());
		Assert.True (Saved (SaveData.GRAND_HEART_NUM));
		Assert.Equal (0f, SaveData.LoadTapNum ());
		Assert.Equal (0f, SaveData.LoadGrandTapNum ());
		Assert.Equal (0f, SaveData.LoadFractionalHeartNum ());
		Assert.Equal (0, SaveData.LoadHeartGenRate ());
		Assert.Equal (1, SaveData.LoadBgmStatus ());
		Assert.True (SaveData.IsFirstRun () && SaveData.IsNewCharacter () && SaveData.IsOpening ());
		Assert.False (SaveData.LoadReviewStatus ());
		// Each call returns the next screenshot index, starting at 0.
		Assert.Equal (new[] { 0, 1, 2 }, new[] { SaveData.GetScreenshotIndex (), SaveData.GetScreenshotIndex (), SaveData.GetScreenshotIndex () });

		Assert.False (Saved (SaveData.ITEM_3));
		Item item = SaveData.LoadItem (SaveData.ITEM_3);
		Assert.True (Saved (SaveData.ITEM_3));
		// A fresh item starts at level 1 with an upgrade price of 624000, which is 1.2 times its
		// 520000 buy price.
		Assert.Equal ((SaveData.ITEM_3, 520000d, 624000d, 1, SaveData.ITEM_3_GEN), (item.itemName, item.heartNeededToBuy, item.heartNeededToUpgrade, item.currentLevel, item.heartGenRate));
		Assert.False (item.isBought () || item.IsOld () || item.addedToAlbumOmochi);
		Dinner dinner = SaveData.LoadDinner (SaveData.DINNER_2);
		Assert.Equal ((500d, 1000d, false), (dinner.tapNeeded, dinner.heartGeneratedPerTap, dinner.bought));
	}

	[Fact]
	public void ValuesComeBackFromTheirKeysAndFiles ()
	{
		SaveData.SaveActiveCharacter (3);
		SaveData.SavePlayerName ("なまえ");
		SaveData.SaveTapNum (9999);
		SaveData.SaveGrandTapNum (12345);
		SaveData.SaveFractionalHeartNum (0.25);
		SaveData.SaveHeartGenRate (7);
		SaveData.SaveBgmStatus (0);
		// Each value lives under its own PlayerPrefs key; the tap counts and fractional hearts are
		// stored as floats, the rest as ints.
		Assert.Equal ((3, "なまえ", 9999f, 12345f, 0.25f, 7, 0), (PlayerPrefs.GetInt (SaveData.ACTIVE_CHARACTER), PlayerPrefs.GetString (SaveData.PLAYER_NAME),
			PlayerPrefs.GetFloat (SaveData.TAP_NUM), PlayerPrefs.GetFloat (SaveData.GRAND_TAP_NUM), PlayerPrefs.GetFloat (SaveData.FRACTIONAL_HEART_NUM),
			PlayerPrefs.GetInt (SaveData.HEART_GEN_RATE), PlayerPrefs.GetInt (SaveData.BGM_STATUS)));
		Assert.Equal ((3, "なまえ", 9999f, 12345f, 0.25f, 7, 0), (SaveData.LoadActiveCharacter (), SaveData.LoadPlayerName (), SaveData.LoadTapNum (),
			SaveData.LoadGrandTapNum (), SaveData.LoadFractionalHeartNum (), SaveData.LoadHeartGenRate (), SaveData.LoadBgmStatus ()));
		SaveData.setFirstRun (false);
		SaveData.setNewCharacter (false);
		SaveData.SetOpening (false);
		SaveData.SaveReviewStatus (true);
		Assert.False (SaveData.IsFirstRun () || SaveData.IsNewCharacter () || SaveData.IsOpening ());
		Assert.True (SaveData.LoadReviewStatus ());

		string max = GameManager.MAX_HEART_NUM.ToString ();
		// Heart counts must round-trip as text past MAX_HEART_NUM: ten and a hundred times the
		// maximum come back digit for digit.
		SaveData.SaveHeartNum (GameManager.MAX_HEART_NUM);
		SaveData.SaveEarnedHeartNum (new BigInteger (max + "0"));
		SaveData.SaveGrandHeartNum (new BigInteger (max + "00"));
		Assert.Equal ((max, max + "0", max + "00"), (SaveData.LoadHeartNum ().ToString (), SaveData.LoadEarnedHeartNum ().ToString (), SaveData.LoadGrandHeartNum ().ToString ()));
		SaveData.SaveHeartNum (5);
		// Only the earned count is reset; the current count stays at 5.
		SaveData.ResetEarnedHeartNum ();
		Assert.Equal (("5", "0"), (SaveData.LoadHeartNum ().ToString (), SaveData.LoadEarnedHeartNum ().ToString ()));

		Item item = SaveData.LoadItem (SaveData.ITEM_2);
		item.boughtByKana = true;
		item.addedToAlbumKana = true;
		item.currentLevel = 7;
		item.heartNeededToUpgrade = 1234.5;
		SaveData.SaveItem (SaveData.ITEM_2, item);
		Item loaded = SaveData.LoadItem (SaveData.ITEM_2);
		// Flags never set, like boughtByOmochi here, load as false.
		Assert.Equal ((true, true, false, 7, 1234.5), (loaded.boughtByKana, loaded.addedToAlbumKana, loaded.boughtByOmochi, loaded.currentLevel, loaded.heartNeededToUpgrade));

		Dinner dinner = SaveData.LoadDinner (SaveData.DINNER_1);
		dinner.bought = true;
		SaveData.SaveDinner (SaveData.DINNER_1, dinner);
		Assert.True (SaveData.LoadDinner (SaveData.DINNER_1).bought);
		// ClearDinners returns a bought dinner to not bought.
		SaveData.ClearDinners ();
		Assert.False (SaveData.LoadDinner (SaveData.DINNER_1).bought);
	}

	[Fact]
	public void SavedTimesComeBackExactlyAndMissingOnesAreNow ()
	{
		// With nothing saved, each time loads as roughly now.
		foreach (DateTime missing in new[] { TimeUtil.GetLastTimePlaying (), TimeUtil.LoadFirstTimePlaying (), TimeUtil.GetLastTimeBonus () })
			Assert.InRange ((DateTime.Now - missing).TotalSeconds, 0, 1);
		Assert.InRange (TimeUtil.GetLastTimePlayingInSeconds (), 0, 1);

		// A leap-day moment just before midnight with extra ticks shows whether the saved form
		// keeps full precision.
		DateTime local = new DateTime (2024, 2, 29, 23, 59, 58, 999, DateTimeKind.Local).AddTicks (1234);
		DateTime utc = new DateTime (2023, 12, 31, 1, 2, 3, DateTimeKind.Utc);
		TimeUtil.SaveLastTimePlaying (local);
		TimeUtil.SaveFirstTimePlaying (local);
		TimeUtil.SaveLastTimeBonus (utc);
		// Times are stored as the text of DateTime.ToBinary, which holds both ticks and kind.
		Assert.Equal (local.ToBinary ().ToString (), PlayerPrefs.GetString (TimeUtil.LAST_TIME_PLAYING));
		// DateTime equality ignores Kind, so the kind is checked separately.
		Assert.Equal ((local, DateTimeKind.Local), (TimeUtil.GetLastTimePlaying (), TimeUtil.GetLastTimePlaying ().Kind));
		Assert.Equal (local, TimeUtil.LoadFirstTimePlaying ());
		Assert.Equal ((utc, DateTimeKind.Utc), (TimeUtil.GetLastTimeBonus (), TimeUtil.GetLastTimeBonus ().Kind));
		// EndOfDay gives the last millisecond of the same date.
		Assert.Equal (new DateTime (2024, 2, 29, 23, 59, 59, 999), TimeUtil.EndOfDay (local));

		TimeUtil.SaveLastTimePlaying (DateTime.Now.AddSeconds (-90));
		// Ninety seconds ago reads back as between 90 and 91 seconds.
		Assert.InRange (TimeUtil.GetLastTimePlayingInSeconds (), 90, 91);
	}
}
