using System.Numerics;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;
using System;
using System.IO;
using Firebase;
using Firebase.Messaging;
using Firebase.Analytics;

public class GameManager : MonoBehaviour {
	public const float NUM_UPDATE_PER_SECOND = 10f;
	public static BigInteger MAX_HEART_NUM = new BigInteger ("999999999999999999999999999999999999999");

	public static Dinner[] dinnerArray;
	public static Item[] itemArray;
	private static double heartFractionalNum;

	public Text heartDisplay;
	public Text heartPerSecond;
	public GameObject bonusText;

    private BottomMenuControl bottomMenu;
	private int loop = 0;

	private const double BREAKUP_NOTIFICATION_INTERVAL = 7200d * 58;
	private const double BREAKUP_INTERVAL = 432000d;
	private const double startingRate = 0.1;
	private const double backgroundBaseMultiplier = 0.1; 
	private const int conversationGenerateInterval = 15;
	private const int conversationShowInterval = 15;
	private const int shareSNsMultiplier = 2;
	private const int playingItemsInterval = 10;
	private const double playingOldItemsProbability = 0.5;
	private const double playingNewItemsProbability = 0.01;
	private const int itemLevelLimit = 200;

	private static int activeCharacter = 0;
	private static bool showMenu = false;
	public static BigInteger heartNum = new BigInteger (0);
	public static BigInteger currentEarned = new BigInteger (0);
	private BigInteger SNS_SHARE_BONUS = new BigInteger (4);
	private BigInteger VIDEO_SHARE_BONUS = new BigInteger (1);

	public static double heartGenRate = 0;
	public static int totalBoughtItems = 0;
	public static int totalUnlockedDinner = 0;

	internal static readonly float SHOW_MESSAGE_INTERVAL = 40;
	internal static readonly float CLOSE_MESSAGE_INTERVAL = 5;
	internal static readonly float SLIDING_MESSAGE_INTERVAL = 1;
	internal static string albumFileName = "/albumImage.png";
	internal static int likeButtonTapNum = 0;

	public static ConversationList current;

	public static bool snsBonusInEffect = false;
	public static bool videoBonusInEffect = false;

	public static AddictionAndHobby addictHobbyList;
	public static LevelAndEase levelEaseList;
	public static TapAndTrustworthy tapTrustworthyList;

	internal static string screenshotName;
	internal static string applicationDataPath;

	private GameObject statusHeartText;
	private GameObject statusGrandHeartText;
	
	private int autoIncreaseCounter;
	private string heartDisplayPart;
	private string genDisplayPart;

	public static bool isEnding = false;

	// Interstitial ads
	private static int interstitialCounter = 0;
	private static int INTERSTITIAL_THRESHOLD = 3;

	// Banner ads
	public string android_Banner = "YOUR_ANDROID_BANNER_AD_UNIT_ID";
	public string iOS_Banner = "YOUR_IOS_BANNER_AD_UNIT_ID";
	GoogleMobileAds.Api.BannerView bannerAd;
	private GoogleMobileAds.Api.AdRequest request;

	private static AdInfo adInfo;
	private static string sid = null;

	// Use this for initialization
	void Start () {
        RefreshItemState();
        RefreshDinnerState();
		applicationDataPath = Application.persistentDataPath;

		totalTapNum = SaveData.LoadTapNum ();
		activeCharacter = SaveData.LoadActiveCharacter ();
		heartNum = SaveData.LoadHeartNum ();
		if (heartNum == null) {
			heartNum = new BigInteger (0);
		}

		// Show select character screen if character is not selected
		if (GetActiveCharacter() == 0) {
			SceneManager.LoadScene("SelectCharacter");
		}

		// set the list of personality texts
		TextAsset personalityTextAssets = Resources.Load (System.IO.Path.Combine ("Texts", "Addiction")) as TextAsset;
		addictHobbyList = AddictionAndHobby.CreateFromJSON (personalityTextAssets.text);
		personalityTextAssets = Resources.Load (System.IO.Path.Combine ("Texts", "Levelandease")) as TextAsset;
		levelEaseList = LevelAndEase.CreateFromJSON (personalityTextAssets.text);
		personalityTextAssets = Resources.Load (System.IO.Path.Combine ("Texts", "Tapandtrustworthy")) as TextAsset;
		tapTrustworthyList = TapAndTrustworthy.CreateFromJSON (personalityTextAssets.text);

		// set current conversation list by character saved to disk
		switch (GetActiveCharacter ()) {
		case (1):
			TextAsset omochiTextAssets = Resources.Load (System.IO.Path.Combine ("Texts", "OmochiConversation")) as TextAsset;
			current = ConversationList.CreateFromJSON (omochiTextAssets.text);
			break;
		case (2):
			TextAsset potechiTextAssets = Resources.Load (System.IO.Path.Combine ("Texts", "PotechiConversation")) as TextAsset;
			current = ConversationList.CreateFromJSON (potechiTextAssets.text);
			break;
		case (3):
			TextAsset kanaTextAssets = Resources.Load (System.IO.Path.Combine ("Texts", "KanaConversation")) as TextAsset;
			current = ConversationList.CreateFromJSON (kanaTextAssets.text);
			break;
		default:
			break;
		}
			


		// Calculate Heart Generated in the background
		CalculateHeartGeneratedInBackground (TimeUtil.GetLastTimePlayingInSeconds());
		

		// Heart generation every 0.1 second
		CancelInvoke();
		InvokeRepeating("AutoIncreaseHeartNumAndCheckTime", 0f, 1/NUM_UPDATE_PER_SECOND);

		bottomMenu = GameObject.Find ("BottomMenu").GetComponent<BottomMenuControl> ();
		heartDisplay.text = string.Empty;

		ItemAnimationManager.InitItemState ();

		EnableBgm();

        bottomMenu.showCameraBadge(false);

        GameObject.Find ("NumDayText").GetComponent<Text> ().text = (Math.Floor (GetNumberOfDayPassed ()) + 1).ToString ("#");

		isEnding =SaveData.IsEnding ();

		if (isEnding)
			PerformEndingTask ();

		RequestBanner ();
	}

	public static void PerformEndingTask(){
		Destroy (GameObject.Find ("Character"));
		GameObject.Find ("LikeButton").GetComponent<Button> ().enabled = false;
		GameObject.Find ("HeartIcon").GetComponent<Button> ().enabled = false;
		SaveData.SaveHeartGenRate (0);
		SaveData.SaveHeartNum (0);
	}

	// Update is called once per frame
	void Update () {
		if(Input.GetKeyDown(KeyCode.Escape))
		{
			Application.Quit();
		}
	}

	void OnApplicationQuit() {
		Debug.Log("Application quit in " + Time.time + " seconds");

		TimeUtil.SaveLastTimePlaying(DateTime.Now);

	}

	void OnApplicationPause(bool pauseStatus)
	{
		if (pauseStatus) {
			TimeUtil.SaveLastTimePlaying (DateTime.Now);

			try
			{
				PushNotifyManager.ScheduleNotification();
			}
			catch(Exception e)
			{
				Debug.Log("Exception: " + e.Message);
			}
		} else {
			Screen.orientation = ScreenOrientation.Portrait;

			Debug.Log("CalculateHeartGeneratedinBackground called...");
			CalculateHeartGeneratedInBackground(TimeUtil.GetLastTimePlayingInSeconds());



		}
	}

	// Calculate Heart Number generated in the background.
	void CalculateHeartGeneratedInBackground(double seconds /* time in the background in seconds */) {

		Debug.Log ("Time in background(secs): " + seconds);
		if (isEnding || SaveData.IsNewCharacter()) {
			Debug.Log("isEnding or new Character. Stop CalculateHeartGeneratedInBackground.");
			return;
		}
		BigInteger totalEarned = new BigInteger (0);
		if (seconds <= 0)
			return;
		heartNum = SaveData.LoadHeartNum ();

		if (heartNum == null) {
			Debug.Log ("heartNum is null");
			heartNum = new BigInteger (0);
		}
		double heartFraction = ( double) SaveData.LoadFractionalHeartNum();
		heartFractionalNum = heartFraction + ((double)(startingRate *  (float) seconds  * backgroundBaseMultiplier));

		// tally up heart generated by item
		totalBoughtItems = 0;
		for (int i = 0; i < playingItemsInterval; i++) {
			Item item = SaveData.LoadItem (Item.GetItemNameByIndex (i));
			if (item.isBought ()) {
				Debug.Log ("Item " + item.itemName + " bought");
				totalBoughtItems++;
				double itemEarned = (double)item.heartGenRate * backgroundBaseMultiplier * seconds;
				heartFractionalNum += itemEarned;
			}
		}
		Debug.Log ("Heart before adding background generated: " + heartNum);
		double heartInt = Math.Floor (heartFractionalNum);
		double heartFract = heartFractionalNum - heartInt;
		BigInteger heart = new BigInteger (heartInt.ToString ("0"));
		heartNum += heart;
		totalEarned += heart;
		heartFractionalNum = heartFract;
		heartDisplay.text = ZombieUtils.FormatStringNumber (heartNum.ToString (), ",");
		Debug.Log ("Total backround generated Heart: " + ZombieUtils.FormatStringNumber (heart.ToString (), ","));

		//*** check max heart number if necessary
		if (heartNum > MAX_HEART_NUM) {
			heartNum = MAX_HEART_NUM;
		}
		SaveData.SaveHeartNum (heartNum);
		SaveData.SaveFractionalHeartNum (heartFract);
		old = SaveData.LoadEarnedHeartNum ();

		BigInteger grandTotal = (old == null)? totalEarned : totalEarned +old;
		if (grandTotal > MAX_HEART_NUM) {
			grandTotal = MAX_HEART_NUM;
		}
		SaveData.SaveEarnedHeartNum (grandTotal);
		old = grandTotal;
		Debug.Log ("Heart after adding background generated: " + heartNum);
	}
	
	public static void EnableBgm() {
		int status = SaveData.LoadBgmStatus ();
		SoundController se = GameObject.Find ("objSE").GetComponent<SoundController> ();
		BGMController bgm =  GameObject.Find ("objBGM").GetComponent<BGMController> ();
		bgm.setBGM (status == 0 ? true : false);
		se.setSE (status == 0 ? true : false);
		bgm.PlayBGMEffect();
	}

	public static void SetVideoBonus(){
		videoBonusInEffect = true;
		snsBonusInEffect = false;
	}

	public static void SetSNsBonus(){
		videoBonusInEffect = false;
		snsBonusInEffect = true;
	}

	public static void RemoveBonus(){
		videoBonusInEffect = false;
		snsBonusInEffect = false;
	}

	// **** main increase loop
	private void AutoIncreaseHeartNumAndCheckTime() {
		// stop routine if ending is ongoing
		if (isEnding) {
			heartNum = 0;
			currentEarned = 0;
			heartFractionalNum = 0;
			heartGenRate = 0;
			heartDisplayPart = ZombieUtils.FormatStringNumber (heartNum.ToString (), ",");
			genDisplayPart = DispHeartRate (heartGenRate);
			heartDisplay.text = heartDisplayPart;
			heartPerSecond.text = genDisplayPart;
			return;
		}

		autoIncreaseCounter++;

		if (AdfurikunMovieRewardUtility.addBonusTime) {
			// Bonus Time added to SaveData
			AdfurikunMovieRewardUtility.addBonusTime = false;
			SaveData.AddBonusTime();
            Destroy(GameObject.Find("WatchVideoDialog"));
		}

		int status = SaveData.LoadBgmStatus ();
		if(status != 0){
			BGMController bgm = GameObject.Find ("objBGM").GetComponent<BGMController> ();
			if (AdfurikunMovieRewardUtility.flgBGM) {
				bgm.setBGM (true);
			} else {
				bgm.setBGM (false);
			}
		}

       
		double heartGen = 0f;
		double multipliedHeart = backgroundBaseMultiplier;
		double heartEarnedParSec = 0;
		heartFractionalNum += playingNewItemsProbability;
		int heartInt = (int) Math.Floor (heartFractionalNum);
		double heartFract = heartFractionalNum - heartInt;
		heartEarnedParSec += heartInt;
		heartGen += heartInt;
		bottomMenu.newItem = false;
		bottomMenu.newDinner = false;
		bottomMenu.showItemBadge (false);
		for (int i = 0; i < playingItemsInterval; i++) {
			Item item = itemArray[i];
			if (item.isBought ()) {
                heartEarnedParSec += (double) item.heartGenRate/ NUM_UPDATE_PER_SECOND;
				heartGen += (double) item.heartGenRate/ NUM_UPDATE_PER_SECOND;
				multipliedHeart += Math.Round((double)item.heartGenRate);
			}

			// check if new purchasable item exists
			if (!item.isBought () && item.canBuy () == true) {
				bottomMenu.newItem = true;
				bottomMenu.showItemBadge (true);
			}
		}
		heartGenRate = multipliedHeart;

		BigInteger intHeartEarnedParSec = heartEarnedParSec >= 1 ? new BigInteger (Math.Floor (heartEarnedParSec).ToString ("#")) :  new BigInteger (0);
		heartNum = heartNum + intHeartEarnedParSec + (snsBonusInEffect ? intHeartEarnedParSec * SNS_SHARE_BONUS : 0);
		heartNum += (videoBonusInEffect ? intHeartEarnedParSec * VIDEO_SHARE_BONUS : 0);


		BigInteger intHeartGen = heartGen >= 1 ? new BigInteger (Math.Floor (heartGen).ToString ("#")) :  new BigInteger (0);
		currentEarned = currentEarned + intHeartGen + (snsBonusInEffect ? intHeartGen * SNS_SHARE_BONUS : 0);
		currentEarned += (videoBonusInEffect ? intHeartGen * VIDEO_SHARE_BONUS : 0);

		if (videoBonusInEffect) {
			multipliedHeart *= 2;
		} else if (snsBonusInEffect) {
			multipliedHeart *= 5;
		}

		//*** check max heart number if necessary
		if (heartNum > MAX_HEART_NUM) {
			heartNum = MAX_HEART_NUM;
		}

		BigInteger grandTotal = (old == null)? currentEarned : currentEarned +old;
		if (grandTotal > MAX_HEART_NUM) {
			grandTotal = MAX_HEART_NUM;
		}

		// Clip fractional part
		float trunc = Mathf.Floor((float)heartGen);
		float fract = (float)heartGen - trunc;
		heartFractionalNum = heartFract + fract;

		// save heart to disk, per second
		if (autoIncreaseCounter % NUM_UPDATE_PER_SECOND == 0) {
			if (snsBonusInEffect || videoBonusInEffect) {
				// Reduce the remaining bonus time
				SaveData.GetAndReduceBonusTime ();
				if (videoBonusInEffect) {
					GameObject.Find ("VideoAds").GetComponent<Button>().enabled = false;	
					GameObject.Find ("VideoAdText").transform.localScale = Vector3.zero;
				}
			}
			SaveData.SaveHeartNum (heartNum);
			SaveData.SaveEarnedHeartNum (grandTotal);
			SaveData.SaveFractionalHeartNum (heartFractionalNum);
			old = grandTotal;
			currentEarned = 0;
            GameObject.Find("NumDayText").GetComponent<Text>().text = (Math.Floor(GetNumberOfDayPassed()) + 1).ToString("#");

			double hour = GetNumberOfHourRemaining ();
			if (hour <= 0 && !isEnding) {
				Debug.Log ("116 hours have passed. Start ending...");
				GameObject.Find ("TutorialManager").GetComponent<TutorialScript> ().StartEnding ();
			}
			// test if dinner unlocked
			totalUnlockedDinner = 0;
			bottomMenu.showDinnerBadge(false);
			for (int i = 0; i < 5; i++) {
				Dinner dinner = dinnerArray [i];
				if (dinner.isBought()) {
					totalUnlockedDinner++;
				}
				if (dinner.isBought () == false && dinner.canBuy () == true) {
					bottomMenu.newDinner = true;
					bottomMenu.showDinnerBadge (true);
				}
			}

			// post notification badges
			if (bottomMenu.newItem == true || bottomMenu.newDinner == true) {
				bottomMenu.showOuterBadge (true);
			} else {
				bottomMenu.showOuterBadge (false);
			}
		}

		heartDisplayPart = ZombieUtils.FormatStringNumber (heartNum.ToString (), ",");
		genDisplayPart = DispHeartRate (multipliedHeart);
		heartDisplay.text = heartDisplayPart;
		heartPerSecond.text = genDisplayPart;
	}

	string DispHeartRate(double heartGen) {
		double roundedHeartGen = Math.Round (heartGen);
		string outString = ZombieUtils.FormatStringNumber (roundedHeartGen.ToString ("#"), ",") + "/ 秒";
		return outString;
	}

	// Break Up Button
	public static void BreakUp(bool keepItems) {
		SetActiveCharacter (0);
		SaveData.setNewCharacter (true);
		SaveData.SetEnding (false);
		BigInteger saveGrandHeart = SaveData.LoadGrandHeartNum() + SaveData.LoadEarnedHeartNum ();
		if (saveGrandHeart > MAX_HEART_NUM) {
			saveGrandHeart = MAX_HEART_NUM;
		}
		SaveData.SaveGrandHeartNum (saveGrandHeart);
		float saveGrandTap = SaveData.LoadGrandTapNum () + SaveData.LoadTapNum ();
		SaveData.SaveGrandTapNum (saveGrandTap);
		SaveData.SaveFractionalHeartNum(0);
		SaveData.SaveHeartNum (0);
		SaveData.ClearDinners ();
		SaveData.RemoveBonusTime ();
		totalUnlockedDinner = 0;
		totalBoughtItems = 0;
        tapHeartNumber = new BigInteger(1);
		if (!keepItems) {
			ResetItems ();
		}

		ResetHeart ();
		ResetTap ();
		SceneManager.LoadScene ("SelectCharacter");
	}

	public static void ResetDinner() {
		SaveData.ClearDinners ();
		totalUnlockedDinner = 0;
		totalBoughtItems = 0;
        tapHeartNumber = new BigInteger(1);
	}

	private static void ResetItems() {
		totalBoughtItems = 0;
		for (int i = 0; i < playingItemsInterval; i++) {
			Item item = SaveData.LoadItem (Item.GetItemNameByIndex (i));
			item.heartGenRate = SaveData.HeartGen (item.itemName);
			item.heartNeededToBuy = SaveData.HeartNeeded (item.itemName);
			item.heartGenPerLevel = item.heartGenRate * item.genRateMultiplier;
			item.heartNeededToUpgrade = item.heartNeededToBuy * Item.levelMultiplier;
			item.currentLevel = 1;
			item.boughtByKana = false;
			item.boughtByOmochi = false;
			item.boughtByPotechi = false;
			item.oldToKana = false;
			item.oldToOmochi = false;
			item.oldToPotechi = false;
			SaveData.SaveItem (item.itemName, item);
		}
	}

	public static void ResetItemsAndAlbum() {
		totalBoughtItems = 0;
		for (int i = 0; i < playingItemsInterval; i++) {
			Item item = SaveData.LoadItem (Item.GetItemNameByIndex (i));
			item.heartNeededToBuy = SaveData.HeartNeeded (item.itemName);
			item.heartGenRate = SaveData.HeartGen (item.itemName);
			item.heartGenPerLevel = item.heartGenRate * item.genRateMultiplier;
			item.heartNeededToUpgrade = item.heartNeededToBuy * Item.levelMultiplier;
			item.currentLevel = 1;
			item.boughtByKana = false;
			item.boughtByOmochi = false;
			item.boughtByPotechi = false;
			item.addedToAlbumKana = false;
			item.addedToAlbumOmochi = false;
			item.addedToAlbumPotechi = false;
			SaveData.SaveItem (item.itemName, item);
		}
	}

	BigInteger old;
	public static float totalTapNum;
    public static BigInteger tapHeartNumber;

	public static void TapLikeButton() {
		likeButtonTapNum++;
		bool hasDinner = false;
        BigInteger newHeartNum = 0;
		for (int i = 0; i < 5; i++) {
			Dinner dinner = SaveData.LoadDinner (FillDinner.GetDinnerNameByIndex (i));
			if (dinner.bought) {
				hasDinner = true;
                newHeartNum = new BigInteger (dinner.heartGeneratedPerTap.ToString ("#"));
				Debug.Log ("Dinner generate: " + dinner.heartGeneratedPerTap.ToString("#"));
			}
		}

		if (hasDinner == false) {
            newHeartNum = new BigInteger(1);
		} 
        heartNum += newHeartNum;
        currentEarned += newHeartNum;
        tapHeartNumber = newHeartNum;

		if (heartNum > MAX_HEART_NUM) {
			heartNum = MAX_HEART_NUM;
		}

		SaveData.SaveTapNum (SaveData.LoadTapNum () + 1);
		totalTapNum ++;
	}

	public void UpdateHeartRateAndNum() {
		heartDisplay.text = ZombieUtils.FormatStringNumber (heartNum.ToString (), ",");
		heartPerSecond.text = DispHeartRate (heartGenRate);
	}

	// change active character
	public static void SetActiveCharacter (int active) {
		activeCharacter = active;
		SaveData.SaveActiveCharacter (active);
	}

	// get the active character
	public static int GetActiveCharacter () {
		if (activeCharacter == ((int)0)) {
			return SaveData.LoadActiveCharacter ();
		} else {
			return activeCharacter;
		}
	}

	// is bottom menu showing?
	public static bool getBottomMenuStatus() {
		return showMenu;
	}

	// is bottom menu showing? + flip the status
	public static bool getAndToggleBottomMenuStatus() {
		bool outputStatus = showMenu;
		showMenu = !showMenu;
		return outputStatus;
	}

	// making bottom menu visible or not visible
	public static void setBottomMenuStatus(bool status) {
		showMenu = status;
	}



	// get the heart number currently saved in the class
	public static BigInteger GetHeartNum() {
		return heartNum;
	}

	public static void SubtractHeartNum(BigInteger subtractor) {
		heartNum -= subtractor;
		SaveData.SaveHeartNum (heartNum);
	}

	// add to the heart number currently saved in the gamemanager
	public static void AddHeartNum(BigInteger add) {
		heartNum += add;
		if (heartNum > MAX_HEART_NUM) {
			heartNum = MAX_HEART_NUM;
		}
		SaveData.SaveHeartNum (heartNum);
		currentEarned += add;
	}

	public static void AddTapNum(BigInteger add) {
		SaveData.SaveTapNum (SaveData.LoadTapNum () + int.Parse(add.ToString()));
	}

	// reset heart number
	public static void ResetHeart() {
		SaveData.ResetHeartNum ();
		SaveData.ResetEarnedHeartNum ();
		heartNum = 0;
		currentEarned = 0;
		SaveData.ResetFractionalHeartNum();
	}

	// reset taps
	public static void ResetTap() {
		SaveData.SaveTapNum (0);
        tapHeartNumber = new BigInteger(1);
	}

	public static double GetNumberOfDayPassed() {
		DateTime firstTime = TimeUtil.LoadFirstTimePlaying ();
		double daysPassed = DateTime.Now.Subtract (firstTime).TotalDays;
		if (daysPassed < 0) {
			daysPassed = 0;
		}
		return daysPassed;
	}

	public static double GetNumberOfHourPassed() {
		DateTime firstTime = TimeUtil.LoadFirstTimePlaying ();
		double hourPassed = DateTime.Now.Subtract (firstTime).TotalHours;
		if (hourPassed < 0) {
			hourPassed = 0;
		}
		return hourPassed;
	}

	public static double GetNumberOfHourRemaining() {
		DateTime firstTime = TimeUtil.LoadFirstTimePlaying ();
		DateTime eod = TimeUtil.EndOfDay (firstTime);
		DateTime endofApp = eod.AddDays (3).AddHours (20);
		double hourRemaining = endofApp.Subtract (DateTime.Now).TotalHours;
		if (hourRemaining < 0) {
			hourRemaining = 0;
		}
		return hourRemaining;
	}

	public static double GetNumberOfSecondPassed() {
		DateTime firstTime = TimeUtil.LoadFirstTimePlaying ();
		double secondsPassed = DateTime.Now.Subtract (firstTime).TotalSeconds;
		return secondsPassed;
	}

	public static void RefreshDinnerState() {
		dinnerArray = new Dinner[5];
		dinnerArray [0] = SaveData.LoadDinner ("おにぎり");
		dinnerArray [1] = SaveData.LoadDinner ("みそしる");
		dinnerArray [2] = SaveData.LoadDinner ("エナジードリング");
		dinnerArray [3] = SaveData.LoadDinner ("ラーメン");
		dinnerArray [4] = SaveData.LoadDinner ("お寿司");
	}

	public static void RefreshItemState() {
		GameObject rateApp = GameObject.Find ("RateAppButton");
		if (rateApp != null && totalBoughtItems > 1 && !SaveData.LoadReviewStatus()) {
			rateApp.GetComponent<Image> ().transform.localScale = new Vector2 (1, 1);
		}else if (rateApp != null){
			rateApp.GetComponent<Image> ().transform.localScale = new Vector2 (0, 0);
		}

		itemArray = new Item[playingItemsInterval];
		itemArray[0] = SaveData.LoadItem("クッション");
		itemArray [1] = SaveData.LoadItem ("スピーカー");
		itemArray [2] = SaveData.LoadItem ("ぬいぐるみ");
		itemArray [3] = SaveData.LoadItem ("ロデオマシーン");
		itemArray [4] = SaveData.LoadItem ("スタンドミラー");
		itemArray [5] = SaveData.LoadItem ("れいぞうこ");
		itemArray [6] = SaveData.LoadItem ("ゲーム機");
		itemArray [7] = SaveData.LoadItem ("ベッド");
		itemArray [8] = SaveData.LoadItem ("こたつ");
		itemArray [9] = SaveData.LoadItem ("ロボット掃除機");
	}
		

	public void RequestBanner() {
#if UNITY_ANDROID
		string banner_ID = android_Banner;
#elif UNITY_IPHONE
		string banner_ID = iOS_Banner;
#endif
		bannerAd = new GoogleMobileAds.Api.BannerView(banner_ID, GoogleMobileAds.Api.AdSize.Banner, GoogleMobileAds.Api.AdPosition.Bottom);
		request = new GoogleMobileAds.Api.AdRequest.Builder (
			).Build();
		bannerAd.LoadAd (request);
		bannerAd.Show ();
	}

	public static void IncreaseAndCheckInterstitial(){
		Debug.Log ("IncreaseAndCheckInterstitial");
		interstitialCounter++;
		if (interstitialCounter >= INTERSTITIAL_THRESHOLD
            && !SaveData.IsEnding()
            && !SaveData.IsFirstRun())
		{
			interstitialCounter = 0;
			RequestShowInterstitialAd ();
		}
	}

	// interstitial ad
	private static void RequestShowInterstitialAd() {
		Debug.Log ("RequestShowInterstitialAd");
		adInfo = AdInfos.SPAdInfos["FullScreenAdReal"];
		String pid = adInfo.TestPID;
		String mid = adInfo.TestMID;
		sid = adInfo.TestSID;
		if (adInfo.AdViewId == null) {
			IMobileSdkAdsUnityPlugin.registerFullScreen (pid, mid, sid);
			// インタースティシャルのキャッシュ取得開始
			IMobileSdkAdsUnityPlugin.start (sid);
			adInfo.AdViewId = 0;
		} 
		GameObject.Find("GameManager").GetComponent<GameManager> ().Invoke("ShowInterstitial",3);

	}

	private void ShowInterstitial(){
		IMobileSdkAdsUnityPlugin.show (sid);
	}

}
