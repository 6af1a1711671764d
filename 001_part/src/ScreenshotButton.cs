/*
 * Handles the camera button. Each press plays a sound, disables the button for 2.5 s and clears
 * the camera badge, then takes the first of three paths that applies. With addBreakupAlbum set, it
 * shows an album dialog for the active character's breakup entry and saves that flag. Otherwise,
 * if showAlbum is set and the playing item is not yet in the album, it marks the item as added for
 * the active character, saves it and shows an album dialog. Failing both, it captures the screen
 * and, two seconds later, shows a share dialog with the saved image.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.Events;
using GameAnalyticsSDK;

public class ScreenshotButton : MonoBehaviour {

  public bool showAlbum;
  public Sprite[] omochiAlbumImage;
  public Sprite[] potechiAlbumImage;
  public Sprite[] kanaAlbumImage;
  public Sprite omochiBreakupImage;
  public Sprite potechiBreakupImage;
  public Sprite kanaBreakupImage;
  private string ITEM_NO_11 = "No.11";
  private string OMOCHI_ITEM_NO_11_TEXT = "そつぎょうしたおもち";
  private string POTECHI_ITEM_NO_11_TEXT = "そつぎょうしたポテチ";
  private string KANA_ITEM_NO_11_TEXT = "そつぎょうしたカナ";
  /// <summary>
  /// Filled from Resources/Texts JSON in Start; CaptureScreenshot uses their names as album titles.
  /// </summary>
  private Character kana;
  private Character potechi;
  private Character omochi;
  public bool addBreakupAlbum;
  private BottomMenuControl bottomMenu;

  void Start() {
    TextAsset textAsset = Resources.Load(Path.Combine("Texts", "Kana")) as TextAsset;
    kana = JsonUtility.FromJson<Character>(textAsset.text);
    textAsset = Resources.Load(Path.Combine("Texts", "Potechi")) as TextAsset;
    potechi = JsonUtility.FromJson<Character>(textAsset.text);
    textAsset = Resources.Load(Path.Combine("Texts", "Omochi")) as TextAsset;
    omochi = JsonUtility.FromJson<Character>(textAsset.text);
  }

  public void CaptureScreenshot() {
    var soundEffect = GameObject.Find (Constants.OTHER_SE_OBJECT).GetComponent<SoundController>();
    if (soundEffect != null) {
        soundEffect.CameraEffect();
    }
    GetComponent<Button>().enabled = false;
    // EnableButton turns the button back on after 2.5 s, unless the game is ending by then.
    Invoke("EnableButton", 2.5f);
    var titleText = string.Empty;
    var itemText = string.Empty;
    var character = GameObject.Find(Constants.CHARACTER_OBJECT);
    var currentItemIndex = 0;
    bool addedToAlbum;

    // Without a character object the item counts as already added, so the album path can't run and
    // the index stays 0.
    if (character != null) {
      currentItemIndex = character.GetComponent<CharacterMoving>().GetPlayingIndex();
      addedToAlbum = GameManager.itemArray[currentItemIndex].AddedToAlbum();
    }
    else {
      addedToAlbum = true;
    }
    HideCameraBadge();
    // The breakup entry takes priority over both the album and screenshot paths.
    if (addBreakupAlbum) {
      GameObject buy = Instantiate(Resources.Load("Prefabs/AddedToAlbumDialog")) as GameObject;
      buy.name = "AddedToAlbumDialog";
      buy.transform.SetParent(GameObject.Find (Constants.OVERLAY_CANVAS).transform, false);
      buy.transform.SetAsLastSibling();

      // The breakup dialog always shows the fixed No.11 label.
      buy.transform.Find(Constants.ADD_TO_ALBUM_PANEL + "/" + Constants.ALBUM_ITEM_NO).GetComponent<Text>().text = ITEM_NO_11;
      var itemNoText = string.Empty;
      int activeCharacter = GameManager.GetActiveCharacter();
      switch (activeCharacter) {
        case 1:
          itemNoText = OMOCHI_ITEM_NO_11_TEXT;
          buy.transform.Find(Constants.ADD_TO_ALBUM_PANEL + Constants.IMAGE).GetComponent<Image>().sprite = omochiBreakupImage;
          SaveData.SetOmochiBreakup(true);
          break;
        case 2:
          itemNoText = POTECHI_ITEM_NO_11_TEXT;
          buy.transform.Find(Constants.ADD_TO_ALBUM_PANEL + Constants.IMAGE).GetComponent<Image>().sprite = potechiBreakupImage;
          SaveData.SetPotechiBreakup(true);
          break;
        case 3:
          itemNoText = KANA_ITEM_NO_11_TEXT;
          buy.transform.Find(Constants.ADD_TO_ALBUM_PANEL + Constants.IMAGE).GetComponent<Image>().sprite = kanaBreakupImage;
          SaveData.SetKanaBreakup(true);
          break;
        // Any other character value is handled like character 1.
        default:
          itemNoText = OMOCHI_ITEM_NO_11_TEXT;
          buy.transform.Find(Constants.ADD_TO_ALBUM_PANEL + Constants.IMAGE).GetComponent<Image>().sprite = omochiBreakupImage;
          SaveData.SetOmochiBreakup(true);
          break;
      }

      buy.transform.Find(Constants.ADD_TO_ALBUM_PANEL + Constants.ITEM_DESC).GetComponent<Text>().text = itemNoText;

    }
    else if (showAlbum && !addedToAlbum) {
      GameObject buy = Instantiate(Resources.Load("Prefabs/AddedToAlbumDialog")) as GameObject;
      buy.name = "AddedToAlbumDialog";
      buy.transform.SetParent(GameObject.Find (Constants.OVERLAY_CANVAS).transform, false);
      buy.transform.SetAsLastSibling();
      var currentItem = GameManager.itemArray[currentItemIndex];
      int activeCharacter = GameManager.GetActiveCharacter();
      // No default case: for any other character the title stays empty and the image keeps the
      // prefab sprite, but the item is still saved below.
      switch (activeCharacter) {
        case 1:
          titleText = omochi.name;
          currentItem.addedToAlbumOmochi = true;
          currentItem.oldToOmochi = true;
          // Album sprite arrays are indexed by item index, so each one needs an entry for every
          // item index that can be playing.
          buy.transform.Find(Constants.ADD_TO_ALBUM_PANEL + Constants.IMAGE).GetComponent<Image>().sprite = omochiAlbumImage[currentItemIndex];
          break;
        case 2:
          titleText = potechi.name;
          currentItem.addedToAlbumPotechi = true;
          currentItem.oldToPotechi = true;
          buy.transform.Find(Constants.ADD_TO_ALBUM_PANEL + Constants.IMAGE).GetComponent<Image>().sprite = potechiAlbumImage[currentItemIndex];
          break;
        case 3:
          titleText = kana.name;
          currentItem.addedToAlbumKana = true;
          currentItem.oldToKana = true;
          buy.transform.Find(Constants.ADD_TO_ALBUM_PANEL + Constants.IMAGE).GetComponent<Image>().sprite = kanaAlbumImage[currentItemIndex];
          break;
      }
      // Persists the album flags set above under the item's name.
      SaveData.SaveItem(currentItem.itemName, currentItem);
      // A fixed caption for each item index 0–9; any other index leaves the caption empty.
      switch (currentItemIndex) {
        case 0:
          itemText = "クッション";
          break;
        case 1:
          itemText = "スピーカー";
          break;
        case 2:
          itemText = "ぬいぐるみ";
          break;
        case 3:
          itemText = "ロデオマシーン";
          break;
        case 4:
          itemText = "スタンドミラー";
          break;
        case 5:
          itemText = "れいぞうこ";
          break;
        case 6:
          itemText = "ゲーム機";
          break;
        case 7:
          itemText = "ベッド";
          break;
        case 8:
          itemText = "こたつ";
          break;
        case 9:
          itemText = "ロボット掃除機";
          break;
      }
      // The label is one-based: item index 3 shows as number 4.
      buy.transform.Find(Constants.ADD_TO_ALBUM_PANEL + "/" + Constants.ALBUM_ITEM_NO).GetComponent<Text>().text = "Ｎｏ．" + (currentItemIndex +1).ToString();
      buy.transform.Find(Constants.ADD_TO_ALBUM_PANEL + Constants.ITEM_DESC).GetComponent<Text>().text = itemText + "で遊ぶ" + titleText;
      if (soundEffect != null) {
        soundEffect.UnlockEffect();
      }
    }
    else {
      Texture2D texture = new Texture2D(20, 20);
      Debug.Log("CaptureScreenshot called");
      // The file name includes SaveData.GetScreenshotIndex, so captures made with different
      // indices get distinct names.
      GameManager.screenshotName = "IineZombie_" + SaveData.GetScreenshotIndex() + "_Screenshot.jpg";
      Application.CaptureScreenshot(GameManager.screenshotName);
      StartCoroutine(ShowSocialNetwork());
    }
  } // end of CaptureScreenshot

  IEnumerator ShowSocialNetwork() {
    
        // Application.CaptureScreenshot writes the file after the frame rather than immediately;
        // the 2 s wait gives it time before the file is read.
        yield return new WaitForSeconds(2);
        GameObject buy = Instantiate(Resources.Load("Prefabs/SocialNetworkShareDialog")) as GameObject;
        buy.name = "SocialNetworkShareDialog";
        buy.transform.SetParent(GameObject.Find (Constants.OVERLAY_CANVAS).transform, false);
        buy.transform.SetAsLastSibling();

        Sprite mSprite = buy.transform.Find(Constants.SCREENSHOT_SOCIAL_DLG).GetComponent<Image> ().sprite;

        string filePath = Path.Combine(Application.persistentDataPath, GameManager.screenshotName);
        Debug.Log("Filepath: " + filePath);
        try {
          // A missing or unreadable file throws here and is only logged, leaving the dialog's
          // prefab sprite in place.
          byte[] bytes = File.ReadAllBytes(filePath);

          if (File.Exists(filePath)) {
              // The initial size comes from the prefab sprite's texture; LoadImage then resizes it
              // to match the decoded image.
              Texture2D texture = new Texture2D((int)mSprite.texture.width, (int)mSprite.texture.height);
              texture.filterMode = FilterMode.Trilinear;
              texture.LoadImage(bytes);
              // The sprite covers the whole texture, with a centred pivot and 1 pixel per unit.
              Sprite sprite = Sprite.Create(texture,new Rect(0,0,texture.width,texture.height),new Vector2(0.5f,0.5f), 1f);
              buy.transform.Find(Constants.SCREENSHOT_SOCIAL_DLG).GetComponent<Image> ().sprite = sprite;
          }
        } catch (Exception e) {
          Debug.Log(e.Message);
        }
  } // end of ShowSocialNetwork

  private void EnableButton() {
    if (!GameManager.isEnding) {
        GetComponent<Button>().enabled = true;
    }
  }

  private void HideCameraBadge() {
    // Does nothing unless the badge flag is set; otherwise it clears the flag and hides the badge
    // on the bottom menu.
    if (!CharacterMoving.GetCameraBadge()) {
      return;
    }
    bottomMenu = GameObject.Find (Constants.OBJ_BOTTOM_MENU).GetComponent<BottomMenuControl>();
    CharacterMoving.SetCameraBadge(false);
    bottomMenu.showCameraBadge(false);

  }
} // end of ScreenshotButton class
