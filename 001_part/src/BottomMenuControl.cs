/*
 * Switches a bottom menu between an open panel and a closed panel, and shows or hides its
 * notification badges. Both panels stay in the scene. A panel is hidden by squashing its scale and
 * shown by restoring it, while DismissAndShow fades the outgoing panel's alpha down and the
 * incoming panel's alpha up over several frames. OnClick picks the direction from
 * GameManager.getAndToggleBottomMenuStatus, and the close methods set the stored state to false
 * afterwards. Start wires the ShowMenu button to OnClick and sets the closed look.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.UI;

public class BottomMenuControl : MonoBehaviour {

	/// <summary>
	/// The open panel; Start makes it transparent and flattens it to zero height.
	/// </summary>
	public GameObject menuShow;
	public GameObject menuHide;

	/// <summary>
	/// Buttons and labels on the open panel; ShowMenuButtons scales all seven to 1 or 0 together.
	/// </summary>
	public GameObject b1;
	public GameObject b2;
	public GameObject b3;
	public GameObject b4;
	public GameObject b5;
	public GameObject t1;
	public GameObject t2;

	/// <summary>
	/// Static so DismissAndShow can reach it; it is filled in Start by finding the object named
	/// ShowMenu, so it is null until an instance has started.
	/// </summary>
	public static Button bShowMenu;

	public GameObject badge0;
	public GameObject badge1;
	public GameObject badge2;
	public GameObject badge3;
	public GameObject badge4;

	public bool newItem = false;
	public bool newDinner = false;

	 /// <summary>
	 /// Badges are shown or hidden by scale rather than by deactivating their objects.
	 /// </summary>
	 Vector3 show = new Vector3 (1f, 1f, 1f);
	 Vector3 hide = new Vector3 (0f, 0f, 0f);

    void Start()
    {
        Color showColor = menuShow.transform.GetComponent<Image>().color;
        Color hideColor = menuHide.transform.GetComponent<Image>().color;


        showColor.a = 0;
        menuShow.transform.GetComponent<Image>().color = showColor;
        menuShow.transform.localScale = new Vector2(1f, 0f);


        hideColor.a = 1;
        menuHide.transform.GetComponent<Image>().color = hideColor;
        menuHide.transform.localScale = new Vector2(1f, 1f);

        bShowMenu = GameObject.Find("ShowMenu").GetComponent<Button>();
		// Clearing the listeners first keeps repeated Start calls from stacking several OnClick
		// handlers on the button.
		bShowMenu.onClick.RemoveAllListeners ();
		bShowMenu.onClick.AddListener (() => {
			Debug.Log ("bShowMenu clicked!");
			OnClick ();
		});
    }

	public void showOuterBadge(bool isShow){
		if (isShow) {
			badge0.transform.localScale = show;
		} else {
			badge0.transform.localScale = hide;
		}
	}

	public void showItemBadge(bool isShow){
		if (isShow) {
			badge1.transform.localScale = show;
		} else {
			badge1.transform.localScale = hide;
		}
	}

	public void showDinnerBadge(bool isShow){
		if (isShow) {
			badge2.transform.localScale = show;
		} else {
			badge2.transform.localScale = hide;
		}
	}

	public void showAlbumBadge(bool isShow){
		if (isShow) {
			badge3.transform.localScale = show;
		} else {
			badge3.transform.localScale = hide;
		}
	}

	public void showCameraBadge(bool isShow){
		if (isShow) {
			badge4.transform.localScale = show;
		} else {
			badge4.transform.localScale = hide;
		}
	}


    public void OnClick()
    {
        // A true result takes the closing path (open panel out, closed panel in); false takes the
        // opening path.
        if (GameManager.getAndToggleBottomMenuStatus())
        {
            SoundController objSECtr = GameObject.Find("objSE").GetComponent<SoundController>();
            if (objSECtr != null) { objSECtr.OtherEffect(); }

            Debug.Log("Closing");
            StartCoroutine(DismissAndShow(menuShow, menuHide));
        }
        else
        {
            Debug.Log("Opening");
            StartCoroutine(DismissAndShow(menuHide, menuShow));

            SoundController objSECtr = GameObject.Find("objSE").GetComponent<SoundController>();
            if (objSECtr != null) { objSECtr.OtherEffect(); }
        }
    }

	public void CloseMenu(){
		SoundController objSECtr = GameObject.Find("objSE").GetComponent<SoundController>();
		if (objSECtr != null) { objSECtr.OtherEffect(); }

		// The panels are animated only when the call returns true; the next line then stores false
		// either way.
		if (GameManager.getAndToggleBottomMenuStatus ()) {
			StartCoroutine (DismissAndShow (menuShow, menuHide));
		}
		GameManager.setBottomMenuStatus (false);
	}

	public void CloseMenuNoSound(){


		if (GameManager.getAndToggleBottomMenuStatus ()) {
			StartCoroutine (DismissAndShow (menuShow, menuHide));
		}
		GameManager.setBottomMenuStatus (false);
	}

    /// <summary>
    /// Scale changes happen at once, and only the alpha is stepped, by 0.2 per frame, so a fade
    /// from alpha 1 lasts about five frames. If obj1 is already at alpha 0, the loop never runs and
    /// obj2 keeps its alpha.
    /// </summary>
    IEnumerator DismissAndShow(GameObject obj1, GameObject obj2)
    {
		// Panels are told apart by name, so menuShow and menuHide need different names. When
		// closing, the menu buttons are hidden before the fade starts.
		if (obj1.name.Equals (menuShow.name)) {
			ShowMenuButtons (false);
		}

        Color showColor = obj1.transform.GetComponent<Image>().color;
        Color hideColor = obj2.transform.GetComponent<Image>().color;

        obj2.transform.localScale = new Vector2(1f, 1f);
		if (obj1.name.Equals (menuHide.name)) {
			ShowMenuButtons (true);
		}

        obj1.transform.localScale = new Vector2(1f, 0f);

        while (showColor.a > 0)
        {
			if (!obj1.name.Equals ("ShowMenu")) {
				showColor.a -= 0.2f;
				obj1.transform.GetComponent<Image> ().color = showColor;
			}

            hideColor.a += 0.2f;
            obj2.transform.GetComponent<Image>().color = hideColor;

            yield return null;
        }
        // ShowMenu is set back to full scale once the fade ends, in either direction.
        bShowMenu.gameObject.transform.localScale = new Vector2(1f, 1f);
    }


	private void ShowMenuButtons(bool show){
		if (show) {
			b1.transform.localScale = new Vector2 (1f, 1f);
			b2.transform.localScale = new Vector2 (1f, 1f);
			b3.transform.localScale = new Vector2 (1f, 1f);
			b4.transform.localScale = new Vector2 (1f, 1f);
			b5.transform.localScale = new Vector2 (1f, 1f);
			t1.transform.localScale = new Vector2 (1f, 1f);
			t2.transform.localScale = new Vector2 (1f, 1f);

		} else {
			b1.transform.localScale = new Vector2 (0f, 0f);
			b2.transform.localScale = new Vector2 (0f, 0f);
			b3.transform.localScale = new Vector2 (0f, 0f);
			b4.transform.localScale = new Vector2 (0f, 0f);
			b5.transform.localScale = new Vector2 (0f, 0f);
			t1.transform.localScale = new Vector2 (0f, 0f);
			t2.transform.localScale = new Vector2 (0f, 0f);
		}
	}
}
