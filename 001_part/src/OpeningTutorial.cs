/*
 * Runs a four-step opening tutorial on the first launch, or hides itself and starts background
 * music otherwise. Start chains four coroutines through UniRx, so each step begins only after the
 * previous one finishes. Each step swaps the background sprite, shows the shared tutorial prefab,
 * types a message with ShowLetterByLetter and rewires the bottom button. The shared stepCounter
 * advances on the second tap of a step, which ends that step's wait and stops its typing. The last
 * step clears the opening flag, starts the music and destroys this object.
 */
using System;
using System.Collections;
using System.Text.RegularExpressions;
using UnityEngine;
using UnityEngine.UI;
using UniRx;

/// <summary>
/// Script for controlling Tutorial before Entering Main Game
/// </summary>
public class OpeningTutorial : MonoBehaviour
{
    /// <summary>
    /// Indexed by stepCounter, so it needs at least four sprites, one per step.
    /// </summary>
    public Sprite[] openingSprites;

    /// <summary>
    /// Set by the first tap of a step, which stops typing and shows the full message; the next tap
    /// advances the step.
    /// </summary>
    private bool arrowTapped;
    /// <summary>
    /// Counts finished steps from 0 to 4; each step waits until it passes its own number, and
    /// typing coroutines compare against it to stop when the step changes.
    /// </summary>
    private int stepCounter;

    /// <summary>
    /// Every uppercase R in a message opens an orange colour tag and every uppercase E closes it,
    /// so these letters can never appear literally in tutorial text.
    /// </summary>
    private char markStart = 'R';
    private char markEnd = 'E';

    private string colorStart = "<color=#ff9c39ff>";
    private string colorEnd = "</color>";

    float SHOW_CHARACTER_DELAY = 0.1f; //shows letter by letter

    void Start()
    {
        Debug.Log("IsOpening " + SaveData.IsOpening());
        if (SaveData.IsOpening())
        {
            gameObject.transform.localScale = Vector3.one;
            //run full tutorial
            Observable.FromCoroutine(() => OpeningTutorial1())
                .SelectMany(() => OpeningTutorial2())
                .SelectMany(() => OpeningTutorial3())
                .SelectMany(() => OpeningTutorial4())
                .Subscribe();
        }else
        {
            gameObject.transform.localScale = Vector3.zero;
            BGMController soundCtrBGM = GameObject.Find("objBGM").GetComponent<BGMController>();
            soundCtrBGM.PlayBGMEffect();
        }
    }

    /// <summary>
    /// Displays texts letter by letter; delay between is set to SHOW_CHARACTER_DELAY
    /// disregard 'R' (markStart) and 'E' (markEnd) and instead of changing the color of that specific text
    /// </summary>
    /// <param name="message">Message.</param>
    IEnumerator ShowLetterByLetter(string message)
    {
        // Starts at 1 so the first frame shows one character. The loop never shows the whole
        // message; the write after it does, whether typing finished or a tap cut it short, unless
        // the step has already moved on to the next message.
        int index = 1;
        // Captures the step this typing belongs to, so text from a finished step never overwrites
        // the next step's message.
        int step = stepCounter;
        while (!arrowTapped && step == stepCounter && index < message.Length)
        {
            string temp = message.Substring(0, index);
            // When the newest character opens a colour run, the whole run up to its closing marker
            // is revealed at once, so the text never shows an unclosed colour tag.
            if (temp[temp.Length - 1] == markStart)
            {
                Debug.Log("markStart spotted");
                //keep adding letters until find the special marker for markEnd
                do
                {
                    index++;
                    temp = message.Substring(0, index);
                } while (temp[temp.Length - 1] != markEnd);
            }
            string formatted = FormatStringColor(temp);
            GameObject.Find("TutorialBottomText").GetComponent<Text>().text = formatted;
            index++;
            yield return new WaitForSeconds(SHOW_CHARACTER_DELAY);
        }
        if (step == stepCounter)
            GameObject.Find("TutorialBottomText").GetComponent<Text>().text = FormatStringColor(message);
    }

    /// <summary>
    /// Replaces each marker letter with its rich-text tag, and single letters are plain Regex
    /// patterns; e.g. "aRbEc" becomes "a" + colorStart + "b" + colorEnd + "c".
    /// </summary>
    string FormatStringColor(string temp)
    {
        string formatStart = Regex.Replace(temp, markStart.ToString(), colorStart);
        string formatEnd = Regex.Replace(formatStart, markEnd.ToString(), colorEnd);
        return formatEnd;
    }

    IEnumerator OpeningTutorial1()
    {
        
        // Reset for each step, so the first tap of this step only completes the text.
        arrowTapped = false;

        //update type of message
        string messageType = "OpeningTutorial";
        GetComponent<Image>().sprite = openingSprites[stepCounter];

        // Only the first step creates and names the prefab, so later steps can find it by that
        // name while it is scaled to zero.
        GameObject tutor = (GameObject)Instantiate(Resources.Load("Prefabs/" + messageType)); // 会話
        tutor.name = messageType;
        tutor.transform.SetParent(GameObject.Find("OverlayCanvas").transform, false);
        tutor.transform.SetAsLastSibling();

        Debug.Log("Ending message length: " + Constants.OPENING_TUTOR_MESSAGE1.Length);
        StartCoroutine(ShowLetterByLetter(Constants.OPENING_TUTOR_MESSAGE1));

        Button close = GameObject.Find("TutorialBottomButton").GetComponent<Button>();

        // Old listeners are cleared before this step's listener is added, so one tap never drives
        // two steps.
        close.onClick.RemoveAllListeners();
        close.onClick.AddListener(() =>
        {
            if (!arrowTapped)
            {
                arrowTapped = true;
                GameObject.Find("TutorialBottomText").GetComponent<Text>().text = FormatStringColor(Constants.OPENING_TUTOR_MESSAGE1);
            }
            else
            {
                //End tutorial, arrowTapped second time
                tutor.transform.localScale = Vector3.zero;
                // Advancing the counter releases the wait loop below and stops this step's typing
                // coroutine.
                stepCounter++;
                close.onClick.RemoveAllListeners();
            }
            AddSoundEffect();
        });

        //wait until button onclicklistener done
        while (stepCounter < 1)
        {
            yield return null;
        }
    }
    /// <summary>
    /// Follows step one's flow but reuses the existing prefab, making it visible again and moving
    /// it to the top of the overlay canvas.
    /// </summary>
    IEnumerator OpeningTutorial2()
    {
        arrowTapped = false;
        GetComponent<Image>().sprite = openingSprites[stepCounter];
             
        string messageType = "OpeningTutorial";
        GameObject tutor = GameObject.Find(messageType);
        tutor.transform.localScale = Vector3.one;

        tutor.transform.SetParent(GameObject.Find("OverlayCanvas").transform, false);
        tutor.transform.SetAsLastSibling();

        StartCoroutine(ShowLetterByLetter(Constants.OPENING_TUTOR_MESSAGE2));

        Button close = GameObject.Find("TutorialBottomButton").GetComponent<Button>();
        close.onClick.RemoveAllListeners();
        close.onClick.AddListener(() =>
        {
            if (!arrowTapped)
            {
                arrowTapped = true;
                GameObject.Find("TutorialBottomText").GetComponent<Text>().text = FormatStringColor(Constants.OPENING_TUTOR_MESSAGE2);
            }
            else
            {
                //End tutorial, arrowTapped second time
                tutor.transform.localScale = Vector3.zero;
                stepCounter++;
                close.onClick.RemoveAllListeners();
            }
            AddSoundEffect();
        });

        //wait until button onclicklistener done
        while (stepCounter < 2)
        {
            yield return null;
        }
    }

    IEnumerator OpeningTutorial3()
    {
        arrowTapped = false;

        GetComponent<Image>().sprite = openingSprites[stepCounter];

        string messageType = "OpeningTutorial";
        GameObject tutor = GameObject.Find(messageType);
        tutor.transform.localScale = Vector3.one;

        tutor.transform.SetParent(GameObject.Find("OverlayCanvas").transform, false);
        tutor.transform.SetAsLastSibling();

        StartCoroutine(ShowLetterByLetter(Constants.OPENING_TUTOR_MESSAGE3));
        Button close = GameObject.Find("TutorialBottomButton").GetComponent<Button>();
        close.onClick.RemoveAllListeners();
        close.onClick.AddListener(() =>
        {
            if (!arrowTapped)
            {
                arrowTapped = true;
                GameObject.Find("TutorialBottomText").GetComponent<Text>().text = FormatStringColor(Constants.OPENING_TUTOR_MESSAGE3);
            }
            else
            {
                //End tutorial, arrowTapped second time
                tutor.transform.localScale = Vector3.zero;
                stepCounter++;
                close.onClick.RemoveAllListeners();
            }
            AddSoundEffect();
        });

        //wait until button onclicklistener done
        while (stepCounter < 3)
        {
            yield return null;
        }
    }

    IEnumerator OpeningTutorial4()
    {
        arrowTapped = false;
        GetComponent<Image>().sprite = openingSprites[stepCounter];
        string messageType = "OpeningTutorial";
        GameObject tutor = GameObject.Find(messageType);
        tutor.transform.localScale = Vector3.one;

        tutor.transform.SetParent(GameObject.Find("OverlayCanvas").transform, false);
        tutor.transform.SetAsLastSibling();

        StartCoroutine(ShowLetterByLetter(Constants.OPENING_TUTOR_MESSAGE4));

        Button close = GameObject.Find("TutorialBottomButton").GetComponent<Button>();
        close.onClick.RemoveAllListeners();
        close.onClick.AddListener(() =>
        {
            if (!arrowTapped)
            {
                arrowTapped = true;
                GameObject.Find("TutorialBottomText").GetComponent<Text>().text = FormatStringColor(Constants.OPENING_TUTOR_MESSAGE4);
            }
            else
            {
                //End tutorial, arrowTapped second time
                tutor.transform.localScale = Vector3.zero;
                stepCounter++;
                close.onClick.RemoveAllListeners();
            }
            AddSoundEffect();
        });

        //wait until button onclicklistener done
        while (stepCounter < 4)
        {
            yield return null;
        }

        //end tutorial
        SaveData.SetOpening(false);
        BGMController soundCtrBGM = GameObject.Find("objBGM").GetComponent<BGMController>();
        soundCtrBGM.PlayBGMEffect();
        Destroy(gameObject);
    }

    /// <summary>
    /// Plays the shared effect sound when the sound controller component is present.
    /// </summary>
    private void AddSoundEffect()
    {
        SoundController soundCtrBGM = GameObject.Find("objSE").GetComponent<SoundController>();
        if (soundCtrBGM != null)
        {
            soundCtrBGM.OtherEffect();
        }
    }
}
