/*
 * Wires the settings screen at startup. It adds Button components to four named panels and
 * subscribes to their clicks, and each click plays a sound effect when a SoundController is
 * present. Two buttons open dialogs from prefabs on the overlay canvas, one toggles background
 * music and saves the choice, and one opens the platform's app store page.
 */
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;
using UnityEngine.SceneManagement;
using UniRx;

public class SettingControl : MonoBehaviour {
    public const string BGM_ON = "ON";
    public const string BGM_OFF = "OFF";
    void Start()
    {
        // AddComponent attaches the Button at runtime, so the panel objects in the scene need no
        // Button of their own.
        Button breakupButton = GameObject.Find("BreakupPanel").AddComponent<Button>();
        breakupButton.OnClickAsObservable().Subscribe(_ =>
        {
            // objSE is the same name as Constants.OTHER_SE_OBJECT. A missing SoundController only
            // skips the sound.
            SoundController soundCon = GameObject.Find("objSE").GetComponent<SoundController>();
            if (soundCon != null)
            {
                soundCon.OtherEffect();
            }
            GameObject breakupDialog = (GameObject)Instantiate(Resources.Load("Prefabs/BreakupDialog"));
            breakupDialog.name = "BreakupDialog";
            // Passing false keeps the prefab's local layout under OverlayCanvas, and
            // SetAsLastSibling draws the dialog above the canvas's other children.
            breakupDialog.transform.SetParent(GameObject.Find("OverlayCanvas").transform, false);
            breakupDialog.transform.SetAsLastSibling();
        });
        Button changeNameButton = GameObject.Find("ChangeNamePanel").AddComponent<Button>();
        changeNameButton.OnClickAsObservable().Subscribe(_ =>
        {
            SoundController soundCon = GameObject.Find("objSE").GetComponent<SoundController>();
            if (soundCon != null)
            {
                soundCon.OtherEffect();
            }
            GameObject changeNameDialog = (GameObject)Instantiate(Resources.Load("Prefabs/ChangeNameDialog"));
            changeNameDialog.name = "ChangeNameDialog";
            changeNameDialog.transform.SetParent(GameObject.Find("OverlayCanvas").transform, false);
            changeNameDialog.transform.SetAsLastSibling();
        });
        GameObject bgmButtonObj = GameObject.Find("BGMSE");
        Button bgmButton = bgmButtonObj.AddComponent<Button>();
        // Called once with init true to show the stored state before any click.
        InitBgmButton(bgmButtonObj, true);
        bgmButton.OnClickAsObservable().Subscribe(_ =>
        {
            SoundController soundCon = GameObject.Find("objSE").GetComponent<SoundController>();
            if (soundCon != null)
            {
                soundCon.OtherEffect();
            }
            InitBgmButton(bgmButtonObj, false);
        });
        Button appEvaluateButton = GameObject.Find("EvaluateApp").AddComponent<Button>();
        appEvaluateButton.OnClickAsObservable().Subscribe(_ =>
        {
            SoundController soundCon = GameObject.Find("objSE").GetComponent<SoundController>();
            if (soundCon != null)
            {
                soundCon.OtherEffect();
            }
            // On any other platform, such as the editor, the click only plays the sound.
            if (Application.platform == RuntimePlatform.Android)
            {
                Application.OpenURL("https://play.google.com/store/apps");
            }
            else if (Application.platform == RuntimePlatform.IPhonePlayer)
            {
                Application.OpenURL("https://itunes.apple.com/us/app/apple-store/id375380948?mt%3D8");
            }
        });
    }
    /// <summary>
    /// With init true it only shows the stored status; with init false it flips the status, updates
    /// the icons and label, and saves the new value. Any status other than 1 counts as off.
    /// Example: with 1 stored, a click shows the off icon and OFF and saves 0, and the next click
    /// saves 1 again.
    /// </summary>
    void InitBgmButton(GameObject obj, bool init)
    {
        int status = SaveData.LoadBgmStatus();
        if (init) {
            if(status == 1) {
                // Icons are hidden by scaling them to zero rather than by deactivating them.
                obj.transform.FindChild("Image/ToggleIconOn").transform.localScale = new Vector3(1, 1, 1);
                obj.transform.FindChild("Image/ToggleIconOff").transform.localScale = new Vector3(0, 0, 0);
                obj.transform.FindChild("Status").GetComponent<Text>().text = BGM_ON; 
            } else {
                obj.transform.FindChild("Image/ToggleIconOff").transform.localScale = new Vector3(1, 1, 1);
                obj.transform.FindChild("Image/ToggleIconOn").transform.localScale = new Vector3(0, 0, 0);
                obj.transform.FindChild("Status").GetComponent<Text>().text = BGM_OFF;
            }                
        } else {
            int saveData = 0;
            if(status == 1) {
                obj.transform.FindChild("Image/ToggleIconOff").transform.localScale = new Vector3(1, 1, 1);
                obj.transform.FindChild("Image/ToggleIconOn").transform.localScale = new Vector3(0, 0, 0);
                obj.transform.FindChild("Status").GetComponent<Text>().text = BGM_OFF;
                saveData = 0;
            } else {
                obj.transform.FindChild("Image/ToggleIconOn").transform.localScale = new Vector3(1, 1, 1);
                obj.transform.FindChild("Image/ToggleIconOff").transform.localScale = new Vector3(0, 0, 0);
                obj.transform.FindChild("Status").GetComponent<Text>().text = BGM_ON;
                saveData = 1;
            }
            SaveData.SaveBgmStatus(saveData);
        }
        // Runs on both paths, including the first call, after the saved status is current.
        GameManager.EnableBgm();
    }
}
