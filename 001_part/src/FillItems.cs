/*
 * Builds and refreshes a ten-row item list. Start clones the row prefab ten times and schedules
 * InitItems once a second. Each pass reloads every item's saved data, fills its row, parents it
 * into Container and rebinds the row's button. An item not yet bought that can be bought opens a
 * shared buy dialog, and a bought item below max level opens a shared upgrade dialog. The first
 * pass also aligns each row's text and scrolls the list to the top; two flags make later passes
 * skip both.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using System.Collections;
using UnityEngine.Events;

public class FillItems : MonoBehaviour
{
    public GameObject    ItemEntryPrefab;
    public GameObject    Container;
    public Sprite        i1;
    public Sprite        i2;
    public Sprite        i3;
    public Sprite        i4;
    public Sprite        i5;
    public Sprite        i6;
    public Sprite        i7;
    public Sprite        i8;
    public Sprite        i9;
    public Sprite        i10;
    private List<GameObject> gsList = new List<GameObject>();
    /// <summary>
    /// The buy and upgrade dialogs are created on the first click and then kept in these fields, so
    /// later clicks reuse the same instance and only refresh its data.
    /// </summary>
    private GameObject   buy;
    private GameObject   upgrade;
    /// <summary>
    /// Stays -1 until the first InitItems pass has scrolled the list to the top, then becomes 1 so
    /// the scroll happens only once.
    /// </summary>
    private int          prevPosition = -1;
    /// <summary>
    /// Set after the first pass. InitPosition.Align shifts text from where it already is, so a
    /// second call on a row would move it again.
    /// </summary>
    private bool         isItemAligned = false;
    /// <summary>
    /// The ten row objects, indexed like the items and icons (row 0 uses i1, row 9 uses i10).
    /// </summary>
    private GameObject[] tempItem = new GameObject[10];

    void Start()
    {
        for (int i = 0; i < 10; i++)
        {
          tempItem[i] = Instantiate(ItemEntryPrefab) as GameObject;
          tempItem[i].name = "Item" + i;
        }
        // No delay and a 1 s repeat, so changes in saved item state show in the list within about
        // a second.
        InvokeRepeating("InitItems", 0f, 1f);
    }

    /// <summary>
    /// InitItems calls this before binding, so click handlers from earlier once-a-second passes
    /// don't pile up on the same button.
    /// </summary>
    public void setInactive(int iPos) {
      Button b = tempItem[iPos].GetComponent<Button>();
      b.onClick.RemoveAllListeners();
    }

    /// <summary>
    /// UpdateAlign anchors from a fixed x, so unlike Align it can be called on a row any number of
    /// times.
    /// </summary>
    public void setPosition(int iPos) {
      tempItem[iPos].GetComponent<InitPosition>().UpdateAlign();
    }

    public void InitItems()
    {
        for (int i = 0; i < 10; i++)
        {
          var item = SaveData.LoadItem(Item.GetItemNameByIndex(i));
          var currIcon = GetItemIconByIndex(i);
          Item.SetData(item, tempItem[i], currIcon);
          if (!isItemAligned)
          {
            tempItem[i].GetComponent<InitPosition>().Align();
          }

          // Re-parented on every pass; false keeps the row's local layout values instead of
          // preserving its world position.
          tempItem[i].transform.SetParent(Container.transform, false);
          gsList.Add(tempItem[i]);

          // The buy and upgrade conditions never hold together, so at most one handler is
          // attached; a row that meets neither keeps none.
          setInactive(i);
          if (!item.isBought() && item.canBuy())
          {
            Item itemX = item;
            Sprite icon = currIcon;
            Button b = tempItem[i].GetComponent<Button>();
            b.onClick.RemoveAllListeners();

            // The listener uses the item and icon loaded in this pass; the next pass strips it and
            // binds a fresh one with newer data.
            b.onClick.AddListener(() => {
              var soundEffect = GameObject.Find (Constants.OTHER_SE_OBJECT).GetComponent<SoundController>();
              if (soundEffect != null) {
                  soundEffect.OtherEffect();
              }

              if (buy == null)
              {
                buy = Instantiate(Resources.Load("Prefabs/BuyItemDialog")) as GameObject;
              }
              buy.name = "BuyItemDialog";
              Item.SetDialogData(itemX, buy, icon);
              buy.transform.SetParent(GameObject.Find (Constants.OVERLAY_CANVAS).transform, false);
              // Being last sibling makes the dialog draw over everything else on the overlay
              // canvas.
              buy.transform.SetAsLastSibling();
            });
          }

          if (item.isBought() && !item.isMaxLevel()) {
            Item itemY = item;
            Sprite icon = currIcon;
            Button b = tempItem[i].GetComponent<Button>();
            b.onClick.RemoveAllListeners();

            b.onClick.AddListener(() => {
              var soundEffect = GameObject.Find (Constants.OTHER_SE_OBJECT).GetComponent<SoundController>();
              if (soundEffect != null) {
                  soundEffect.OtherEffect();
              }
              if (upgrade == null) {
                upgrade = Instantiate(Resources.Load("Prefabs/UpgradeItemDialog")) as GameObject;
              }
              upgrade.name = "UpgradeItemDialog";
              Item.SetDialogData(itemY, upgrade, icon);

              // The positive and not-enough buttons are swapped by scaling one to 1 and the other
              // to 0, so only one of them shows.
              if (itemY.isEligibleForLevelUp()) {
                upgrade.transform.Find(Constants.UPGRADE_DLG + Constants.UPGRADE_DLG_BOTTOM_PANEL + Constants.UPGRADE_DLG_BTN_POSITIVE).transform.localScale = new Vector3(1, 1, 1);
                upgrade.transform.Find(Constants.UPGRADE_DLG + Constants.UPGRADE_DLG_BOTTOM_PANEL + Constants.UPGRADE_DLG_BTN_NOT_ENOUGH).transform.localScale = new Vector3(0, 0, 0);
              }
              else {
                upgrade.transform.Find(Constants.UPGRADE_DLG + Constants.UPGRADE_DLG_BOTTOM_PANEL + Constants.UPGRADE_DLG_BTN_NOT_ENOUGH).transform.localScale = new Vector3(1, 1, 1);
                upgrade.transform.Find(Constants.UPGRADE_DLG + Constants.UPGRADE_DLG_BOTTOM_PANEL + Constants.UPGRADE_DLG_BTN_POSITIVE).transform.localScale = new Vector3(0, 0, 0);
              }
              upgrade.transform.SetParent(GameObject.Find (Constants.OVERLAY_CANVAS).transform, false);
              upgrade.transform.SetAsLastSibling();
            });
          }
        }
        // Runs on the first pass only.
        if (prevPosition == -1)
        {
            ScrollRect scrollRect = GameObject.Find (Constants.OBJ_SCROLLRECT).GetComponent<ScrollRect> ();
            StartCoroutine (MoveToTop (scrollRect));
            prevPosition = 1;
        }
        if (!isItemAligned)
        {
          isItemAligned = true;
        }
    }

    protected IEnumerator MoveToTop(ScrollRect scrollRect)
    {
        // Sets the position one frame later rather than right away, after the rows parented in
        // this pass.
        yield return null;
        scrollRect.verticalNormalizedPosition = 1;
    }

    public Sprite GetItemIconByIndex(int i)
    {
        // Index i maps to field i+1: for example 0 gives i1 and 9 gives i10. Any index outside 0–9
        // returns null.
        switch(i+1) {
          case 1:
            return i1;
          case 2:
            return i2;
          case 3:
            return i3;
          case 4:
            return i4;
          case 5:
            return i5;
          case 6:
            return i6;
          case 7:
            return i7;
          case 8:
            return i8;
          case 9:
            return i9;
          case 10:
            return i10;
        }
        return null;
    }
} // end of FillItems class
