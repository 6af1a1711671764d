/*
 * Fills the status dialog once, in Start: the portrait and character profile for the active
 * character, day and tap counts, and three text lookups from GameManager tables keyed by addiction
 * percentage, bought-item count and tap count. Heart counts are refreshed every 0.1 s by
 * UpdateHeartNum, and OnDestroy cancels the repeat.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Numerics;
using UnityEngine;
using UnityEngine.UI;

// this script attaches to StatusDialog prefab

public class InitStatusDialog : MonoBehaviour
{
  public Text name;
  public Text day;
  public Text tap;
  public Text heart;
  public Text grandTap;
  public Text grandHeart;
  public Text addictPercent;
  public Text addiction;
  public Text trustworthyPercent;
  public Text trustworthy;
  public Text level;
  public Text ease;
  public Text hobby;
  public Sprite s1;
  public Sprite s2;
  public Sprite s3;

  // Use this for initialization
  void Start()
  {
    ScrollRect scrollRect = GameObject.Find(Constants.DIALOG_SCROLL_RECT).GetComponent<ScrollRect>();
    StartCoroutine (MoveToTop (scrollRect));
    Character currCharacter = null;
    switch (GameManager.GetActiveCharacter()) {
      case 1:
        GameObject.Find(Constants.DIALOG_ZOMBIE).GetComponent<Image>().sprite = s1;
        break;
      case 2:
        GameObject.Find(Constants.DIALOG_ZOMBIE).GetComponent<Image>().sprite = s2;
        break;
      case 3:
        GameObject.Find(Constants.DIALOG_ZOMBIE).GetComponent<Image>().sprite = s3;
        break;
      default:
        GameObject.Find(Constants.DIALOG_ZOMBIE).GetComponent<Image>().sprite = s1;
        break;
    }
    // Only 1, 2 and 3 load a profile. For any other value currCharacter stays null, whereas the
    // sprite switch above falls back to s1.
    switch (GameManager.GetActiveCharacter()) {
      case 1:
        TextAsset textAsset = Resources.Load(Path.Combine("Texts", "Omochi")) as TextAsset;
        currCharacter = JsonUtility.FromJson<Character>(textAsset.text);
        break;
      case 2:
        textAsset = Resources.Load(Path.Combine("Texts", "Potechi")) as TextAsset;
        currCharacter = JsonUtility.FromJson<Character>(textAsset.text);
        break;
      case 3:
        textAsset = Resources.Load(Path.Combine("Texts", "Kana")) as TextAsset;
        currCharacter = JsonUtility.FromJson<Character>(textAsset.text);
        break;
      }

    name.text = currCharacter.name;
    // The day is one-based: 2.7 days passed floors to 2 and displays 3.
    day.text = (Math.Floor(GameManager.GetNumberOfDayPassed()) + 1).ToString("#");
    // The "#" format writes zero as an empty string, so a tap count of zero shows no digits.
    tap.text = ZombieUtils.FormatStringNumber(SaveData.LoadTapNum().ToString("#"), ",");
    // The grand total adds this run's taps to the saved grand count.
    grandTap.text = ZombieUtils.FormatStringNumber((SaveData.LoadGrandTapNum() + SaveData.LoadTapNum()).ToString("#"), ",");
    UpdateHeartNum();

    int percentage = 0;
    // Example: 3 bought items and 1 unlocked dinner give 3*5 + 1*10 = 25. With none of either, 5
    // is shown instead of 0.
    percentage = (GameManager.totalBoughtItems * 5) + (GameManager.totalUnlockedDinner * 10);
    if (percentage == 0) {
      percentage = 5;
    }
    AddictionHobbyDescription[] ahListObj = GameManager.addictHobbyList.addicHobby;
    AddictionHobbyDescription tempAH = null;
    // Each of the three lookups starts at index 1 and keeps element 1 when nothing matches, so
    // element 0 is never read and each table needs at least two entries.
    tempAH = ahListObj[1];
    for (int i=1; i<ahListObj.Length; ++i) {
      // The match is an exact string compare, so 25 selects only a row whose level is the text
      // "25".
      if (ahListObj[i].level.Equals(percentage.ToString())) {
        tempAH = ahListObj[i];
        break;
      }
    }

    LevelEase[] leListObj = GameManager.levelEaseList.levelEase;
    LevelEase tempLE = null;
    tempLE = leListObj[1];
    for (int i=1; i<leListObj.Length; ++i) {
      if (leListObj[i].level.Equals(GameManager.totalBoughtItems.ToString())) {
        tempLE = leListObj[i];
        break;
      }
    }

    TapTrustworthy[] ttListObj = GameManager.tapTrustworthyList.tapTrustworthy;
    TapTrustworthy tempTT = null;
    tempTT = ttListObj[1];
    for (int i=1; i<ttListObj.Length; ++i) {
      // The first row whose inclusive min–max range holds the current tap count wins; min and max
      // are parsed with int.Parse on each row checked.
      if (((int.Parse(ttListObj[i].min) <= SaveData.LoadTapNum()) && (int.Parse(ttListObj[i].max) >= SaveData.LoadTapNum()))) {
        tempTT = ttListObj[i];
        break;
      }
    }

    addictPercent.text = percentage + "%";
    addiction.text = tempAH.addiction;
    trustworthyPercent.text = tempTT.percent;
    trustworthy.text = tempTT.trustworthy;
    // Both 0 and 1 bought items display Lv.1.
    if (GameManager.totalBoughtItems == 0) {
      level.text = "Lv.1";
    }
    else {
      level.text = "Lv." + GameManager.totalBoughtItems.ToString();
    }
    ease.text = tempLE.ease;
    hobby.text = tempAH.hobby;
    // Starts after 0.1 s and repeats every 0.1 s until OnDestroy cancels it.
    InvokeRepeating("UpdateHeartNum", 0.1f, 0.1f);
  }

  // Update is called once per frame
  void Update()
  {

  }

  private void UpdateHeartNum() {
    var currEarnedPowered = SaveData.LoadEarnedHeartNum() + GameManager.currentEarned;
    // The grand total is built from the uncapped current value; both values are capped at
    // MAX_HEART_NUM only afterwards.
    var grandEarnedPowered = SaveData.LoadGrandHeartNum() + currEarnedPowered;

    if (currEarnedPowered > GameManager.MAX_HEART_NUM) {
      currEarnedPowered = GameManager.MAX_HEART_NUM;
    }

    if (grandEarnedPowered > GameManager.MAX_HEART_NUM) {
      grandEarnedPowered = GameManager.MAX_HEART_NUM;
    }

    heart.text = ZombieUtils.FormatStringNumber(currEarnedPowered.ToString(), ",");
    grandHeart.text = ZombieUtils.FormatStringNumber(grandEarnedPowered.ToString(), ",");
  }

  protected IEnumerator MoveToTop(ScrollRect scrollRect)
  {
      yield return null;
      scrollRect.verticalNormalizedPosition = 1;
  }

  void OnDestroy() {
    CancelInvoke();
  }
}
