/*
 * Handles the album button: loads the AlbumDialog prefab, places it topmost under OverlayCanvas,
 * closes the bottom menu, then counts toward an interstitial.
 */
using UnityEngine;

public class AlbumButton : MonoBehaviour
{
    public void ClickAlbumButton()
    {
        GameObject g = (GameObject)Instantiate(Resources.Load("Prefabs/AlbumDialog"));
        g.name = "AlbumDialog";
        g.transform.SetParent(GameObject.Find("OverlayCanvas").transform, false);
        g.transform.SetAsLastSibling();
        GameObject.Find("BottomMenu").GetComponent<BottomMenuControl>().CloseMenu();
        GameManager.IncreaseAndCheckInterstitial();
    }
}
