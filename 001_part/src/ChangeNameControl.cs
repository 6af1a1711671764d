/*
 * Runs the rename dialog. The confirm button stays disabled until the trimmed input is non-empty.
 * Clicking it saves the name, closes the dialog and marks the matching tutorial step as done.
 */
using Firebase.Analytics;
using UniRx;
using UnityEngine;
using UnityEngine.UI;

public class ChangeNameControl : MonoBehaviour
{
    private InputField mainInputField;
    private string strCharaterName;

    private void Start()
    {
        // Disabled at start because the field begins empty; ValueChangeCheck enables it again once
        // text is typed.
        GameObject.Find("ChangeNameButton").GetComponent<Button>().enabled = false;

        GameObject.Find("CurrentName").GetComponent<Text>().text = "<size=24>今の名前：</size> " + SaveData.LoadPlayerName();

        var nameButton = GameObject.Find("ChangeNameButton").GetComponent<Button>();

        mainInputField = GameObject.Find("NameInputField").GetComponent<InputField>();
        mainInputField.Select();
        mainInputField.ActivateInputField();

        TouchScreenKeyboard.Open("");

        nameButton.OnClickAsObservable().Subscribe(_ =>
        {
            var seController = GameObject.Find("objSE").GetComponent<SoundController>();
            if (seController != null) seController.OtherEffect();

            // Trimmed again here so a name is saved without leading or trailing spaces.
            strCharaterName = mainInputField.text.Trim();
            SaveData.SavePlayerName(strCharaterName);
            Destroy(GameObject.Find("ChangeNameDialog"));

            // Recorded in the shared tutorial flag array at this step's enum index.
            TutorialScript.tutorSteps[(int)TutorialScript.TutorialStep.clickHintAndChangeNameButton] = true;
        });

        mainInputField.onValueChange.AddListener(a => { ValueChangeCheck(); });
    }

    public void ValueChangeCheck()
    {
        strCharaterName = mainInputField.text.Trim();

        // Example: input "  " trims to length 0 and keeps the button disabled, while " ab " trims
        // to "ab" and enables it.
        if (strCharaterName.Length == 0)
        {
            GameObject.Find("Panel/ChangeNameButton").GetComponent<Button>().enabled = false;
        }
        else
        {
            GameObject.Find("Panel/ChangeNameButton").GetComponent<Button>().enabled = true;
        }
    }
}
