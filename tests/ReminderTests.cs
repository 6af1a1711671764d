/*
 * Checks the reminders queued on pause, the hearts credited on resume for time away and the last
 * play time stamped on quit. Each reminder's delay is the hearts still needed, earned at a tenth
 * of the rate, plus three seconds. The helpers pick one pending notification each and compare
 * times within one second.
 */
using System;
using System.Linq;
using System.Numerics;
using Assets.SimpleAndroidNotifications;
using UnityEngine;
using Xunit;

public class ReminderTests : World
{
	static void Buy (string name, int level = 1)
	{
		Item item = SaveData.LoadItem (name);
		item.boughtByOmochi = true;
		item.currentLevel = level;
		SaveData.SaveItem (name, item);
	}

	/// <summary>
	/// SingleOrDefault gives null when no pending notification matches, which the last test relies
	/// on, and throws if two match.
	/// </summary>
	static NotificationParams Story { get { return NotificationManager.Pending.SingleOrDefault (p => p.SmallIcon == NotificationIcon.Heart); } }
	static NotificationParams BuyReminder { get { return NotificationManager.Pending.SingleOrDefault (p => p.Message.Contains ("家具が買える")); } }
	static NotificationParams UpgradeReminder { get { return NotificationManager.Pending.SingleOrDefault (p => p.Message.Contains ("レベルアップ")); } }

	static void Near (double seconds, NotificationParams reminder)
	{
		Assert.InRange (reminder.Delay.TotalSeconds, seconds - 1, seconds + 1);
	}

	static void SecondsAgo (double seconds, DateTime saved)
	{
		Assert.InRange ((DateTime.Now - saved).TotalSeconds, seconds - 1, seconds + 1);
	}

	[Fact]
	public void PauseSchedulesRemindersResumeAddsHeartsEarnedAwayQuitSavesTime ()
	{
		GameManager.SetActiveCharacter (1);
		SaveData.setFirstRun (false);
		SaveData.setNewCharacter (false);
		Buy (SaveData.ITEM_1);
		Buy (SaveData.ITEM_6);
		SaveData.SaveHeartNum (100);
		Host.LoadScene ("HomeScene");
		Host.Step (5);

		Host.Pause ();
		SecondsAgo (0, TimeUtil.GetLastTimePlaying ());
		Assert.Equal (3, NotificationManager.Pending.Count);
		Assert.NotNull (Story);
		Assert.NotNull (BuyReminder);
		Assert.NotNull (UpgradeReminder);

		TimeUtil.SaveLastTimePlaying (DateTime.Now.AddHours (-1));
		Host.Resume ();
		// An hour away earns a tenth of the rate: 0.1 × 3600 × (the base 0.1 plus both items'
		// rates).
		double away = 0.1 * 3600 * (0.1 + SaveData.ITEM_1_GEN + SaveData.ITEM_6_GEN);
		// The heart count is a BigInteger; going through its text gives a long from which the
		// starting 100 is taken.
		long hearts = long.Parse (SaveData.LoadHeartNum ().ToString ()) - 100;
		Assert.InRange (hearts, away - 1, away + SaveData.ITEM_6_GEN);

		// A saved time two days back must not survive: Quit overwrites it with now.
		TimeUtil.SaveLastTimePlaying (DateTime.Now.AddDays (-2));
		Host.Quit ();
		SecondsAgo (0, TimeUtil.GetLastTimePlaying ());
		Assert.Empty (Debug.exceptions);
	}

	[Fact]
	public void ReminderDelaysFollowTheHeartsStillNeededAndTheStoryClock ()
	{
		DateTime first = DateTime.Now.AddDays (-1);
		TimeUtil.SaveFirstTimePlaying (first);
		Buy (SaveData.ITEM_1);
		GameManager.RefreshItemState ();
		// 0.1 + the cushion's 1 heart/s; a tenth of it is earned while away
		GameManager.heartGenRate = 1.1;
		// The total of sixteen upgrade costs, 12, 12 × 1.2, … 12 × 1.2^15, summed as a geometric
		// series.
		double upgrades = 12 * (Math.Pow (1.2, 16) - 1) / 0.2;

		SaveData.SaveHeartNum (100);
		PushNotifyManager.ScheduleNotification ();
		Near ((first.Date.AddDays (4).AddHours (20) - DateTime.Now).TotalSeconds, Story);
		// Away earning is 1.1 / 10 = 0.11 per second, so 400 missing hearts take 400 / 0.11 ≈ 3636
		// s, plus 3 s.
		Near ((500 - 100) / 0.11 + 3, BuyReminder);
		Near ((upgrades - 100) / 0.11 + 3, UpgradeReminder);

		SaveData.SaveHeartNum (600);
		PushNotifyManager.ScheduleNotification ();
		Assert.Equal (3, NotificationManager.Pending.Count);
		// Once 600 hearts already cover the 500 price, only the 3 s offset remains.
		Near (3, BuyReminder);
		Near ((upgrades - 600) / 0.11 + 3, UpgradeReminder);
	}

	[Fact]
	public void OnlyTheRemindersThatStillApplyAreScheduled ()
	{
		TimeUtil.SaveFirstTimePlaying (DateTime.Now.AddDays (-10));
		Buy (SaveData.ITEM_1, 186);
		GameManager.RefreshItemState ();
		GameManager.heartGenRate = 1.1;
		SaveData.SaveHeartNum (100);
		PushNotifyManager.ScheduleNotification ();
		// Ten days after the first play there is no story reminder, and none for upgrading a
		// cushion at level 186.
		Assert.Null (Story);
		Assert.Null (UpgradeReminder);
		Assert.NotNull (BuyReminder);

		for (int i = 0; i < 10; i++) Buy (Item.GetItemNameByIndex (i));
		GameManager.RefreshItemState ();
		SaveData.SaveHeartNum (new BigInteger ("100000000000000000000000000000"));
		PushNotifyManager.ScheduleNotification ();
		// With every item bought and far more hearts than any price, nothing is pending at all.
		Assert.Empty (NotificationManager.Pending);
	}
}
