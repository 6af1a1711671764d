/*
 * On click, plays a sound and opens a new watch-video dialog on the overlay canvas. It does
 * nothing while a video bonus is already in effect.
 */
using System.Numerics;
using UnityEngine;
using UnityEngine.UI;
using GameAnalyticsSDK;

public class VideoButton : MonoBehaviour
{
  public void ClickVideoButton() {
    if (GameManager.videoBonusInEffect) {
      return;
    }

    var soundEffect = GameObject.Find (Constants.OTHER_SE_OBJECT).GetComponent<SoundController>();
    if (soundEffect != null) {
        soundEffect.OtherEffect();
    }
    GameObject buy = Instantiate(Resources.Load("Prefabs/WatchVideoDialog")) as GameObject;
    buy.name = "WatchVideoDialog";
    buy.transform.SetParent(GameObject.Find (Constants.OVERLAY_CANVAS).transform, false);
    buy.transform.SetAsLastSibling();
  }
} // end of VideoButton class
