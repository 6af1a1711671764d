/*
 * Drives a two-stage break-up dialog: an option panel where the player picks keep or discard
 * furniture, then a confirm panel whose sprite depends on that pick. All button handlers are wired
 * once in Start through UniRx click streams. The pick is stored in isKeep and read later by the
 * break-up button. Cancel and break-up both invoke the close button, whose handler plays a sound
 * and destroys the dialog found by name.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;
using UniRx;
using System;

public class BreakUpControl : MonoBehaviour
{
    public Sprite option, confirm1, confirm2;
	public GameObject optionPanel, confirmPanel;
	public GameObject character1, character2, character3;
    public Button close, keepFurniture, discardFurniture, cancel, breakUp;

    /// <summary>
    /// Panels and characters are shown or hidden by scale rather than deactivated, so they stay
    /// active and GameObject.Find can still locate them by name.
    /// </summary>
    private Vector3 show = new Vector3(1f, 1f, 1f);
    private Vector3 hide = new Vector3(0f, 0f, 0f);
    /// <summary>
    /// True after Keep is tapped, false after Discard, and false by default if neither was tapped;
    /// passed to GameManager.BreakUp.
    /// </summary>
    private bool isKeep;
	// Use this for initialization
	void Start () {
        close.OnClickAsObservable().Subscribe(_ =>
        {
            SoundController soundCtrBGM = GameObject.Find("objSE").GetComponent<SoundController>();
            if (soundCtrBGM != null)
            {
                soundCtrBGM.CancelEffect();
            }
            Destroy(GameObject.Find("BreakupDialog"));
        });
		// All three characters start hidden, then exactly one is shown: 1 shows character1, 2
		// shows character2, and any other value falls through to character3.
		character1.transform.localScale = hide;
		character2.transform.localScale = hide;
		character3.transform.localScale = hide;
		if (GameManager.GetActiveCharacter () == 1){
			character1.transform.localScale = show;
		} else if(GameManager.GetActiveCharacter () == 2){
			character2.transform.localScale = show;
		} else{
			character3.transform.localScale = show;
		}
        GetComponent<Image>().sprite = option;
        confirmPanel.transform.localScale = hide;

        keepFurniture.OnClickAsObservable().Subscribe(_ =>
        {
            SoundController soundCtrBGM = GameObject.Find("objSE").GetComponent<SoundController>();
            if (soundCtrBGM != null)
            {
                soundCtrBGM.OtherEffect();
            }
            // The flag is only read by the break-up button, so the confirm stage always acts on
            // the last choice made here.
            isKeep = true;
            confirmPanel.transform.localScale = show;
            optionPanel.transform.localScale = hide;
            Debug.Log("Change background");
            // Reshapes the panel and lowers each character for the confirm layout; the discard
            // handler repeats the same values, so the two confirm layouts differ only in sprite.
            GameObject.Find("BreakupScreenPanel").GetComponent<RectTransform>().sizeDelta = new Vector2(655f, 825.3f);
            GameObject.Find("BreakupScreenPanel").GetComponent<Image>().sprite = confirm1;
            GameObject.Find("Character1").GetComponent<RectTransform>().localPosition = new Vector2(0f, -120f);
            GameObject.Find("Character2").GetComponent<RectTransform>().localPosition = new Vector2(0f, -170f);
            GameObject.Find("Character3").GetComponent<RectTransform>().localPosition = new Vector2(0f, -140f);
        });

        discardFurniture.OnClickAsObservable().Subscribe(_ =>
        {
            SoundController soundCtrBGM = GameObject.Find("objSE").GetComponent<SoundController>();
            if (soundCtrBGM != null)
            {
                soundCtrBGM.OtherEffect();
            }
            isKeep = false;
            confirmPanel.transform.localScale = show;
            optionPanel.transform.localScale = hide;
            Debug.Log("Change background");
			GameObject.Find ("BreakupScreenPanel").GetComponent<RectTransform> ().sizeDelta = new Vector2 (655f, 825.3f);
            GameObject.Find("BreakupScreenPanel").GetComponent<Image>().sprite = confirm2;
            GameObject.Find("Character1").GetComponent<RectTransform>().localPosition = new Vector2(0f, -120f);
            GameObject.Find("Character2").GetComponent<RectTransform>().localPosition = new Vector2(0f, -170f);
            GameObject.Find("Character3").GetComponent<RectTransform>().localPosition = new Vector2(0f, -140f);
        });

        cancel.OnClickAsObservable().Subscribe(_ =>
        {
            SoundController soundCtrBGM = GameObject.Find("objSE").GetComponent<SoundController>();
            if (soundCtrBGM != null)
            {
                soundCtrBGM.CancelEffect();
            }
            // Invoking close runs its subscription, which plays the cancel sound and destroys the
            // dialog.
            close.onClick.Invoke();
            Destroy(GameObject.Find("SettingDialog"));
        });

        breakUp.OnClickAsObservable().Subscribe(_ =>
        {
            SoundController soundCtrBGM = GameObject.Find("objSE").GetComponent<SoundController>();
            if (soundCtrBGM != null)
            {
                soundCtrBGM.OtherEffect();
            }
            // Stops pending Invoke calls on the GameManager before the break-up is applied, then
            // reuses close to tear the dialog down.
            GameObject.Find("GameManager").GetComponent<GameManager>().CancelInvoke();
            GameManager.BreakUp(isKeep);
            close.onClick.Invoke();
        });
    }

	// Update is called once per frame
	void Update () {
	}
}
