/*
 * Throws a bought item from a fixed point on the overlay canvas to its slot in the room, spinning
 * it on the way, then shows the slot's image and grows a purchase dialog. Static helpers load the
 * ten items' saved state into GameManager.itemArray and show only the bought slots.
 * BeginAnimation, GetDestination and SetTexture take 1-based item numbers, while itemArray,
 * GetItemGameObjectByIndex and GetItemSpriteByIndex use 0-based indexes, so FinishRotation
 * subtracts one. MoveItem and RotateItem run together and stop on the same squared-distance test,
 * so the spin ends with the flight.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.UI;

public class ItemAnimationManager : MonoBehaviour
{
    /// <summary>
    /// animationSprites is read as item number minus one in SetTexture; displaySprites is read
    /// 0-based for the success dialog picture.
    /// </summary>
    public Sprite[] animationSprites;
    public Sprite[] displaySprites;

    /// <summary>
    /// p1 is the start position, applied as localPosition after the object is parented to the
    /// overlay canvas so it is relative to that canvas.
    /// </summary>
    public Vector3 p1;
    public Vector3 p2;
    public Vector3 p3;
    public Vector3 p4;
    public Vector3 p5;
    public Vector3 p6;
    public Vector3 p7;
    public Vector3 p8;
    public Vector3 p9;
    public Vector3 p10;

    /// <summary>
    /// Lerp factor per second in MoveItem: each frame covers inverseMoveTime * deltaTime of the
    /// remaining gap. With 1000 * 0.016 = 16, which Vector2.Lerp clamps to 1, the item arrives in a
    /// single frame at the default.
    /// </summary>
    public float inverseMoveTime = 1000f;
    /// <summary>
    /// Degrees added to the z angle each frame; the angle wraps back to 0 on reaching 360.
    /// </summary>
    public int rotationStep = 30;
    /// <summary>
    /// A squared distance: both coroutines treat the item as arrived once under it, so 120 means a
    /// gap of about 11 units.
    /// </summary>
    public float distanceDelta = 120f;

    private GameObject parent;

    void Start()
    {
        parent = GameObject.Find("OverlayCanvas");
        gameObject.transform.SetParent(parent.transform);
        gameObject.transform.localPosition = p1;
    }

    /// <summary>
    /// i is the 1-based item number, so item 1 uses animationSprites[0]; 0 or a number past the
    /// array throws.
    /// </summary>
    public void SetTexture(int i)
    {
        GetComponent<Image>().sprite = animationSprites[i - 1];
        setNativeSize(i);
    }

    /// <summary>
    /// Sizes the RectTransform to the sprite's pixel rect and scales it to 65% of HomeCanvas's
    /// scale. For example, a 200x100 sprite under a canvas of scale 2 gets sizeDelta 200x100 and
    /// localScale 1.3.
    /// </summary>
    private void setNativeSize(int i)
    {
        Vector3 rawSize = new Vector3(0, 0, 0);
        Rect rect = new Rect();
        rect = GetComponent<Image>().sprite.rect;
        rawSize = new Vector2(rect.width, rect.height);
        gameObject.transform.localScale = GameObject.Find("HomeCanvas").transform.localScale * 0.65f;
        gameObject.GetComponent<RectTransform>().sizeDelta = rawSize;
        gameObject.GetComponent<Image>().preserveAspect = true;
    }

    public void BeginAnimation(int index)
    {
        SoundController objSECtr = GameObject.Find("objSE").GetComponent<SoundController>();
        if ((objSECtr != null))
        {
            objSECtr.ThrowEffect();
        }
        StartCoroutine(MoveItem(index));
        StartCoroutine(RotateItem(index));

    }
    /// <summary>
    /// Rechecks the same arrival test as MoveItem each frame, then hands off to FinishRotation. An
    /// item number outside 1 to 10 makes GetDestination return null, and reading its transform
    /// throws.
    /// </summary>
    IEnumerator RotateItem(int index)
    {
        int inc = 0;
        GameObject mObj = GetDestination(index);
        float sqrRmeainingDistance = (transform.position - mObj.transform.position).sqrMagnitude;

        while (sqrRmeainingDistance > distanceDelta)
        {
            // Sets an absolute angle, so with step 30 the angles run 0, 30, … 330, 0 without a
            // jump.
            gameObject.transform.eulerAngles = new Vector3(0, 0, inc);
            inc += rotationStep;
            if (inc >= 360)
            {
                inc = 0;
            }
            sqrRmeainingDistance = (transform.position - mObj.transform.position).sqrMagnitude;
            yield return null;
        }
        StartCoroutine(FinishRotation(inc, index));
    }

    IEnumerator FinishRotation(int inc, int index)
    {
        yield return null;
        GameObject mObj = GetItemGameObjectByIndex(index - 1); // Item number in items is the actual object ID. -1 to convert to Array index
        Debug.Log("Show item " + mObj.name);
        // show item
        Color mObjColor = gameObject.GetComponent<Image>().color;
        // Zeroing the flying copy's alpha hides it, and alpha 1 on the slot shows it;
        // InitItemState uses the same alpha switch for bought items.
        mObjColor.a = (float)0;
        gameObject.GetComponent<Image>().color = mObjColor;
        mObjColor = mObj.GetComponent<Image>().color;
        mObjColor.a = (float)1;
        mObj.GetComponent<Image>().color = mObjColor;
        GameObject buy = (GameObject)Instantiate(Resources.Load("Prefabs/BuySuccessDialog"));
        buy.name = "BuySuccessDialog";
        buy.transform.SetParent(GameObject.Find("OverlayCanvas").transform, false);
        // Starts at zero scale so AnimateBuySuccessDialog can grow it; SetAsLastSibling draws it
        // above the other overlay children.
        buy.transform.localScale = new Vector3(0, 0, 0);
        buy.transform.SetAsLastSibling();
        // Reads the 0-based itemArray entry, so InitItemState must have filled the array first.
        buy.transform.Find("BuyUpgradeItemPanel/ItemName").GetComponent<Text>().text = GameManager.itemArray[index - 1].itemName;
        buy.transform.Find("BuyUpgradeItemPanel/ItemDescription").GetComponent<Text>().text = SaveData.ItemDescription(GameManager.itemArray[index - 1].itemName);
        buy.transform.Find("BuyUpgradeItemPanel/ItemImage").GetComponent<Image>().sprite = GetItemSpriteByIndex(index - 1);
        StartCoroutine(AnimateBuySuccessDialog(buy, index - 1));
        SoundController objSECtr = GameObject.Find("objSE").GetComponent<SoundController>();
        if ((objSECtr != null))
        {
            objSECtr.UnlockEffect();
        }
    }

    /// <summary>
    /// Adds 0.05 per frame, reaching full size after about 20 frames; float rounding may end it
    /// slightly above 1. The flying object is destroyed only at the end, because this coroutine
    /// runs on it and would stop with it.
    /// </summary>
    IEnumerator AnimateBuySuccessDialog(GameObject buyDialog, int index)
    {
        float inc = 0.0f;
        while (inc < 1.0f)
        {
            inc += 0.05f;
            buyDialog.transform.localScale = new Vector3(inc, inc, inc);
            yield return null;
        }
        Destroy(this.gameObject);
    }

    /// <summary>
    /// Covers a fraction of the remaining gap each frame, so it slows near the slot. z becomes 0
    /// because the Lerp result is a Vector2.
    /// </summary>
    IEnumerator MoveItem(int index)
    {
        GameObject mObj = GetDestination(index);
        float sqrRmeainingDistance = (transform.position - mObj.transform.position).sqrMagnitude;

        while (sqrRmeainingDistance > distanceDelta)
        {
            transform.position = Vector2.Lerp(transform.position, mObj.transform.position, inverseMoveTime * Time.deltaTime);
            sqrRmeainingDistance = (transform.position - mObj.transform.position).sqrMagnitude;
            yield return null;
        }
    }

    /// <summary>
    /// Maps the 1-based item number to its slot by scene object name, in the same order
    /// InitItemState fills itemArray; anything outside 1 to 10 gives null.
    /// </summary>
    private GameObject GetDestination(int i)
    {
        switch (i)
        {
            case 1:
                return GameObject.Find("Pillow");
            case 2:
                return GameObject.Find("Speaker");
            case 3:
                return GameObject.Find("Bear");
            case 4:
                return GameObject.Find("HobbyHorse");
            case 5:
                return GameObject.Find("Mirror");
            case 6:
                return GameObject.Find("Refrigerator");
            case 7:
                return GameObject.Find("Console");
            case 8:
                return GameObject.Find("Bed");
            case 9:
                return GameObject.Find("Furnace");
            case 10:
                return GameObject.Find("Cleaner");
            default:
                return null;
        }
    }


    void Update()
    {

    }

    /// <summary>
    /// Rebuilds GameManager.itemArray from saved data for slots 0 to 9, resetting totalBoughtItems
    /// first so repeated calls don't add to an old count. Each slot's image gets alpha 1 if its
    /// item is bought and 0 if not, and each bought item adds one to the count. The slot order must
    /// match GetDestination and GetItemGameObjectByIndex, since all three tie an index to the same
    /// scene object.
    /// </summary>
    public static void InitItemState()
    {
        GameManager.totalBoughtItems = 0;
        GameManager.itemArray = new Item[10];

        GameManager.itemArray[0] = SaveData.LoadItem("クッション");
        GameObject t = GameObject.Find("Pillow");
        Color col = t.GetComponent<Image>().color;
        if (GameManager.itemArray[0].isBought())
        {
            GameManager.totalBoughtItems = GameManager.totalBoughtItems + 1;
            col.a = (float)1;
        }
        else
        {
            col.a = (float)0;
        }
        t.GetComponent<Image>().color = col;

        GameManager.itemArray[1] = SaveData.LoadItem("スピーカー");
        t = GameObject.Find("Speaker");
        col = t.GetComponent<Image>().color;
        if (GameManager.itemArray[1].isBought())
        {
            col.a = (float)1;
            GameManager.totalBoughtItems++;
        }
        else
        {
            col.a = (float)0;
        }
        t.GetComponent<Image>().color = col;

        GameManager.itemArray[2] = SaveData.LoadItem("ぬいぐるみ");
        t = GameObject.Find("Bear");
        col = t.GetComponent<Image>().color;
        if (GameManager.itemArray[2].isBought())
        {
            col.a = (float)1;
            GameManager.totalBoughtItems++;
        }
        else
        {
            col.a = (float)0;
        }
        t.GetComponent<Image>().color = col;

        GameManager.itemArray[3] = SaveData.LoadItem("ロデオマシーン");
        t = GameObject.Find("HobbyHorse");
        col = t.GetComponent<Image>().color;
        if (GameManager.itemArray[3].isBought())
        {
            col.a = (float)1;
            GameManager.totalBoughtItems++;
        }
        else
        {
            col.a = (float)0;
        }
        t.GetComponent<Image>().color = col;

        GameManager.itemArray[4] = SaveData.LoadItem("スタンドミラー");
        t = GameObject.Find("Mirror");
        col = t.GetComponent<Image>().color;
        if (GameManager.itemArray[4].isBought())
        {
            col.a = (float)1;
            GameManager.totalBoughtItems++;
        }
        else
        {
            col.a = (float)0;
        }
        t.GetComponent<Image>().color = col;

        GameManager.itemArray[5] = SaveData.LoadItem("れいぞうこ");
        t = GameObject.Find("Refrigerator");
        col = t.GetComponent<Image>().color;
        if (GameManager.itemArray[5].isBought())
        {
            col.a = (float)1;
            GameManager.totalBoughtItems++;
        }
        else
        {
            col.a = (float)0;
        }
        t.GetComponent<Image>().color = col;


        GameManager.itemArray[6] = SaveData.LoadItem("ゲーム機");
        t = GameObject.Find("Console");
        col = t.GetComponent<Image>().color;
        if (GameManager.itemArray[6].isBought())
        {
            col.a = (float)1;
            GameManager.totalBoughtItems++;
        }
        else
        {
            col.a = (float)0;
        }
        t.GetComponent<Image>().color = col;

        GameManager.itemArray[7] = SaveData.LoadItem("ベッド");
        t = GameObject.Find("Bed");
        col = t.GetComponent<Image>().color;
        if (GameManager.itemArray[7].isBought())
        {
            col.a = (float)1;
            GameManager.totalBoughtItems++;
        }
        else
        {
            col.a = (float)0;
        }
        t.GetComponent<Image>().color = col;

        GameManager.itemArray[8] = SaveData.LoadItem("こたつ");
        t = GameObject.Find("Furnace");
        col = t.GetComponent<Image>().color;
        if (GameManager.itemArray[8].isBought())
        {
            col.a = (float)1;
            GameManager.totalBoughtItems++;
        }
        else
        {
            col.a = (float)0;
        }
        t.GetComponent<Image>().color = col;

        GameManager.itemArray[9] = SaveData.LoadItem("ロボット掃除機");
        t = GameObject.Find("Cleaner");
        col = t.GetComponent<Image>().color;
        if (GameManager.itemArray[9].isBought())
        {
            col.a = (float)1;
            GameManager.totalBoughtItems++;
        }
        else
        {
            col.a = (float)0;
        }
        t.GetComponent<Image>().color = col;
        
        //Show Rate App only if more than one item is bought
        GameObject rateAppButton = GameObject.Find("RateAppButton");
        // The button is shown or hidden by scale, not by active state. With 2 items bought and no
        // saved review status it gets scale 1; with 1 item bought it gets scale 0.
        if (GameManager.totalBoughtItems > 1 && !SaveData.LoadReviewStatus())
        {
            rateAppButton.GetComponent<Image>().transform.localScale = new Vector2(1, 1);
            Debug.Log("LoadReviewStatus" + SaveData.LoadReviewStatus());
        }
        else
        {
            rateAppButton.GetComponent<Image>().transform.localScale = new Vector2(0, 0);
            Debug.Log("Hide LoadReviewStatus");
        }
    }

    /// <summary>
    /// 0-based counterpart of GetDestination: index 0 finds the same object as item number 1.
    /// </summary>
    public static GameObject GetItemGameObjectByIndex(int index)
    {
        switch (index)
        {
            case 0:
                return GameObject.Find("Pillow");
            case 1:
                return GameObject.Find("Speaker");
            case 2:
                return GameObject.Find("Bear");
            case 3:
                return GameObject.Find("HobbyHorse");
            case 4:
                return GameObject.Find("Mirror");
            case 5:
                return GameObject.Find("Refrigerator");
            case 6:
                return GameObject.Find("Console");
            case 7:
                return GameObject.Find("Bed");
            case 8:
                return GameObject.Find("Furnace");
            case 9:
                return GameObject.Find("Cleaner");
            default:
                return null;
        }
    }

    /// <summary>
    /// Throws for an index outside displaySprites.
    /// </summary>
    public Sprite GetItemSpriteByIndex(int index)
    {
        Debug.Log(displaySprites[index].name);
        return displaySprites[index];
    }

    /// <summary>
    /// Scans itemArray as it stands, without the refresh HasNewItem does, and returns true on the
    /// first bought item whose IsOld is true. The array must be filled, since a null entry throws.
    /// </summary>
    public static bool HasOldItem()
    {
        for (int i = 0; i < GameManager.itemArray.Length; i++)
        {
            if (GameManager.itemArray[i].isBought() && GameManager.itemArray[i].IsOld())
            {
                return true;
            }
        }
        return false;
    }

    /// <summary>
    /// Refreshes item state through GameManager first, then returns true on the first bought item
    /// that is not old, or false if there is none.
    /// </summary>
    public static bool HasNewItem()
    {
        GameManager.RefreshItemState();
        for (int i = 0; i < GameManager.itemArray.Length; i++)
        {
            if (GameManager.itemArray[i].isBought() && !GameManager.itemArray[i].IsOld())
            {
                return true;
            }
        }
        return false;
    }
}
