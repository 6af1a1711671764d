/*
 * Stores and restores the game's persistent state and holds the static catalogue of items and
 * dinners. Flags, small counters and settings go to PlayerPrefs under the string keys declared
 * here, while heart totals and Item and Dinner objects go through ZombieSerializer. The Item and
 * Dinner loaders build and save a fresh object from the catalogue whenever a load yields null.
 * Catalogue lookups map a name to its price, generation rate or description, and the same names
 * serve as storage keys. The bonus-time methods also drive the BGM controller, the GameManager
 * bonus state and the aura and heart-effect visuals in the scene.
 */
using System.Numerics;
using System.Security.Cryptography;
using UnityEngine;

public class SaveData
{
    /// <summary>
    /// These strings are storage keys; changing one's value leaves data saved under the old key
    /// unread.
    /// </summary>
    public const string BGM_STATUS = "BGM_STATUS";
    public const string ACTIVE_CHARACTER = "ACTIVE_CHARACTER";

    public const string PLAYER_NAME = "PLAYER_NAME";

    public const string HEART_NUM = "HEART_NUM";

    public const string TAP_NUM = "TAP_NUM";

    public const string EARNED_HEART_NUM = "EARNED_HEART_NUM";

    public const string GRAND_HEART_NUM = "GRAND_HEART_NUM";

    public const string GRAND_TAP_NUM = "GRAND_TAP_NUM";

    public const string FRACTIONAL_HEART_NUM = "FRACTIONAL_HEART_NUM";

    public const string HEART_GEN_RATE = "HEART_GEN_RATE";

    /// <summary>
    /// Each dinner name is also its save key and a case label in the dinner lookups, so renaming
    /// one detaches the Dinner saved under the old name. PRICE feeds DinnerTapNeeded and GEN feeds
    /// DinnerHeartGen.
    /// </summary>
    public const string DINNER_1 = "おにぎり";
    public const string DINNER_1_DESC = "夜食といえばコレ。\nたまにめちゃくちゃ塩辛いエリアがある。";
    public const double DINNER_1_PRICE = 100;
    public const double DINNER_1_GEN = 100;

    public const string DINNER_2 = "みそしる";
    public const string DINNER_2_DESC = "目がさえる、温ったかみそしる。\nしじみは食べる派？食べない派？";
    public const double DINNER_2_PRICE = 500;
    public const double DINNER_2_GEN = 1000;

    public const string DINNER_3 = "エナジードリング";
    public const string DINNER_3_DESC = "目がバッキバキにさえる炭酸ドリンク。\n飲みすぎたら危険なので、注意しよう。";
    public const double DINNER_3_PRICE = 1000;
    public const double DINNER_3_GEN = 10000;

    public const string DINNER_4 = "ラーメン";
    public const string DINNER_4_DESC = "夜に食べるラーメンはなんでこんなに美味しいの。\n太るとか、そんな次元の話じゃない。";
    public const double DINNER_4_PRICE = 2000;
    public const double DINNER_4_GEN = 100000;

    public const string DINNER_5 = "お寿司";
    public const string DINNER_5_DESC = "夜食というか、出前の帝王。\n大勢でつつくのも楽しいけど、楽しいけど...。";
    public const double DINNER_5_PRICE = 10000;
    public const double DINNER_5_GEN = 100000000;


    /// <summary>
    /// Item names double as save keys and switch labels, like the dinners. The GEN fields are
    /// static rather than const so that SetGen can overwrite items 2 to 10; until SetGen runs,
    /// lookups return these initial values.
    /// </summary>
    public const string ITEM_1 = "クッション";
    public const string ITEM_1_DESC = "ふかふかのクッション。\nこれでいつでも寝落ちOK。";
    public const double ITEM_1_PRICE = 10;
    public static double ITEM_1_GEN = 1;

    public const string ITEM_2 = "スピーカー";
    public const string ITEM_2_DESC = "高音質のスピーカー。\nたまには部屋のBGMを変えて気分転換。";
    public const double ITEM_2_PRICE = 500f;
    public static double ITEM_2_GEN = 25.2695019537564;

    public const string ITEM_3 = "ぬいぐるみ";
    public const string ITEM_3_DESC = "大きな大きなぬいぐるみ。\nこいつは裏切らない、唯一の親友。";
    public const double ITEM_3_PRICE = 520000;
    public static double ITEM_3_GEN = 638.547728990899;

    public const string ITEM_4 = "ロデオマシーン";
    public const string ITEM_4_DESC = "体幹をきたえるロデオマシーン。\nひきこもりにとっての唯一の運動です。";
    public const double ITEM_4_PRICE = 26000000;
    public static double ITEM_4_GEN = 16135.7830853022;

    public const string ITEM_5 = "スタンドミラー";
    public const string ITEM_5_DESC = "おしゃれなスタンドミラー。\n身だしなみを整えて、イケてる自撮りを。";
    public const double ITEM_5_PRICE = 660000000;
    public static double ITEM_5_GEN = 407743.202199434;

    public const string ITEM_6 = "れいぞうこ";
    public const string ITEM_6_DESC = "ステッカーがイケてるれいぞうこ。\n冷えた炭酸飲料が引きこもりを加速させる。";
    public const double ITEM_6_PRICE = 17000000000;
    public static double ITEM_6_GEN = 10303467.6446095;

    public const string ITEM_7 = "ゲーム機";
    public const string ITEM_7_DESC = "オンライン対戦が楽しいゲーム機。\n強すぎるがゆえに、引きこもりとバレる。";
    public const double ITEM_7_PRICE = 840000000000;
    public static double ITEM_7_GEN = 260363495.775926;

    public const string ITEM_8 = "ベッド";
    public const string ITEM_8_DESC = "ベッド、またの名を天国。\n一度もぐったら二度と外には出られない。";
    public const double ITEM_8_PRICE = 21600000000000;
    public static double ITEM_8_GEN = 6579255865.1966;

    public const string ITEM_9 = "こたつ";
    public const string ITEM_9_DESC = "こたつ、またの名をブラックホール。\n吸い込まれたら最後、抜け出すことは不可能。";
    public const double ITEM_9_PRICE = 540000000000000;
    public static double ITEM_9_GEN = 166254518939.849;

    public const string ITEM_10 = "ロボット掃除機";
    public const string ITEM_10_DESC = "最先端のロボット掃除機。\nながめていても飽きない、ペット的な存在。";
    public const double ITEM_10_PRICE = 14000000000000000;
    public static double ITEM_10_GEN = 4201168891171.34;

    /// <summary>
    /// Rebuilds the rates of items 2 to 10 as a chain: each rate is the previous one times 1.05^19
    /// times ITEM_1_PRICE. Starting from ITEM_1_GEN = 1: 1 × 2.527 × 10 ≈ 25.27 for item 2, then
    /// 25.27 × 2.527 × 10 ≈ 638.5 for item 3, matching the initializers. ITEM_1_GEN itself is only
    /// read.
    /// </summary>
    public static void SetGen()
    {
        Debug.Log("Item SetGen called");
        double preHeartGen = ITEM_1_GEN;
        // Pass i (1 to 9) produces the rate stored for item i + 1; the inner loop runs 19 times,
        // giving the 1.05^19 factor.
        for (int i = 1; i < 10; i++)
        {
            for(int j = 1; j < 20; j++)
            {
                preHeartGen = 1.05d * preHeartGen;
            }

            // ITEM_1_PRICE, which is 10, is used here as the multiplier between consecutive items.
            preHeartGen = preHeartGen * ITEM_1_PRICE;

            switch (i)
            {
                case 1:
                    ITEM_2_GEN = preHeartGen;
                    break;
                case 2:
                    ITEM_3_GEN = preHeartGen;
                    break;
                case 3:
                    ITEM_4_GEN = preHeartGen;
                    break;
                case 4:
                    ITEM_5_GEN = preHeartGen;
                    break;
                case 5:
                    ITEM_6_GEN = preHeartGen;
                    break;
                case 6:
                    ITEM_7_GEN = preHeartGen;
                    break;
                case 7:
                    ITEM_8_GEN = preHeartGen;
                    break;
                case 8:
                    ITEM_9_GEN = preHeartGen;
                    break;
                case 9:
                    ITEM_10_GEN = preHeartGen;
                    break;
            }
        }
    }

    public static void SaveActiveCharacter(int active)
    {
        PrintDebug();
        PlayerPrefs.SetInt(ACTIVE_CHARACTER, active);
    }

    public static int LoadActiveCharacter()
    {
        PrintDebug();
        // Reads 0 when no character has been saved.
        return PlayerPrefs.GetInt(ACTIVE_CHARACTER, 0);
    }

    public static void SavePlayerName(string name)
    {
        PrintDebug();
        PlayerPrefs.SetString(PLAYER_NAME, name);
    }

    public static string LoadPlayerName()
    {
        PrintDebug();
        return PlayerPrefs.GetString(PLAYER_NAME, string.Empty);
    }

    /// <summary>
    /// FIRST_RUN, NEW_CHARACTER and OPENING_TUTORIAL hold inverted flags, where 0 means true.
    /// IS_ENDING, the breakup keys and REVIEW_STATUS store 1 for true. Either way, an unset key
    /// reads as 0.
    /// </summary>
    private static readonly string FIRST_RUN = "FIRST_RUN";
    private static readonly string TUTORIAL_BLOCK = "TUTORIAL_BLOCK";

    public static string OMOCHI_BREAKUP = "OMOCHI_BREAKUP";
    public static string POTECHI_BREAKUP = "POTECHI_BREAKUP";
    public static string KANA_BREAKUP = "KANA_BREAKUP";

    private static string BONUS_TIME = "BONUS_TIME";

    private static string IS_ENDING = "IS_ENDING";

    private static string OPENING_TUTORIAL = "OPENING_TUTORIAL";

    private static string NEW_CHARACTER = "NEW_CHARACTER";

    internal static bool IsEnding()
    {
        PrintDebug();
        return PlayerPrefs.GetInt(IS_ENDING, 0) == 0 ? false : true;
    }

    public static void SetEnding(bool ending)
    {
        PrintDebug();
        PlayerPrefs.SetInt(IS_ENDING, ending ? 1 : 0);
    }

    public static void SaveHeartGenRate(int rate)
    {
        PrintDebug();
        PlayerPrefs.SetInt(HEART_GEN_RATE, rate);
    }

    public static int LoadHeartGenRate()
    {
        PrintDebug();
        return PlayerPrefs.GetInt(HEART_GEN_RATE, 0);
    }

    /// <summary>
    /// Heart counts are BigInteger and go through ZombieSerializer, since PlayerPrefs only offers
    /// int, float and string slots.
    /// </summary>
    public static void SaveHeartNum(BigInteger num)
    {
        PrintDebug();
        ZombieSerializer.Save(HEART_NUM, num);
    }

    /// <summary>
    /// Reset methods write an explicit zero rather than deleting the key.
    /// </summary>
    public static void ResetHeartNum()
    {
        PrintDebug();
        ZombieSerializer.Save(HEART_NUM, new BigInteger(0));
    }

    public static BigInteger LoadHeartNum()
    {
        PrintDebug();
        return ZombieSerializer.Load<BigInteger>(HEART_NUM);
    }

    public static void SaveEarnedHeartNum(BigInteger num)
    {
        PrintDebug();    
        ZombieSerializer.Save(EARNED_HEART_NUM, num);
    }

    public static BigInteger LoadEarnedHeartNum()
    {
        PrintDebug();
        return ZombieSerializer.Load<BigInteger>(EARNED_HEART_NUM);
    }

    public static void ResetEarnedHeartNum()
    {
        PrintDebug();
        ZombieSerializer.Save(EARNED_HEART_NUM, new BigInteger(0));
    }

    public static void SaveGrandHeartNum(BigInteger num)
    {
        PrintDebug();
        ZombieSerializer.Save(GRAND_HEART_NUM, num);
    }

    public static BigInteger LoadGrandHeartNum()
    {
        PrintDebug();
        BigInteger heartNum = ZombieSerializer.Load<BigInteger>(GRAND_HEART_NUM);
        if(heartNum == null)
        {
            heartNum = new BigInteger(0);
            ZombieSerializer.Save(GRAND_HEART_NUM, heartNum);
        }
        return heartNum;
    }

    public static void SaveFractionalHeartNum(double num)
    {
        PrintDebug();
        // The double is narrowed to float, so LoadFractionalHeartNum returns a value with only
        // about seven significant digits of what was passed in.
        PlayerPrefs.SetFloat(FRACTIONAL_HEART_NUM, (float)num);
    }

    public static float LoadFractionalHeartNum()
    {
        PrintDebug();
        return PlayerPrefs.GetFloat(FRACTIONAL_HEART_NUM, 0);
    }

    /// <summary>
    /// Breakup flags read false when unset or stored as 0; the setters below write 1 for true.
    /// </summary>
    internal static bool OmochiBreakup()
    {
        PrintDebug();
        return PlayerPrefs.GetInt(OMOCHI_BREAKUP, 0) == 0 ? false : true;
    }

    internal static bool PotechiBreakup()
    {
        PrintDebug();
        return PlayerPrefs.GetInt(POTECHI_BREAKUP, 0) == 0 ? false : true;
    }
    internal static bool KanaBreakup()
    {
        PrintDebug();
        return PlayerPrefs.GetInt(KANA_BREAKUP, 0) == 0 ? false : true;
    }

    internal static void SetOmochiBreakup(bool breakup)
    {
        PrintDebug();
        PlayerPrefs.SetInt(OMOCHI_BREAKUP, breakup ? 1 : 0);
    }

    internal  static void SetPotechiBreakup(bool breakup)
    {
        PrintDebug();
        PlayerPrefs.SetInt(POTECHI_BREAKUP, breakup ? 1 : 0);
    }
    internal  static void SetKanaBreakup(bool breakup)
    {
        PrintDebug();
        PlayerPrefs.SetInt(KANA_BREAKUP, breakup ? 1 : 0);
    }

    public static void ResetFractionalHeartNum()
    {
        PrintDebug();
        PlayerPrefs.SetFloat(FRACTIONAL_HEART_NUM, (float)0);
    }

    public static void SaveHeartGenRateEffect(int rate)
    {
        PrintDebug();
        PlayerPrefs.SetInt(HEART_NUM, rate);
    }

    public static int LoadHeartGenRateEffect()
    {
        PrintDebug();
        return PlayerPrefs.GetInt(HEART_NUM, 0);
    }

    public const string SCREENSHOT_INDEX = "SCREENSHOT_INDEX";
    /// <summary>
    /// Works like a persistent post-increment: it returns the stored value and saves value + 1. The
    /// first call returns 0 and stores 1; the next returns 1 and stores 2.
    /// </summary>
    public static int GetScreenshotIndex()
    {
        PrintDebug();
        int num = PlayerPrefs.GetInt(SCREENSHOT_INDEX, 0);
        PlayerPrefs.SetInt(SCREENSHOT_INDEX, ++num);
        return --num;
    }

    /// <summary>
    /// Tap counts are PlayerPrefs floats with a default of 0.
    /// </summary>
    public static void SaveTapNum(float num)
    {
        PrintDebug();
        PlayerPrefs.SetFloat(TAP_NUM, num);
    }

    public static float LoadTapNum()
    {
        PrintDebug();
        return PlayerPrefs.GetFloat(TAP_NUM, 0);
    }

    public static void SaveGrandTapNum(float num)
    {
        PrintDebug();
        PlayerPrefs.SetFloat(GRAND_TAP_NUM, num);
    }

    public static float LoadGrandTapNum()
    {
        PrintDebug();
        return PlayerPrefs.GetFloat(GRAND_TAP_NUM, 0);
    }

    public static void SaveItem(string itemName, Item item)
    {
        PrintDebug();
        ZombieSerializer.Save(itemName, item);
    }

    /// <summary>
    /// Load-or-create: when ZombieSerializer yields null, a new Item with its price from
    /// HeartNeeded is built and saved at once, so later loads find it.
    /// </summary>
    public static Item LoadItem(string itemName)
    {
        PrintDebug();
        Item item = ZombieSerializer.Load<Item>(itemName);
        if (item == null)
        {
            item = new Item(itemName, HeartNeeded(itemName));
            SaveItem(itemName, item);
        }
        return item;
    }

    public static void SaveDinner(string itemName, Dinner item)
    {
        PrintDebug();
        ZombieSerializer.Save(itemName, item);
    }

    /// <summary>
    /// Same load-or-create pattern as LoadItem; the Dinner is built from DinnerTapNeeded and
    /// DinnerHeartGen.
    /// </summary>
    public static Dinner LoadDinner(string itemName)
    {
        PrintDebug();
        Dinner item = ZombieSerializer.Load<Dinner>(itemName);
        if (item == null)
        {
            item = new Dinner(itemName, DinnerTapNeeded(itemName), DinnerHeartGen(itemName));
            SaveDinner(itemName, item);
        }
        return item;
    }

    /// <summary>
    /// Overwrites the five dinners named by FillDinner.GetDinnerNameByIndex(0 to 4) with fresh
    /// Dinner objects, discarding their saved state.
    /// </summary>
    public static void ClearDinners()
    {
        PrintDebug();
        for (int i = 0; i < 5; i++)
        {
            string dinnerName = FillDinner.GetDinnerNameByIndex(i);
            Dinner item = new Dinner(dinnerName, DinnerTapNeeded(dinnerName), DinnerHeartGen(dinnerName));
            SaveDinner(dinnerName, item);
        }
    }

    /// <summary>
    /// Album entries use keys chosen by the caller; an unsaved key reads as 0.
    /// </summary>
    internal static void SaveAlbum(string key, int value)
    {
        PrintDebug();
        PlayerPrefs.SetInt(key, value);
    }

    internal static int LoadAlbum(string key)
    {
        PrintDebug();
        return PlayerPrefs.GetInt(key, 0);
    }

    /// <summary>
    /// Overwrites the ten items named by Item.GetItemNameByIndex(0 to 9) with fresh Items at
    /// catalogue price.
    /// </summary>
    public static void ClearItems()
    {
        PrintDebug();
        for (int i = 0; i < 10; i++)
        {
            string itemName = Item.GetItemNameByIndex(i);
            Item item = new Item(itemName, HeartNeeded(itemName));
            SaveItem(itemName, item);
        }
    }

    public static int LoadBgmStatus()
    {
        PrintDebug();
        // Defaults to 1, so the status reads as 1 before anything is saved.
        return PlayerPrefs.GetInt(BGM_STATUS, 1);
    }

    public static void SaveBgmStatus(int i)
    {
        PrintDebug();
        PlayerPrefs.SetInt(BGM_STATUS, i);
    }

    /// <summary>
    /// Returns the current rate, which SetGen may have replaced. Any name outside the ten items,
    /// including null, falls to default and yields 0.
    /// </summary>
    public static double HeartGen(string itemName)
    {
        switch (itemName)
        {
            case ITEM_1:
                return ITEM_1_GEN;
            case ITEM_2:
                return ITEM_2_GEN;
            case ITEM_3:
                return ITEM_3_GEN;
            case ITEM_4:
                return ITEM_4_GEN;
            case ITEM_5:
                return ITEM_5_GEN;
            case ITEM_6:
                return ITEM_6_GEN;
            case ITEM_7:
                return ITEM_7_GEN;
            case ITEM_8:
                return ITEM_8_GEN;
            case ITEM_9:
                return ITEM_9_GEN;
            case ITEM_10:
                return ITEM_10_GEN;
            default:
                return 0;
        }
    }

    /// <summary>
    /// Price lookup used by LoadItem and ClearItems; an unknown name gives 0.
    /// </summary>
    public static double HeartNeeded(string itemName)
    {
        switch (itemName)
        {
            case ITEM_1:
                return ITEM_1_PRICE;
            case ITEM_2:
                return ITEM_2_PRICE;
            case ITEM_3:
                return ITEM_3_PRICE;
            case ITEM_4:
                return ITEM_4_PRICE;
            case ITEM_5:
                return ITEM_5_PRICE;
            case ITEM_6:
                return ITEM_6_PRICE;
            case ITEM_7:
                return ITEM_7_PRICE;
            case ITEM_8:
                return ITEM_8_PRICE;
            case ITEM_9:
                return ITEM_9_PRICE;
            case ITEM_10:
                return ITEM_10_PRICE;
            default:
                return 0;
        }
    }

    /// <summary>
    /// An unknown name gives string.Empty.
    /// </summary>
    public static string ItemDescription(string itemName)
    {
        switch (itemName)
        {
            case ITEM_1:
                return ITEM_1_DESC;
            case ITEM_2:
                return ITEM_2_DESC;
            case ITEM_3:
                return ITEM_3_DESC;
            case ITEM_4:
                return ITEM_4_DESC;
            case ITEM_5:
                return ITEM_5_DESC;
            case ITEM_6:
                return ITEM_6_DESC;
            case ITEM_7:
                return ITEM_7_DESC;
            case ITEM_8:
                return ITEM_8_DESC;
            case ITEM_9:
                return ITEM_9_DESC;
            case ITEM_10:
                return ITEM_10_DESC;
            default:
                return string.Empty;
        }
    }

    /// <summary>
    /// These dinner lookups mirror the item ones and are private, so only LoadDinner and
    /// ClearDinners in this class call them; an unknown name gives 0.
    /// </summary>
    private static double DinnerHeartGen(string itemName)
    {
        switch (itemName)
        {
            case DINNER_1:
                return DINNER_1_GEN;
            case DINNER_2:
                return DINNER_2_GEN;
            case DINNER_3:
                return DINNER_3_GEN;
            case DINNER_4:
                return DINNER_4_GEN;
            case DINNER_5:
                return DINNER_5_GEN;
            default:
                return 0;
        }
    }

    private static double DinnerTapNeeded(string itemName)
    {
        switch (itemName)
        {
            case DINNER_1:
                return DINNER_1_PRICE;
            case DINNER_2:
                return DINNER_2_PRICE;
            case DINNER_3:
                return DINNER_3_PRICE;
            case DINNER_4:
                return DINNER_4_PRICE;
            case DINNER_5:
                return DINNER_5_PRICE;
            default:
                return 0;
        }
    }

    public static string DinnerDescription(string itemName)
    {
        switch (itemName)
        {
            case DINNER_1:
                return DINNER_1_DESC;
            case DINNER_2:
                return DINNER_2_DESC;
            case DINNER_3:
                return DINNER_3_DESC;
            case DINNER_4:
                return DINNER_4_DESC;
            case DINNER_5:
                return DINNER_5_DESC;
            default:
                return string.Empty;
        }
    }

    public static bool IsFirstRun()
    {
        PrintDebug();
        // An unset key (0) means first run; setFirstRun(false) stores 1, after which this returns
        // false.
        return PlayerPrefs.GetInt(FIRST_RUN, 0) == 0 ? true : false;
    }

    public static void setFirstRun(bool firstRun)
    {
        PrintDebug();
        PlayerPrefs.SetInt(FIRST_RUN, firstRun ? 0 : 1);
    }

    /// <summary>
    /// Uses the same inverted encoding as the first-run flag; the opening-tutorial flag below does
    /// as well.
    /// </summary>
    public static bool IsNewCharacter()
    {
        PrintDebug();
        return PlayerPrefs.GetInt(NEW_CHARACTER, 0) == 0 ? true : false;
    }

    public static void setNewCharacter(bool firstRun)
    {
        PrintDebug();
        PlayerPrefs.SetInt(NEW_CHARACTER, firstRun ? 0 : 1);
    }

    public static bool IsOpening()
    {
        PrintDebug();
        return PlayerPrefs.GetInt(OPENING_TUTORIAL, 0) == 0 ? true : false;
    }

    public static void SetOpening(bool firstRun)
    {
        PrintDebug();
        PlayerPrefs.SetInt(OPENING_TUTORIAL, firstRun ? 0 : 1);
    }

    private static string REVIEW_STATUS = "REVIEW_STATUS";
    /// <summary>
    /// REVIEW_DSP is never written to PlayerPrefs, so it starts false whenever the class is loaded.
    /// </summary>
    private static bool REVIEW_DSP;

    public static bool LoadReviewStatus()
    {
        PrintDebug();
        return PlayerPrefs.GetInt(REVIEW_STATUS, 0) == 0 ? false : true;
    }

    public static void SaveReviewStatus(bool status)
    {
        PrintDebug();
        PlayerPrefs.SetInt(REVIEW_STATUS, status ? 1 : 0);
    }

    public static void setReviewDsp(bool status)
    {
        REVIEW_DSP = status;
    }

    public static bool getReviewDsp()
    {
        return REVIEW_DSP;
    }

    internal static void AddBonusTimeOnceADay()
    {
        PrintDebug();
        // Grants the bonus when the last bonus time is at most 50 ms before now (or later than
        // now), or more than a day ago. Example: a last bonus 25 hours ago passes; 3 hours ago
        // fails.
        if (TimeUtil.GetLastTimeBonus().AddMilliseconds(50) >= System.DateTime.Now || System.DateTime.Now > TimeUtil.GetLastTimeBonus().AddDays(1))
        {
            BGMController musicController = GameObject.Find("objBGM").GetComponent<BGMController>();
            if (musicController != null)
            {
                musicController.setBonusBGM();
            }
            // Saving Now here makes the one-day test fail for the next 24 hours; only a call
            // within 50 ms still passes the first test.
            TimeUtil.SaveLastTimeBonus(System.DateTime.Now);
            // Both bonus paths set the countdown to 180; GetAndReduceBonusTime lowers it by one
            // per call.
            PlayerPrefs.SetInt(BONUS_TIME, 180);
            GameManager.SetSNsBonus();
            // The aura at 0.65 scale and the heart effect at full alpha are reverted by
            // GetAndReduceBonusTime once the countdown is exhausted.
            GameObject.Find("AuraIcon").transform.localScale = new Vector3(0.65f, 0.65f, 0.65f);
            var tempColor = GameObject.Find("HeartGeneratingEffect").GetComponent<UnityEngine.UI.Image>().color;
            tempColor.a = 1f;
            GameObject.Find("HeartGeneratingEffect").GetComponent<UnityEngine.UI.Image>().color = tempColor;
        }
    }
    /// <summary>
    /// Grants the same bonus as AddBonusTimeOnceADay without the date check or timestamp save, and
    /// marks it through GameManager.SetVideoBonus instead of SetSNsBonus.
    /// </summary>
    internal static void AddBonusTime()
    {
        PrintDebug();
        BGMController musicController = GameObject.Find("objBGM").GetComponent<BGMController>();
        if (musicController != null)
        {
            Debug.Log("Call bonus BGM");
            musicController.setBonusBGM();
        }
        PlayerPrefs.SetInt(BONUS_TIME, 180);
        GameManager.SetVideoBonus();
        GameObject.Find("AuraIcon").transform.localScale = new Vector3(0.65f, 0.65f, 0.65f);
        var tempColor = GameObject.Find("HeartGeneratingEffect").GetComponent<UnityEngine.UI.Image>().color;
        tempColor.a = 1f;
        GameObject.Find("HeartGeneratingEffect").GetComponent<UnityEngine.UI.Image>().color = tempColor;
    }

    internal static int GetBonusTime()
    {
        PrintDebug();
        return PlayerPrefs.GetInt(BONUS_TIME, 0);
    }

    /// <summary>
    /// Returns the count as it was before any decrement.
    /// </summary>
    internal static int GetAndReduceBonusTime()
    {
        PrintDebug();
        int time = PlayerPrefs.GetInt(BONUS_TIME, 0);
        // At 0 or below nothing is stored and the teardown runs instead: normal BGM, both
        // GameManager bonus flags cleared, video ad button re-enabled, aura hidden, heart effect
        // transparent. Example: a stored 1 returns 1 and saves 0; the next call returns 0 and
        // tears down, and so does every call after it.
        if (time >= 1)
        {
            PlayerPrefs.SetInt(BONUS_TIME, time - 1);
        }
        else
        {
            BGMController musicController = GameObject.Find("objBGM").GetComponent<BGMController>();
            if (musicController != null)
            {
                musicController.setNormalBGM();
            }
            GameManager.snsBonusInEffect = false;
            GameManager.videoBonusInEffect = false;
            GameObject.Find("VideoAds").GetComponent<UnityEngine.UI.Button>().enabled = true;
            GameObject.Find("VideoAdText").transform.localScale = Vector3.one;
            GameObject.Find("AuraIcon").transform.localScale = Vector3.zero;
            var tempColor = GameObject.Find("HeartGeneratingEffect").GetComponent<UnityEngine.UI.Image>().color;
            tempColor.a = 0f;
            GameObject.Find("HeartGeneratingEffect").GetComponent<UnityEngine.UI.Image>().color = tempColor;
        }
        return time;
    }

    /// <summary>
    /// Zeroes the countdown and calls GameManager.RemoveBonus; the next GetAndReduceBonusTime call
    /// finds 0 and runs its teardown.
    /// </summary>
    internal static void RemoveBonusTime()
    {
        PrintDebug();
        PlayerPrefs.SetInt(BONUS_TIME, 0);
        GameManager.RemoveBonus();
    }

    /// <summary>
    /// The tutorial block is stored as a plain int; unset reads 0.
    /// </summary>
    internal static void SaveTutorialBlock(int value)
    {
        PrintDebug();
        PlayerPrefs.SetInt(TUTORIAL_BLOCK, value);
    }

    internal static int LoadTutorialBlock()
    {
        PrintDebug();
        return PlayerPrefs.GetInt(TUTORIAL_BLOCK, 0);
    }

    const bool isDebug = false;

    static void PrintDebug()
    {
    }
}
