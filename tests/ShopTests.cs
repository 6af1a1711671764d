/*
 * Drives the shop, upgrade, snack, advert and review flows through taps on the home scene, then
 * checks dialogs, saved items and heart counts. Register builds every prefab these flows
 * instantiate; Home seeds hearts and taps, registers them and loads the scene with the bottom-menu
 * buttons wired. Bought writes an owned item straight to the save. The last two tests call the
 * buy, level-up and unlock rules directly, without the UI. Prices seen here: the cushion costs 10
 * and its first upgrade 12, the speaker 500.
 */
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.UI;
using Xunit;
using static Prefabs;

// Shop, snacks, ads and the review prompt, with the prefabs and menu wiring their scene would hold.
public class ShopTests : World
{
	static void Register ()
	{
		Sprite[] art = Scenes.Furniture.Select (n => Host.Sprite (n)).ToArray ();
		Shop (art);
		// The entry prefab is kept so the dinner dialog below can be given it as the row to copy
		// for each snack.
		GameObject meal = Host.RegisterPrefab ("Prefabs/DinnerEntry", () => {
			Transform r = ButtonAt (null, "DinnerEntry").transform;
			Texts (r, "Available/ItemInformation/ItemName", "Available/ItemInformation/ItemDescription", "Available/ItemInformation/ItemGenRate/ItemGenRateText", "Unavailable/ItemInformation/UnlockCondition", "Unavailable/ItemInformation/ItemGenRate/ItemGenRateText");
			Images (r, "Available", "Available/ItemIcon", "Available/NewIndicator", "Available/PurchasedIndicator");
			return r.gameObject;
		});
		Host.RegisterPrefab ("Prefabs/DinnerDialog", () => {
			FillDinner fill = Scenes.Obj ("DinnerDialog").AddComponent<FillDinner> ();
			fill.ItemEntryPrefab = meal;
			At<ScrollRect> (fill.transform, "ScrollRect");
			fill.Container = At (fill.transform, "ScrollRect/Content").gameObject;
			// The five snack sprites sit in fields d1 to d5, set here by name through reflection.
			for (int n = 1; n <= 5; n++) typeof (FillDinner).GetField ("d" + n).SetValue (fill, Host.Sprite ("Dinner" + n));
			fill.availWhite = Host.Sprite ("AvailWhite");
			fill.availYellow = Host.Sprite ("AvailYellow");
			return fill.gameObject;
		});
		Host.RegisterPrefab ("Prefabs/FlyHeart", () => Scenes.Ui<Image> ("FlyHeart").gameObject.AddComponent<FlyHeart> ().gameObject);
		Host.RegisterPrefab ("Prefabs/ReviewRequestDialog", () => {
			Transform d = Scenes.Obj ("ReviewRequestDialog").transform;
			// Each review button gets its component, and its taps are wired to that component's
			// OnClick.
			ButtonAt (d, "ButtonNow", At<ReviewButtonNow> (d, "ButtonNow").OnClick);
			ButtonAt (d, "ButtonLater", At<ReviewButtonLater> (d, "ButtonLater").OnClick);
			ButtonAt (d, "ButtonNever", At<ReviewButtonNever> (d, "ButtonNever").OnClick);
			return d.gameObject;
		});
	}

	// The calls the home scene wires on the shop and snack buttons of the bottom menu.
	static void WireMenu ()
	{
		GameObject buy = GameObject.Find ("BuyItemsButton"), dinner = GameObject.Find ("DinnerButton");
		Host.Wire (buy.GetComponent<Button> (), buy.AddComponent<BuyItemButton> ().ClickBuyButton);
		Host.Wire (dinner.GetComponent<Button> (), dinner.AddComponent<DinnerButton> ().ClickDinnerButton);
	}

	static void Home (int hearts = 0, float taps = 0f)
	{
		GameManager.SetActiveCharacter (1);
		SaveData.SaveHeartNum (hearts);
		SaveData.SaveTapNum (taps);
		Register ();
		// The menu wiring is set just for this load and cleared straight after it.
		Scenes.ExtendHome = WireMenu;
		Host.LoadScene ("HomeScene");
		Scenes.ExtendHome = null;
		Host.Step ();
	}

	/// <summary>
	/// Marks the item as owned by Omochi at the given level and saves it under its own name; the
	/// returned object is the one saved.
	/// </summary>
	static Item Bought (int index, int level = 1)
	{
		Item item = SaveData.LoadItem (Item.GetItemNameByIndex (index));
		item.boughtByOmochi = true;
		item.currentLevel = level;
		SaveData.SaveItem (item.itemName, item);
		return item;
	}

	/// <summary>
	/// Null when nothing is found by that path, so tests can assert that a dialog is gone.
	/// </summary>
	static Transform Find (string path) { GameObject g = GameObject.Find (path); return g == null ? null : g.transform; }
	static string Hearts { get { return GameManager.GetHeartNum ().ToString (); } }

	[Fact]
	public void BuyFurniture ()
	{
		Home (515);
		Assert.Equal (0f, Find<Image> ("Pillow").color.a);
		Host.Tap ("ShowMenu");
		Host.Tap ("BuyItemsButton");
		Host.Step ();
		// The speaker was affordable at the first refresh; the next one must take its buy away.
		GameManager.heartNum = 15;
		Host.Run (1f);
		Transform speaker = Find ("Content/Item1");
		// A full-size Unavailable overlay marks the row as out of reach, and tapping it opens no
		// dialog.
		Assert.Equal (Vector3.one, speaker.Find ("Unavailable").localScale);
		Assert.Equal ("500", TextOf ("Item1/Unavailable/ConditionText/ConditionNum"));
		Host.Tap ("Item1");
		Assert.Null (Find ("BuyItemDialog"));

		Host.Tap ("Item0");
		Assert.Equal ("クッション", TextOf ("BuyItemDialog/Panel/TopPanel/ItemName"));
		Host.Tap ("BuyItemDialog/Panel/BottomPanel/ButtonPositive");
		Assert.Equal ("5", Hearts);
		Assert.True (SaveData.LoadItem ("クッション").boughtByOmochi);
		Assert.Null (Find ("BuyingSellingDialog"));
		Assert.Null (Find ("BuyItemDialog"));
		Host.Run (1f);
		// The cushion in the room becomes fully opaque once bought.
		Assert.Equal (1f, Find<Image> ("Pillow").color.a);
		Assert.Null (Find ("BuyItemAnimation(Clone)"));
		Assert.Equal ("クッション", TextOf ("BuySuccessDialog/BuyUpgradeItemPanel/ItemName"));
		Assert.Equal (SaveData.ItemDescription ("クッション"), TextOf ("BuySuccessDialog/BuyUpgradeItemPanel/ItemDescription"));
		Assert.Empty (Debug.exceptions);
	}

	[Fact]
	public void UpgradeFurniture ()
	{
		Bought (0);
		Home (5);
		Host.Tap ("BuyItemsButton");
		Host.Step ();
		Host.Tap ("Item0");
		// At 5 hearts the first upgrade's 12 can't be paid, so ButtonNotEnough shows at full scale
		// and ButtonPositive is scaled to zero.
		Assert.Equal (Vector3.one, Find ("UpgradeItemDialog/Panel/BottomPanel/ButtonNotEnough").localScale);
		Assert.Equal (Vector3.zero, Find ("UpgradeItemDialog/Panel/BottomPanel/ButtonPositive").localScale);
		Host.Tap ("UpgradeItemDialog/Panel/TopPanel/CloseIcon");
		Assert.Null (Find ("UpgradeItemDialog"));

		GameManager.heartNum = 100;
		Host.Tap ("Item0");
		Assert.Equal (Vector3.one, Find ("UpgradeItemDialog/Panel/BottomPanel/ButtonPositive").localScale);
		Host.Tap ("UpgradeItemDialog/Panel/BottomPanel/ButtonPositive");
		Item saved = SaveData.LoadItem ("クッション");
		// 100 − 12 leaves 88; level 2 generates 1 + 1.05 = 2.05 and its next upgrade costs 12 ×
		// 1.2 = 14.4.
		Assert.Equal ("88", Hearts);
		Assert.Equal (2, saved.currentLevel);
		Assert.Equal (2.05, saved.heartGenRate, 6);
		Assert.Equal (14.4, saved.heartNeededToUpgrade, 6);
		Assert.Equal ("レベル 2", TextOf ("UpgradeItemDialog/Panel/TopPanel/ItemLevel"));
		Host.Tap ("UpgradeItemDialog/Panel/TopPanel/CloseIcon");

		Bought (0, 199);
		// Far more than the level-199 upgrade costs, so the last step to 200 goes through.
		GameManager.heartNum = new System.Numerics.BigInteger ("1000000000000000000000");
		Host.Run (1f);
		Host.Tap ("Item0");
		Host.Tap ("UpgradeItemDialog/Panel/BottomPanel/ButtonPositive");
		Assert.Equal (200, SaveData.LoadItem ("クッション").currentLevel);
		Assert.Null (Find ("UpgradeItemDialog"));
		Host.Run (1f);
		// At level 200 the row shows MAX and tapping it no longer opens the upgrade dialog.
		Assert.Contains ("MAX", TextOf ("Item0/Available/ItemBackground/ItemName"));
		Host.Tap ("Item0");
		Assert.Null (Find ("UpgradeItemDialog"));
		Assert.Empty (Debug.exceptions);
	}

	[Fact]
	public void LateNightSnacks ()
	{
		Home (0, 100);
		Host.Tap ("DinnerButton");
		Transform rows = Find ("DinnerDialog/ScrollRect/Content");
		Transform miso = rows.GetChild (1);
		// The second snack needs 500 taps, so with 100 its Available part is scaled to zero and
		// tapping it buys nothing.
		Assert.Equal (Vector3.zero, miso.Find ("Available").localScale);
		Assert.Contains ("タップ500回", miso.Find ("Unavailable/ItemInformation/UnlockCondition").GetComponent<Text> ().text);
		Host.Tap (miso.gameObject);
		Assert.False (SaveData.LoadDinner ("みそしる").isBought ());

		// The first snack is open at 100 taps; the test taps it twice before expecting it bought.
		Host.Tap (rows.GetChild (0).gameObject);
		Host.Tap (rows.GetChild (0).gameObject);
		Assert.True (SaveData.LoadDinner ("おにぎり").isBought ());
		Assert.Equal (1, GameManager.totalUnlockedDinner);
		var hearts = new HashSet<Object> ();
		for (int i = 0; i < 250; i++) {
			// A set counts each flying heart once even though it stays alive across many frames;
			// 250 frames must see 40 of them.
			hearts.UnionWith (Object.FindObjectsOfType (typeof (FlyHeart)));
			Host.Step ();
		}
		Assert.Equal (40, hearts.Count);
		Assert.Equal (5, rows.childCount);
		Assert.Equal (Vector3.zero, rows.GetChild (0).Find ("Available/NewIndicator").localScale);
		Assert.Equal (Vector3.zero, rows.GetChild (0).Find ("Unavailable").localScale);

		Host.Tap ("LikeButton");
		Assert.Equal ("+100", TextOf ("NumberHeart(Clone)"));
		Assert.Empty (Debug.exceptions);
	}

	/// <summary>
	/// Counts plugin requests that begin with "show ", one per interstitial.
	/// </summary>
	static int AdsShown { get { return IMobileSdkAdsUnityPlugin.Requests.Count (r => r.StartsWith ("show ")); } }

	[Fact]
	public void InterstitialEveryThirdOpen ()
	{
		SaveData.setFirstRun (false);
		Home ();
		Host.Tap ("DinnerButton");
		Host.Tap ("BuyItemsButton");
		// The third menu open brings the advert three seconds later: none at 2.9 s, one by 3.1 s.
		Host.Run (3.1f);
		Assert.Equal (0, AdsShown);
		Host.Tap ("DinnerButton");
		Host.Run (2.9f);
		Assert.Equal (0, AdsShown);
		Host.Run (0.2f);
		Assert.Equal (1, AdsShown);

		// Opens made while the ending flag is set, and one on a first run, bring no further
		// advert.
		SaveData.SetEnding (true);
		for (int i = 0; i < 3; i++) Host.Tap ("DinnerButton");
		SaveData.SetEnding (false);
		SaveData.setFirstRun (true);
		Host.Tap ("DinnerButton");
		Host.Run (3.1f);
		Assert.Equal (1, AdsShown);
	}

	[Fact]
	public void BannerShown ()
	{
		Home ();
		// The banner is created at the bottom, loaded, then shown, in that order.
		Assert.Equal (new[] { "BannerView YOUR_ANDROID_BANNER_AD_UNIT_ID Banner Bottom", "LoadAd YOUR_ANDROID_BANNER_AD_UNIT_ID", "Show YOUR_ANDROID_BANNER_AD_UNIT_ID" }, GoogleMobileAds.Api.BannerView.Requests);
	}

	[Fact]
	public void RateTheApp ()
	{
		Bought (0);
		Home ();
		// With one item owned the rate button is hidden; after a second purchase and a reload it
		// is shown.
		Assert.Equal (Vector3.zero, Find ("RateAppButton").localScale);
		Bought (1);
		UnityEngine.SceneManagement.SceneManager.LoadScene ("HomeScene");
		Host.Step (2);
		Assert.Equal (1f, Find ("RateAppButton").localScale.x);

		Host.Tap ("RateAppButton");
		// Later closes the dialog and leaves the review status false.
		Host.Tap ("ReviewRequestDialog/ButtonLater");
		Assert.Null (Find ("ReviewRequestDialog"));
		Assert.False (SaveData.LoadReviewStatus ());
		Host.Tap ("RateAppButton");
		Host.Tap ("ReviewRequestDialog/ButtonNow");
		// Now opens the store page once, records the review and hides the button.
		Assert.Equal (new[] { ReviewButtonNow.URL_ANDROID }, Host.OpenedURLs);
		Assert.True (SaveData.LoadReviewStatus ());
		Assert.Equal (Vector3.zero, Find ("RateAppButton").localScale);
		Assert.Null (Find ("ReviewRequestDialog"));

		SaveData.SaveReviewStatus (false);
		Host.Tap ("RateAppButton");
		Host.Tap ("ReviewRequestDialog/ButtonNever");
		// Never also records the status but opens no page; after a reload the button is gone.
		Assert.True (SaveData.LoadReviewStatus ());
		Assert.Null (Find ("ReviewRequestDialog"));
		Assert.Single (Host.OpenedURLs);
		UnityEngine.SceneManagement.SceneManager.LoadScene ("HomeScene");
		Host.Step (2);
		Assert.Null (Find ("RateAppButton"));
		Assert.Empty (Debug.exceptions);
	}

	[Fact]
	public void ItemBuyAndLevelRules ()
	{
		Scenes.SoundEffects ();
		Host.Step ();
		GameManager.SetActiveCharacter (2);
		Item speaker = SaveData.LoadItem ("スピーカー");
		GameManager.heartNum = 499;
		// 499 hearts can't buy the 500-heart speaker; 500 can and leaves 0, and with character 2
		// active it is marked as Potechi's.
		Assert.False (speaker.BuyItem ());
		GameManager.heartNum = 500;
		Assert.True (speaker.BuyItem ());
		Assert.Equal ("0", Hearts);
		Assert.True (speaker.isBoughtByPotechi ());
		Assert.False (speaker.isBoughtByOmochi ());
		GameManager.heartNum = 1000;
		// Buying it again is refused and costs nothing.
		Assert.False (speaker.BuyItem ());
		Assert.Equal ("1000", Hearts);
		Assert.True (SaveData.LoadItem ("スピーカー").isBoughtByPotechi ());

		Item pillow = Bought (0);
		GameManager.heartNum = 10;
		Assert.False (pillow.LevelUp ());
		GameManager.heartNum = 100;
		Assert.True (pillow.LevelUp ());
		Assert.True (pillow.LevelUp ());
		// Two upgrades from 100 hearts cost 12 and then 14.4; the test expects 74 to be left.
		Assert.Equal ("74", Hearts);
		Assert.Equal (3, SaveData.LoadItem ("クッション").currentLevel);
		// At level 3 the rate is 1 + 1.05 + 1.05², and the next upgrade costs 10 × 1.2³ = 17.28.
		Assert.Equal (1 + 1.05 + 1.05 * 1.05, pillow.heartGenRate, 6);
		Assert.Equal (10 * 1.2 * 1.2 * 1.2, pillow.heartNeededToUpgrade, 6);

		pillow.currentLevel = 200;
		// Level 200 is the maximum; LevelUp there refuses and takes no hearts.
		Assert.True (pillow.isMaxLevel ());
		Assert.False (pillow.LevelUp ());
		Assert.Equal ("74", Hearts);
	}

	[Fact]
	public void DinnerUnlockRule ()
	{
		Dinner onigiri = SaveData.LoadDinner ("おにぎり");
		GameManager.totalTapNum = 99;
		Assert.False (onigiri.canBuy ());
		GameManager.totalTapNum = 100;
		// The first snack unlocks at exactly 100 total taps; the second stays locked.
		Assert.True (onigiri.canBuy ());
		Assert.False (SaveData.LoadDinner ("みそしる").canBuy ());
	}
}
