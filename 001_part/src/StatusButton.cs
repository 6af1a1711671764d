/*
 * On click, opens a new status dialog on top of the overlay canvas and closes the bottom menu. It
 * then calls GameManager.IncreaseAndCheckInterstitial, and each click creates another dialog
 * instance.
 */
using System.Numerics;
using UnityEngine;
using UnityEngine.UI;
using GameAnalyticsSDK;

public class StatusButton : MonoBehaviour
{
  public void ClickStatusButton() {
    GameObject buy = Instantiate(Resources.Load("Prefabs/StatusDialog")) as GameObject;
    buy.name = "StatusDialog";
    buy.transform.SetParent(GameObject.Find (Constants.OVERLAY_CANVAS).transform, false);
    buy.transform.SetAsLastSibling();
    GameObject.Find(Constants.OBJ_BOTTOM_MENU).GetComponent<BottomMenuControl>().CloseMenu();
    GameManager.IncreaseAndCheckInterstitial();
  }
} // end of StatusButton class
