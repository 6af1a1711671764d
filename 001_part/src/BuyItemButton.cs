/*
 * Builds the buying and selling dialog from a prefab on top of the overlay canvas, closes the
 * bottom menu with its sound and counts the action toward GameManager's interstitial check.
 */
using UnityEngine;

public class BuyItemButton : MonoBehaviour {

	public void ClickBuyButton(){
		GameObject buyDialog = (GameObject) Instantiate (Resources.Load ("Prefabs/BuyingSellingDialog"));
		buyDialog.name = "BuyingSellingDialog";
		buyDialog.transform.SetParent (GameObject.Find ("OverlayCanvas").transform, false);
		buyDialog.transform.SetAsLastSibling ();
		GameObject.Find ("BottomMenu").GetComponent<BottomMenuControl>().CloseMenu();
		GameManager.IncreaseAndCheckInterstitial ();
	}
}
