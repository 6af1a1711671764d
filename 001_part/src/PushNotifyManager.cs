/*
 * Schedules the game's local Android notifications from the current save state. There are three of
 * them: a reminder once GameManager's remaining hours run out, one for when the next unbought item
 * becomes affordable, and one for when a bought item's next sixteen upgrades become affordable.
 * ScheduleNotification first scans GameManager.itemArray twice to fill the static flags and target
 * times. It then cancels every pending notification and sends fresh ones, so each call replaces
 * what earlier calls scheduled. Delays divide heart shortfalls from SaveData.LoadHeartNum by a
 * rate derived from GameManager.heartGenRate.
 */
using UnityEngine;

using Assets.SimpleAndroidNotifications;
using System.Numerics;

public class PushNotifyManager : MonoBehaviour
{
    private const string FIFTH_DAY_MESSAGE = "ゾンビが呼んでいます！なにやらお話があるようです...。";
    private const string PLAY_NEW_ITEM_MESSAGE = "シャッターチャンス！ゾンビが新しい家具で遊んでるよ♪";
    private const string BUY_NEW_ITEM_MESSAGE = "新しい家具が買えるよ！ゾンビが楽しみに待ってるよ♪";
    private const string UPGRADE_LVL5_MESSAGE = "イイネがたまったよ！家具をレベルアップさせよう♪";
    public const double FIFTH_DAY_20H = 116;
    /// <summary>
    /// Added to every buy and upgrade time, so even an item that is already affordable is notified
    /// a few seconds later rather than at once.
    /// </summary>
    private const double NOTIFY_DELAY = 3f;//Second

    private const double TEN_DAYS_IN_SECOND = 864000;

    /// <summary>
    /// Bought items above level 185 are ignored by the upgrade scan; the gap of 15 makes the cost
    /// loop sum sixteen levels, since both ends are inclusive.
    /// </summary>
    private const int MAX_LEVEL_TO_NOTIFY = 185;
    private const int LEVEL_GAP_TO_NOTIFY = 15;

    /// <summary>
    /// Reset at the start of each call. A time is only read when its flag is true, so a time left
    /// over from an earlier call is never sent.
    /// </summary>
    private static bool canBuyItem = false;
    private static bool canUpgrade = false;
    private static System.DateTime buyItemTime;
    private static System.DateTime upgradeItemTime;

    public static void ScheduleNotification()
    {     
        // The code treats this as hearts per second: every delay below is a heart count divided by
        // it and passed to AddSeconds.
        double heartGenDelayRate = GameManager.heartGenRate / 10d;
        canBuyItem = false;
        canUpgrade = false;

        // Only the first unbought item in array order counts; the break ends the scan after it,
        // whether or not it is affordable.
        foreach (Item item in GameManager.itemArray)
        {
            if (!item.isBought())
            {
                canBuyItem = true; 
               
                // The price is formatted with "#" (no fraction digits), made a BigInteger and
                // compared with the saved heart count.
                if((new BigInteger(item.heartNeededToBuy.ToString("#"))) <= SaveData.LoadHeartNum())
                {
                    buyItemTime = System.DateTime.Now.AddSeconds(NOTIFY_DELAY);
                }
                else
                {
                    BigInteger hearts = new BigInteger(item.heartNeededToBuy.ToString("#")) - SaveData.LoadHeartNum();
                    if (hearts < 0)
                    {
                        hearts = 0;
                    }
                    // Example: price 500, hearts 100, heartGenRate 20 gives a rate of 2, a
                    // shortfall of 400 and 200 s, so the notification fires at 203 s.
                    double heartGenDelay = (double)BigInteger.ToUInt64(hearts) / heartGenDelayRate;
                    buyItemTime = System.DateTime.Now.AddSeconds(heartGenDelay + NOTIFY_DELAY);
                }
                break;
            }
        }

        // Picks the first bought item at or below level 185 whose sixteen-level upgrade total
        // exceeds the saved hearts; items the hearts already cover are passed over by continue.
        foreach (Item item in GameManager.itemArray)
        {          
            if (item.isBought() && item.currentLevel <= MAX_LEVEL_TO_NOTIFY)
            {
                double numberHeartsNeeded = 0;
                double temp = item.heartNeededToUpgrade;
                // Each step costs 1.2 times the previous one. Starting from a cost of 10, the
                // total is 10 × (1.2^16 − 1) / 0.2, about 874.
                for (int i = item.currentLevel; i <= item.currentLevel + LEVEL_GAP_TO_NOTIFY; i++)
                {
                    numberHeartsNeeded += temp;
                    temp *= 1.2d;
                }

                // If the heart count cannot convert to UInt64, the total becomes 0 and the check
                // below skips this item.
                try
                {
                    numberHeartsNeeded -= BigInteger.ToUInt64(SaveData.LoadHeartNum());
                }
                catch (System.Exception e)
                {
                    numberHeartsNeeded = 0;
                }

                if (numberHeartsNeeded <= 0)
                {
                    continue;
                }

                canUpgrade = true; 
                // Example: 874 hearts short at a rate of 2 gives 437 s, notified at 440 s.
                double upgradeDelay = numberHeartsNeeded / heartGenDelayRate;
                upgradeItemTime = System.DateTime.Now.AddSeconds(upgradeDelay + NOTIFY_DELAY);
                break;
            }
        }

        double numberHoursLeftToSpend = GameManager.GetNumberOfHourRemaining();
                        
        // Cancelling before sending keeps notifications from earlier calls from piling up
        // alongside the new ones.
        NotificationManager.CancelAll();

        // The reminder is only sent while GameManager reports more than zero hours remaining.
        if (numberHoursLeftToSpend > 0)
        {
            System.DateTime fifthDay = System.DateTime.Now.AddHours(numberHoursLeftToSpend);

            // Each notification gets a random Id in [0, int.MaxValue), so the three can coexist
            // unless two happen to draw the same value.
            NotificationParams npFifthDay = new NotificationParams
            {
                Id = Random.Range(0, int.MaxValue),
                Delay = fifthDay - System.DateTime.Now,
                Title = "Iine Zombie",
                Message = FIFTH_DAY_MESSAGE,
                Ticker = "Ticker",
                Sound = true,
                Vibrate = true,
                Light = true,
                SmallIcon = NotificationIcon.Heart,
                SmallIconColor = new Color(0, 0.5f, 0),
                LargeIcon = "app_icon"
            };
            NotificationManager.SendCustom(npFifthDay);
            Debug.Log("FIFTH_DAY_20H Notification at " + fifthDay);
        }

        if (canBuyItem)
        {
            NotificationParams buyItemNotification = new NotificationParams
            {
                Id = Random.Range(0, int.MaxValue),
                Delay = buyItemTime - System.DateTime.Now,
                Title = "Iine Zombie",
                Message = BUY_NEW_ITEM_MESSAGE,
                Ticker = "Ticker",
                Sound = true,
                Vibrate = true,
                Light = true,
                SmallIcon = NotificationIcon.Message,
                SmallIconColor = new Color(0, 0.5f, 0),
                LargeIcon = "app_icon"
            };
            NotificationManager.SendCustom(buyItemNotification);
            Debug.Log("canBuyItem Notification at " + buyItemTime);
        }

        if (canUpgrade)
        {
            NotificationParams upgradeNotification = new NotificationParams
            {
                Id = Random.Range(0, int.MaxValue),
                Delay = upgradeItemTime - System.DateTime.Now,
                Title = "Iine Zombie",
                Message = UPGRADE_LVL5_MESSAGE,
                Ticker = "Ticker",
                Sound = true,
                Vibrate = true,
                Light = true,
                SmallIcon = NotificationIcon.Message,
                SmallIconColor = new Color(0, 0.5f, 0),
                LargeIcon = "app_icon"
            };
            NotificationManager.SendCustom(upgradeNotification);
            Debug.Log("canUpgrade Notification at " + upgradeItemTime);
        }
    }
}
