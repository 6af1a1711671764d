/*
 * Runs a name-entry dialog. On start it focuses the name field and opens the on-screen keyboard,
 * and the confirm button stays disabled while the trimmed text is empty. On click it saves the
 * trimmed name, destroys the dialog object and sets a tutorial flag.
 */
using UnityEngine;
using UnityEngine.UI;
using System;
using UniRx;
using UniRx.Triggers;

public class InputNameControl : MonoBehaviour
{
    private InputField mainInputField;
    string strPlayerName;

    private void Start()
    {
        // Starts disabled because the field begins empty; ValueChangeCheck enables it once the
        // trimmed text has a character.
        GameObject.Find("ChangeNameButton").GetComponent<Button>().enabled = false;
        Button b = GameObject.Find("ChangeNameButton").GetComponent<Button>();
        mainInputField = GameObject.Find("NameInputField").GetComponent<InputField>();
        mainInputField.Select();
        mainInputField.ActivateInputField();
        TouchScreenKeyboard.Open("");
        b.OnClickAsObservable()
            .Subscribe(_ =>
                {
                    SoundController objSECtr = GameObject.Find("objSE").GetComponent<SoundController>();
                    if ((objSECtr != null))
                    {
                        objSECtr.OtherEffect();
                    }
                    strPlayerName = mainInputField.text.Trim();
                    SaveData.SavePlayerName(strPlayerName);
                    Destroy(GameObject.Find("InputNameDialog"));

                    // Set only after the name has been saved, as the flag at index 8 of the shared
                    // tutorial step array.
                    TutorialScript.tutorSteps[8] = true;
                });

        mainInputField.onValueChange.AddListener((String a) =>
                {
                    ValueChangeCheck();
                });
    }

    public void ValueChangeCheck()
    {
        // Trimming means input of only spaces, such as "   ", has length 0 and keeps the button
        // disabled.
        strPlayerName = mainInputField.text.Trim();
        if (strPlayerName.Length == 0)
        {
            GameObject.Find("ChangeNameButton").GetComponent<Button>().enabled = false;
        }
        else
        {
            GameObject.Find("ChangeNameButton").GetComponent<Button>().enabled = true;
        }
    }
}
