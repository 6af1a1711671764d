/*
 * Hidden debug menu. A tap on the heart icon followed quickly by more taps opens a dialog whose
 * inputs and buttons add hearts or taps, start the ending, or wipe all saved progress. Start
 * builds a shared stream of tap bursts, and the heart icon's click sets a flag that a short burst
 * clears and a long burst uses up. Each dialog action then clicks the close icon from code.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using UniRx;
using System;
using System.Linq;
using System.Numerics;

public class Cheat: MonoBehaviour {
    void Start () {
        const int threshold = 5;
        const int timeSpan = 180;
        var clicks = Observable
            .EveryUpdate ()
            .Where (_ => Input.GetMouseButtonDown (0));
        // A burst ends once 180 ms pass with no new press, and Buffer then emits all presses of
        // that burst together. Publish().RefCount() lets both subscribers below share one buffer,
        // so each burst is counted once.
        var multipleClicks = clicks
            .Buffer (clicks.Throttle (TimeSpan.FromMilliseconds (timeSpan)))
            .Publish ()
            .RefCount ();
        var cheatEnabled = false;
        multipleClicks
            .Where (xs => xs.Count < threshold)
            .Subscribe (_ => {
                cheatEnabled = false;
            });
        // Example: one heart icon tap plus four more taps, each under 180 ms apart, form one burst
        // of five with the flag set, so the dialog opens. The flag is cleared, so the next burst
        // needs another heart tap.
        multipleClicks
            .Where (xs => xs.Count >= threshold)
            .Subscribe (_ => {
                try {
                    if(!this.gameObject) return;
                    if (cheatEnabled) {
                        cheatEnabled = false;
                        Debug.Log ("Cheat enabled! You're a cheater.");
                        GameObject cheatingDialog = (GameObject) Instantiate(Resources.Load("Prefabs/CheatingDialog"));
                        cheatingDialog.name = "CheatingDialog";
                        cheatingDialog.transform.SetParent(GameObject.Find("OverlayCanvas").transform, false);
                        cheatingDialog.transform.SetAsLastSibling();
                        // The controls are looked up by name after the prefab is placed, so the
                        // prefab must contain objects with exactly these names.
                        var mainInputField = GameObject.Find("CheatInputField").GetComponent<InputField>();
                        mainInputField.onEndEdit.AddListener((string e) => ValueChangeCheck(mainInputField.text));
                        var tapMainInputField = GameObject.Find("TapCheatInputField").GetComponent<InputField>();
                        tapMainInputField.onEndEdit.AddListener((string e) => TapValueChangeCheck(tapMainInputField.text));
                        GameObject.Find("ResetHeart").GetComponent<Button>().onClick.AddListener(()=> ResetHeart());
                        GameObject.Find("ResetTap").GetComponent<Button>().onClick.AddListener(()=> ResetTap());
                        GameObject.Find("StartEnding").GetComponent<Button>().onClick.AddListener(()=> StartEnding());
                        GameObject.Find("ResetEverything").GetComponent<Button>().onClick.AddListener(()=> ResetEverything());
                    }
                } catch(Exception e) {
                    Debug.Log("Exception: " + e.Message);
                }
            });
        GameObject.Find("HeartIcon").GetComponent<Button>().OnClickAsObservable().Subscribe(_ => 
        {
            cheatEnabled = true;
        });
    }

    private void ResetTap() 
    {
        GameManager.ResetTap();
        GameObject.Find("CloseIcon").GetComponent<Button>().onClick.Invoke();
    }

    private void ResetHeart()
    {
        GameManager.ResetHeart();
        GameObject.Find("CloseIcon").GetComponent<Button>().onClick.Invoke();
    }

    private void StartEnding()
    {
        if (!GameManager.isEnding) {
            GameObject.Find("TutorialManager").GetComponent<TutorialScript> ().StartEnding ();
            GameObject.Find("CloseIcon").GetComponent<Button>().onClick.Invoke();
        }
    }

    private void ResetEverything() 
    {
        if (!GameManager.isEnding) {
            GameObject.Find("Character").GetComponent<CharacterMoving>().StopAllCoroutines();
            GameObject.Find("Character").GetComponent<CharacterMoving>().CancelInvoke();
        }
        // Loading Splash with the active character reset to none makes SplashScreen go on to
        // character selection.
        PlayerPrefs.DeleteAll();
        GameManager.SetActiveCharacter((int) Character.None);
        GameManager.ResetItemsAndAlbum();
        GameManager.ResetHeart();
        GameManager.ResetDinner();
        GameManager.ResetTap();
        SaveData.SaveTutorialBlock(0);
        SceneManager.LoadScene("Splash");
    }

    public void ValueChangeCheck(string num)
    {
        // BigInteger.Parse throws on empty or non-integer text. The exception leaves the handler
        // before the hearts change or the dialog closes.
        BigInteger bigNum = BigInteger.Parse(num);
        GameManager.AddHeartNum(bigNum);
        GameObject.Find("CloseIcon").GetComponent<Button>().onClick.Invoke();
    }

    public void TapValueChangeCheck(string num)
    {
        BigInteger bigNum = BigInteger.Parse(num);
        // Values above 10000 are ignored and the dialog stays open. 10000 and anything smaller,
        // negatives included, go through.
        if (bigNum > 10000) 
        {
            return;
        }
        GameManager.AddTapNum(bigNum);
        GameObject.Find("CloseIcon").GetComponent<Button>().onClick.Invoke();
    }
}
