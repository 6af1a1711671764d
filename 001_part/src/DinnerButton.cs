/*
 * Opens the dinner dialog on top of OverlayCanvas, closes the bottom menu, then calls
 * GameManager.IncreaseAndCheckInterstitial.
 */
using UnityEngine;
using UnityEngine.EventSystems;

public class DinnerButton : MonoBehaviour {

	public DinnerButton() {
	}

	public void ClickDinnerButton () {
		GameObject obj = (GameObject)Instantiate(Resources.Load("Prefabs/DinnerDialog"));
		obj.name = "DinnerDialog";
		obj.transform.SetParent(GameObject.Find("OverlayCanvas").transform, false);
		obj.transform.SetAsLastSibling();
		GameObject.Find ("BottomMenu").GetComponent<BottomMenuControl>().CloseMenu();

		GameManager.IncreaseAndCheckInterstitial();
	}

}
