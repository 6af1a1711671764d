/*
 * On click, opens a new settings dialog on top of the overlay canvas and closes the bottom menu.
 * It then calls GameManager.IncreaseAndCheckInterstitial, and each click creates another dialog
 * instance.
 */
using System.Numerics;
using UnityEngine;
using UnityEngine.UI;
using GameAnalyticsSDK;

public class SettingButton : MonoBehaviour
{
  public void ClickSettingButton() {
    GameObject buy = Instantiate(Resources.Load("Prefabs/SettingDialog")) as GameObject;
    buy.name = "SettingDialog";
    buy.transform.SetParent(GameObject.Find (Constants.OVERLAY_CANVAS).transform, false);
    buy.transform.SetAsLastSibling();
    GameObject.Find(Constants.OBJ_BOTTOM_MENU).GetComponent<BottomMenuControl>().CloseMenu();
    GameManager.IncreaseAndCheckInterstitial();

  }
} // end of SettingButton class
