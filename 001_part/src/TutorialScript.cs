/*
 * Runs the first-run tutorial and the later ending sequence on the home screen, each as a fixed
 * chain of coroutines that UniRx runs one after another. Each step shows text in a shared
 * TutorialBottom speech bubble or points a shared TutorialArrow at a control, limits which buttons
 * work, then yields until a tap, a dialog appearing or closing, or a counter is reached. Tutorial
 * progress is saved in blocks through SaveData, and each step checks the stored block, so a
 * restarted first run skips the blocks it already finished. The static tutorSteps and endingSteps
 * flags, set from click listeners, are the handshake between UI taps and the waiting coroutines.
 * Steps find their objects by name, so the names of prefabs and scene objects must stay as they
 * are.
 */
using System;
using System.Collections;
using System.Numerics;
using UnityEngine;
using UnityEngine.UI;
using UniRx;

/// <summary>
/// Start prepares state and schedules StartTutorial; StartEnding is the public entry for the ending
/// chain, and the remaining members are steps of one of the two chains or helpers they share.
/// </summary>
public class TutorialScript : MonoBehaviour {
    /// <summary>
    /// Tutorial step flags indexed by step number; steps 4 to 31 use their own index, and a waiting
    /// step ends once its slot turns true. The array is static, so it is shared by every instance
    /// and survives while the app runs; Start replaces it on a first run.
    /// </summary>
    public static bool[] tutorSteps = new bool[32];
    /// <summary>
    /// The value 8 matches the tutorSteps slot that Tutorial8 waits on.
    /// </summary>
    public enum TutorialStep { clickHintAndChangeNameButton = 8 }
    public static bool showMenuClicked = false;

    /// <summary>
    /// Ending step flags, null until Ending1 allocates them; any ending step that runs first would
    /// fail on this null.
    /// </summary>
    public static bool[] endingSteps;

    /// <summary>
    /// Vertical scale of HomeCanvas, read once in Start; multiplying a RectTransform height in
    /// canvas units by it gives the height in world units for placing the arrow.
    /// </summary>
    float scale;
    /// <summary>
    /// Fraction of a button's height by which the arrow is raised above the button's centre.
    /// </summary>
    private float arrowDeltaPosition = 0.75f;

	void Start () {
        // On a first run the step flags and the like-tap counter start from zero, so Tutorial12's
        // count of ten taps always starts fresh on each launch.
        if (SaveData.IsFirstRun()) {
            tutorSteps = new bool[32];
            GameManager.likeButtonTapNum = 0;
            // Null means no named exception: every button except those whose names start with
            // "Tutorial" is switched off until a step opens one up.
            DisableAllButtonExcept(null);
        }

        // Needs an object named HomeCanvas in the scene; Find returns null otherwise and this line
        // throws.
        scale = GameObject.Find("HomeCanvas").transform.localScale.y;

        // Invoke looks the method up by name string, so renaming StartTutorial requires changing
        // this string too; the call happens 0.1 seconds after Start.
        Invoke("StartTutorial", 0.1f);
    }

    private void StartTutorial() {
        if (SaveData.IsFirstRun())
        {
            // Kept false from here until Tutorial24 sets it back to true.
            CharacterMoving.allowPlayingItem = false;

            // FromCoroutine is cold: each coroutine starts only when subscribed. It emits once
            // when the coroutine finishes, and SelectMany subscribes to the next observable on
            // that emission, so the steps run strictly in this order, each starting after the
            // previous one ends. Steps 9 and 13 have no coroutine. Subscribe with no handlers
            // starts the chain and ignores its result.
            Observable.FromCoroutine(Tutorial4)
                .SelectMany(Observable.FromCoroutine(Tutorial5))
                .SelectMany(Observable.FromCoroutine(Tutorial6))
                .SelectMany(Observable.FromCoroutine(Tutorial7))
                .SelectMany(Observable.FromCoroutine(Tutorial8))
                .SelectMany(Observable.FromCoroutine(Tutorial10))
                .SelectMany(Observable.FromCoroutine(Tutorial11))
                .SelectMany(Observable.FromCoroutine(Tutorial12))
                .SelectMany(Observable.FromCoroutine(Tutorial14))
                .SelectMany(Observable.FromCoroutine(Tutorial15))
                .SelectMany(Observable.FromCoroutine(Tutorial16))
                .SelectMany(Observable.FromCoroutine(Tutorial17))
                .SelectMany(Observable.FromCoroutine(Tutorial18))
                .SelectMany(Observable.FromCoroutine(Tutorial19))
                .SelectMany(Observable.FromCoroutine(Tutorial20))
                .SelectMany(Observable.FromCoroutine(Tutorial21))
                .SelectMany(Observable.FromCoroutine(Tutorial22))
                .SelectMany(Observable.FromCoroutine(Tutorial23))
                .SelectMany(Observable.FromCoroutine(Tutorial24))
                .SelectMany(Observable.FromCoroutine(Tutorial25))
                .SelectMany(Observable.FromCoroutine(Tutorial26))
                .SelectMany(Observable.FromCoroutine(Tutorial27))
				.SelectMany(Observable.FromCoroutine(Tutorial28))
				.SelectMany(Observable.FromCoroutine(Tutorial29))
                .SelectMany(Observable.FromCoroutine(Tutorial30))
                .SelectMany(Observable.FromCoroutine(Tutorial31))
                .Subscribe();
        }
        else
        {
            // Outside the first run no step restricts buttons, so all of them are turned on.
            EnableAllButton();
        }

        // Started in both branches; on a first run it does nothing because its own condition
        // requires that the first run is over.
        StartCoroutine(WelcomeMessage());
    }

    private IEnumerator WelcomeMessage()
    {
        // Shows the welcome only after the tutorial is finished and only when a new character is
        // flagged.
        if (!SaveData.IsFirstRun() && SaveData.IsNewCharacter())
        {
            DisableAllButtonExcept(null);
            var waiForUserTap = false;

            // The flag is cleared before the user taps, so the welcome appears once even if the
            // app closes while it is on screen.
            SaveData.setNewCharacter(false);

            string messageType = "TutorialBottom";
            GameObject tutor = (GameObject)Instantiate(Resources.Load("Prefabs/" + messageType));
            tutor.name = messageType;
            tutor.transform.SetParent(GameObject.Find("OverlayCanvas").transform, false);
            tutor.transform.SetAsLastSibling();


            // Created at zero scale and not shown by this method; it stays under HomeCanvas after
            // the bubble is destroyed.
            GameObject arrow = (GameObject)Instantiate(Resources.Load("Prefabs/TutorialArrow"));
            arrow.name = "TutorialArrow";
            arrow.transform.SetParent(GameObject.Find("HomeCanvas").transform, false);
            arrow.transform.SetAsLastSibling();
            arrow.transform.localScale = Vector3.zero;

            GameObject.Find("TutorialBottomText").GetComponent<Text>().text = Constants.WELCOME_MESSAGE;

            var close = GameObject.Find("TutorialBottomButton").GetComponent<Button>();
            close.onClick.RemoveAllListeners();
            // The bubble is destroyed here rather than hidden, unlike the tutorial steps which
            // only set its scale to zero; the ending later creates a fresh one.
            close.onClick.AddListener(()=>{
                Destroy(tutor);
                waiForUserTap = true;
                AddSoundEffect();
                EnableAllButton();
            });

            // Yields once per frame until the close listener sets the local flag captured by the
            // lambda.
            while (!waiForUserTap) {
                yield return null;
            }
        }
    }

    /// <summary>
    /// First step of block 0. The bubble and the arrow are created before the block check, so they
    /// exist by name for every later step even when a resumed run skips this block.
    /// </summary>
    IEnumerator Tutorial4() {
        DisableAllButtonExcept(null);

        string messageType = "TutorialBottom";
        GameObject tutor = (GameObject)Instantiate(Resources.Load("Prefabs/" + messageType));
        tutor.name = messageType;
        tutor.transform.SetParent(GameObject.Find("OverlayCanvas").transform, false);
        tutor.transform.SetAsLastSibling();

        GameObject arrow = (GameObject)Instantiate(Resources.Load("Prefabs/TutorialArrow"));
        arrow.name = "TutorialArrow";
        arrow.transform.SetParent(GameObject.Find("HomeCanvas").transform, false);
        arrow.transform.SetAsLastSibling();
        arrow.transform.localScale = Vector3.zero;

        // Block 0 covers steps 4 to 8; a stored value of 0 or below means none of them has been
        // completed.
        if (SaveData.LoadTutorialBlock() <= 0) {
            GameObject.Find("TutorialBottomText").GetComponent<Text>().text = Constants.TUTOR_MESSAGE4;

            var close = GameObject.Find("TutorialBottomButton").GetComponent<Button>();
            close.onClick.RemoveAllListeners();
            // RemoveAllListeners first keeps only this step's handler on the shared close button;
            // without it, earlier handlers would also fire and set their own flags again.
            close.onClick.AddListener(()=>{
                tutor.transform.localScale = Vector3.zero;
                tutorSteps[4] = true;
                AddSoundEffect();
            });

            // The bubble stays hidden at zero scale after the tap; the next step finds it by name
            // and scales it back to one.
            while (!tutorSteps[4]) {
                yield return null;
            }
        }
        else
        {
            // A skipped step still yields one frame, so FromCoroutine completes and the chain
            // moves on.
            yield return null;
        }
    }

    /// <summary>
    /// Reuses the bubble Tutorial4 created by finding it by name, then swaps its text and close
    /// handler; steps 6 and 7 follow the same pattern with their own message and flag index.
    /// </summary>
    IEnumerator Tutorial5()
    {
        if (SaveData.LoadTutorialBlock() <= 0) {
            string messageType = "TutorialBottom";
            GameObject tutor = GameObject.Find(messageType);
            tutor.transform.localScale = Vector3.one;
            GameObject.Find("TutorialBottomText").GetComponent<Text>().text = Constants.TUTOR_MESSAGE5;

            var close = GameObject.Find("TutorialBottomButton").GetComponent<Button>();
            close.onClick.RemoveAllListeners();
            close.onClick.AddListener(()=>{
                tutor.transform.localScale = Vector3.zero;
                tutorSteps[5] = true;
                AddSoundEffect();
            });

            while (!tutorSteps[5]) {
                yield return null;
            }
        }
        else
        {
            yield return null;
        }
    }

    /// <summary>
    /// Same pattern as Tutorial5, showing message 6 and waiting on flag 6.
    /// </summary>
    IEnumerator Tutorial6()
    {
        if (SaveData.LoadTutorialBlock() <= 0) {
            string messageType = "TutorialBottom";
            GameObject tutor = GameObject.Find(messageType);
            tutor.transform.localScale = Vector3.one;
            GameObject.Find("TutorialBottomText").GetComponent<Text>().text = Constants.TUTOR_MESSAGE6;

            var close = GameObject.Find("TutorialBottomButton").GetComponent<Button>();
            close.onClick.RemoveAllListeners();
            close.onClick.AddListener(()=>{
                tutor.transform.localScale = Vector3.zero;
                tutorSteps[6] = true;
                AddSoundEffect();
            });

            while (!tutorSteps[6]) {
                yield return null;
            }
        }
        else
        {
            yield return null;
        }
    }

    /// <summary>
    /// Same pattern as Tutorial5, showing message 7 and waiting on flag 7.
    /// </summary>
    IEnumerator Tutorial7()
    {
        if (SaveData.LoadTutorialBlock() <= 0) {
            string messageType = "TutorialBottom";
            GameObject tutor = GameObject.Find(messageType);
            tutor.transform.localScale = Vector3.one;
            GameObject.Find("TutorialBottomText").GetComponent<Text>().text = Constants.TUTOR_MESSAGE7;

            var close = GameObject.Find("TutorialBottomButton").GetComponent<Button>();
            close.onClick.RemoveAllListeners();
            close.onClick.AddListener(()=>{
                tutor.transform.localScale = Vector3.zero;
                tutorSteps[7] = true;
                AddSoundEffect();
            });

            while (!tutorSteps[7]) {
                yield return null;
            }
        }
        else
        {
            yield return null;
        }
    }

    /// <summary>
    /// Opens the name dialog from a prefab; this method does not set flag 8, so the wait lasts
    /// until something else writes that slot of the public static array.
    /// </summary>
    IEnumerator Tutorial8() {
        if (SaveData.LoadTutorialBlock() <= 0) {
            GameObject setname = (GameObject)Instantiate(Resources.Load("Prefabs/InputNameDialog"));
            setname.name = "InputNameDialog";
            setname.transform.SetParent(GameObject.Find("OverlayCanvas").transform, false);
            setname.transform.SetAsLastSibling();

            // The slot index equals TutorialStep.clickHintAndChangeNameButton.
            while (!tutorSteps[8]) {
                yield return null;
            }

            // Saving block 1 here is what makes Tutorial10, whose check runs only when it starts,
            // take its block-1 branch in the same session.
            SaveData.SaveTutorialBlock(1);
        }
        else
        {
            yield return null;
        }
    }

    /// <summary>
    /// First step of block 1, which covers steps 10 to 12.
    /// </summary>
    IEnumerator Tutorial10()
    {
        if (SaveData.LoadTutorialBlock() == 1) {
            GameObject arrow = GameObject.Find("TutorialArrow");
            // Copies the local position of the marker object Arrow10, then reparents with
            // worldPositionStays false, so that local position is kept relative to HomeCanvas.
            arrow.transform.localPosition = GameObject.Find("Arrow10").transform.localPosition;
            arrow.transform.localScale = Vector3.one;
            // The arrow's TutorialArrow component supplies the up and down sprites that steps
            // switch between.
            arrow.GetComponent<Image>().sprite = arrow.GetComponent<TutorialArrow>().up;
            arrow.transform.SetParent(GameObject.Find("HomeCanvas").transform, false);
            arrow.transform.SetAsLastSibling();

            string messageType = "TutorialBottom";
            GameObject tutor = GameObject.Find(messageType);
            tutor.transform.localScale = Vector3.one;
            GameObject.Find("TutorialBottomText").GetComponent<Text>().text = Constants.TUTOR_MESSAGE10;

            var close = GameObject.Find("TutorialBottomButton").GetComponent<Button>();
            close.onClick.RemoveAllListeners();
            close.onClick.AddListener(()=>{
                tutor.transform.localScale = Vector3.zero;
                tutorSteps[10] = true;
                AddSoundEffect();
            });

            while (!tutorSteps[10]) {
                yield return null;
            }
        }
        else
        {
            yield return null;
        }
    }

    /// <summary>
    /// Same pattern as Tutorial5 within block 1, showing message 11.
    /// </summary>
    IEnumerator Tutorial11()
    {
        if (SaveData.LoadTutorialBlock() == 1) {
            string messageType = "TutorialBottom";
            GameObject tutor = GameObject.Find(messageType);
            tutor.transform.localScale = Vector3.one;
            GameObject.Find("TutorialBottomText").GetComponent<Text>().text = Constants.TUTOR_MESSAGE11;

            var close = GameObject.Find("TutorialBottomButton").GetComponent<Button>();
            close.onClick.RemoveAllListeners();
            close.onClick.AddListener(()=>{
                tutor.transform.localScale = Vector3.zero;
                tutorSteps[11] = true;
                AddSoundEffect();
            });

            while (!tutorSteps[11]) {
                yield return null;
            }
        }
        else
        {
            yield return null;
        }
    }

    /// <summary>
    /// Shows message 12, then limits input to LikeButton, points the arrow at it and waits for ten
    /// like taps before saving block 2.
    /// </summary>
    IEnumerator Tutorial12()
    {
        if (SaveData.LoadTutorialBlock() == 1) {
            //例外のボタンをタップできないようにする
            DisableAllButtonExcept(null);
            GameObject arrow = GameObject.Find("TutorialArrow");
            arrow.transform.localScale = Vector3.zero;

            //チュートリアル開始時のα値を取得
            BigInteger heart = GameManager.GetHeartNum();

            string messageType = "TutorialBottom";
            GameObject tutor = GameObject.Find(messageType);
            tutor.transform.localScale = Vector3.one;
            GameObject.Find("TutorialBottomText").GetComponent<Text>().text = Constants.TUTOR_MESSAGE12;

            var close = GameObject.Find("TutorialBottomButton").GetComponent<Button>();
            close.onClick.RemoveAllListeners();
            close.onClick.AddListener(()=>{
                tutor.transform.localScale = Vector3.zero;
                tutorSteps[12] = true;
                AddSoundEffect();
            });

            while (!tutorSteps[12]) {
                yield return null;
            }
            // The close listener has already hidden the bubble; this repeats it once the wait is
            // over.
            tutor.transform.localScale = Vector3.zero;

            //LikeButtonをタップできるようにする
            DisableAllButtonExcept("LikeButton");

            // Reparenting happens before the world position is set, so the position below is not
            // altered by the parent change.
            arrow = GameObject.Find("TutorialArrow");
            arrow.transform.localScale = Vector3.one;
            arrow.GetComponent<Image>().sprite = arrow.GetComponent<TutorialArrow>().down;
            arrow.transform.SetParent(GameObject.Find("HomeCanvas").transform, false);
            arrow.transform.SetAsLastSibling();
            // World offset = rect height × canvas scale × 0.75; for example a 100-unit button on a
            // canvas scaled 0.01 puts the arrow 0.75 world units above the button's centre.
            arrow.transform.position = GameObject.Find("LikeButton").transform.position
                + new Vector3(0, GameObject.Find("LikeButton").GetComponent<RectTransform>().rect.height * scale * arrowDeltaPosition, 0);

            // The counter is reset to 0 in Start on a first run; the step ends when it reaches 10
            // or more.
            while (GameManager.likeButtonTapNum < 10) {
                yield return null;
            }

            //ボタンをタップ不可にする
            DisableAllButtonExcept(null);

            // Only saved after the ten taps, so an app closed mid-count repeats this whole block
            // on the next launch.
            SaveData.SaveTutorialBlock(2);
        }
        else
        {
            yield return null;
        }
    }

    /// <summary>
    /// First step of block 2, which covers steps 14 to 20 and walks through buying an item.
    /// </summary>
    IEnumerator Tutorial14()
    {
        if (SaveData.LoadTutorialBlock() == 2) {

            // Items and album are reset each time block 2 begins, including when a restarted first
            // run resumes here.
            GameManager.ResetItemsAndAlbum();
            ItemAnimationManager.InitItemState();

            GameObject arrow = GameObject.Find("TutorialArrow");
            arrow.transform.localScale = Vector3.zero;
            arrow.GetComponent<Image>().sprite = arrow.GetComponent<TutorialArrow>().down;

            string messageType = "TutorialBottom";
            GameObject tutor = GameObject.Find(messageType);
            tutor.transform.localScale = Vector3.one;
            GameObject.Find("TutorialBottomText").GetComponent<Text>().text = Constants.TUTOR_MESSAGE14;

            var close = GameObject.Find("TutorialBottomButton").GetComponent<Button>();
            close.onClick.RemoveAllListeners();
            close.onClick.AddListener(()=>{
                tutor.transform.localScale = Vector3.zero;
                tutorSteps[14] = true;
                AddSoundEffect();
            });

            while (!tutorSteps[14]) {
                yield return null;
            }
        }
        else
        {
            yield return null;
        }
    }

    /// <summary>
    /// Shows message 15 with only ShowMenu usable, then points the arrow at ShowMenu and waits for
    /// the menu image to become visible.
    /// </summary>
    IEnumerator Tutorial15()
    {
        if (SaveData.LoadTutorialBlock() == 2) {
            //ShowMenuボタンだけをタップできるようにする
            DisableAllButtonExcept("ShowMenu");

            //チュートリアル開始時のα値を取得
            BigInteger heart = GameManager.GetHeartNum();

            string messageType = "TutorialBottom";
            GameObject tutor = GameObject.Find(messageType);
            tutor.transform.localScale = Vector3.one;
            GameObject.Find("TutorialBottomText").GetComponent<Text>().text = Constants.TUTOR_MESSAGE15;

            var close = GameObject.Find("TutorialBottomButton").GetComponent<Button>();
            close.onClick.RemoveAllListeners();
            close.onClick.AddListener(()=>{
                tutor.transform.localScale = Vector3.zero;
                tutorSteps[15] = true;
                AddSoundEffect();
            });

            while (!tutorSteps[15]) {
                yield return null;
            }

            // The arrow is shown only after the bubble is closed.
            GameObject arrow = GameObject.Find("TutorialArrow");
            arrow.transform.localScale = Vector3.one;
            // The world position is set before SetParent; the arrow is already under HomeCanvas,
            // so reparenting to the same parent with worldPositionStays false leaves it in place.
            arrow.transform.position = GameObject.Find("ShowMenu").transform.position
                + new Vector3(0, GameObject.Find("ShowMenu").GetComponent<RectTransform>().rect.height * scale * arrowDeltaPosition, 0);
            arrow.transform.SetParent(GameObject.Find("HomeCanvas").transform, false);
            arrow.transform.SetAsLastSibling();

            // The wait ends once the ShowImage alpha is above 0.5; an alpha of exactly 0.5 still
            // waits.
            while (GameObject.Find("ShowImage").GetComponent<Image>().color.a <= 0.5) {
                yield return null;
            }
        }
        else
        {
            yield return null;
        }
    }

    /// <summary>
    /// Only BuyItemsButton works; the bubble is hidden and the step waits until an object named
    /// BuyingSellingDialog exists.
    /// </summary>
    IEnumerator Tutorial16()
    {
        if (SaveData.LoadTutorialBlock() == 2) {
            //BuyItemボタンだけをタップできるようにする
            DisableAllButtonExcept("BuyItemsButton");

            //チュートリアル開始時のα値を取得
            BigInteger heart = GameManager.GetHeartNum();

            GameObject arrow = GameObject.Find("TutorialArrow");
            // Unlike the other button targets, the full button height is used here, without the
            // 0.75 factor.
            arrow.transform.position = GameObject.Find("BuyItemsButton").transform.position
                + new Vector3(0, GameObject.Find("BuyItemsButton").GetComponent<RectTransform>().rect.height * scale, 0);
            arrow.transform.SetParent(GameObject.Find("HomeCanvas").transform, false);
            arrow.transform.SetAsLastSibling();

            string messageType = "TutorialBottom";
            GameObject tutor = GameObject.Find(messageType);
            tutor.transform.localScale = Vector3.zero;

            while (GameObject.Find("BuyingSellingDialog") == null) {
                yield return null;
            }
        }
        else
        {
            yield return null;
        }
    }

    /// <summary>
    /// Only Item0 works; the arrow moves into OverlayCanvas and the step ends once BuyItemDialog
    /// has been opened.
    /// </summary>
    IEnumerator Tutorial17()
    {
        if (SaveData.LoadTutorialBlock() == 2) {
            //1個目のItemボタンだけをタップできるようにする
            DisableAllButtonExcept("Item0");

            //チュートリアル開始時のα値を取得
            BigInteger heart = GameManager.GetHeartNum();

            GameObject arrow = GameObject.Find("TutorialArrow");
            arrow.transform.localPosition = GameObject.Find("Arrow17").transform.localPosition;
            // The local position taken from the Arrow17 marker is kept relative to OverlayCanvas,
            // since worldPositionStays is false.
            arrow.transform.SetParent(GameObject.Find("OverlayCanvas").transform, false);
            arrow.transform.SetAsLastSibling();

            string messageType = "TutorialBottom";
            GameObject tutor = GameObject.Find(messageType);
            tutor.transform.localScale = Vector3.zero;

            while (GameObject.Find("BuyItemDialog") == null) {
                yield return null;
            }
        }
        else
        {
            yield return null;
        }
    }

    /// <summary>
    /// Only ButtonPositive works; the step waits until BuyItemDialog no longer exists, that is
    /// until it is closed or destroyed.
    /// </summary>
    IEnumerator Tutorial18()
    {
        if (SaveData.LoadTutorialBlock() == 2) {
            //ButtonPositiveボタンをタップできるようにする
            DisableAllButtonExcept("ButtonPositive");

            GameObject arrow = GameObject.Find("TutorialArrow");
            arrow.transform.localPosition = GameObject.Find("Arrow18").transform.localPosition;
            arrow.transform.SetParent(GameObject.Find("OverlayCanvas").transform, false);
            arrow.transform.SetAsLastSibling();

            string messageType = "TutorialBottom";
            GameObject tutor = GameObject.Find(messageType);
            tutor.transform.localScale = Vector3.zero;

            while (GameObject.Find("BuyItemDialog") != null) {
                yield return null;
            }
        }
        else
        {
            yield return null;
        }
    }

    /// <summary>
    /// All buttons are locked and the arrow and bubble are hidden until BuySuccessDialog appears.
    /// </summary>
    IEnumerator Tutorial19()
    {
        if (SaveData.LoadTutorialBlock() == 2) {
            //ボタンをタップ不可にする
            DisableAllButtonExcept(null);

            GameObject arrow = GameObject.Find("TutorialArrow");
            arrow.transform.localScale = Vector3.zero;

            string messageType = "TutorialBottom";
            GameObject tutor = GameObject.Find(messageType);
            tutor.transform.localScale = Vector3.zero;

            while (GameObject.Find("BuySuccessDialog") == null) {
                yield return null;
            }
        }
        else
        {
            yield return null;
        }
    }

    /// <summary>
    /// Waits for the success dialog to go away, then saves block 3.
    /// </summary>
    IEnumerator Tutorial20()
    {
        if (SaveData.LoadTutorialBlock() == 2) {
            //「購入成功」ダイアログが閉じるのを待つ
            while (GameObject.Find("BuySuccessDialog") != null) {
                yield return null;
            }

            SaveData.SaveTutorialBlock(3);
        }
        else
        {
            yield return null;
        }
    }

    /// <summary>
    /// First step of block 3, which covers steps 21 to 26; it puts the up arrow back on HomeCanvas
    /// at the Arrow10 marker and shows message 21.
    /// </summary>
    IEnumerator Tutorial21()
    {
        if (SaveData.LoadTutorialBlock() == 3) {
            DisableAllButtonExcept(null);

            //チュートリアル開始時のα値を取得
            BigInteger heart = GameManager.GetHeartNum();

            GameObject arrow = GameObject.Find("TutorialArrow");
            arrow.GetComponent<Image>().sprite = arrow.GetComponent<TutorialArrow>().up;
            arrow.transform.localScale = Vector3.one;
            arrow.transform.localPosition = GameObject.Find("Arrow10").transform.localPosition;
            arrow.transform.SetParent(GameObject.Find("HomeCanvas").transform, false);
            arrow.transform.SetAsLastSibling();

            string messageType = "TutorialBottom";
            GameObject tutor = GameObject.Find(messageType);
            tutor.transform.localScale = Vector3.one;
            GameObject.Find("TutorialBottomText").GetComponent<Text>().text = Constants.TUTOR_MESSAGE21;

            var close = GameObject.Find("TutorialBottomButton").GetComponent<Button>();
            close.onClick.RemoveAllListeners();
            close.onClick.AddListener(()=>{
                tutor.transform.localScale = Vector3.zero;
                tutorSteps[21] = true;
                AddSoundEffect();
            });

            while (!tutorSteps[21]) {
                yield return null;
            }
        }
        else
        {
            yield return null;
        }
    }

    /// <summary>
    /// Hides the arrow and shows message 22 with the usual close-and-wait pattern.
    /// </summary>
    IEnumerator Tutorial22()
    {
        if (SaveData.LoadTutorialBlock() == 3) {
            GameObject arrow = GameObject.Find("TutorialArrow");
            arrow.transform.localScale = Vector3.zero;

            string messageType = "TutorialBottom";
            GameObject tutor = GameObject.Find(messageType);
            tutor.transform.localScale = Vector3.one;
            GameObject.Find("TutorialBottomText").GetComponent<Text>().text = Constants.TUTOR_MESSAGE22;

            var close = GameObject.Find("TutorialBottomButton").GetComponent<Button>();
            close.onClick.RemoveAllListeners();
            close.onClick.AddListener(()=>{
                tutor.transform.localScale = Vector3.zero;
                tutorSteps[22] = true;
                AddSoundEffect();
            });

            while (!tutorSteps[22]) {
                yield return null;
            }
        }
        else
        {
            yield return null;
        }
    }

    //タップ誘導
    IEnumerator Tutorial23()
    {
        // Same close-and-wait pattern, showing message 23.
        if (SaveData.LoadTutorialBlock() == 3) {
            string messageType = "TutorialBottom";
            GameObject tutor = GameObject.Find(messageType);
            tutor.transform.localScale = Vector3.one;
            GameObject.Find("TutorialBottomText").GetComponent<Text>().text = Constants.TUTOR_MESSAGE23;

            var close = GameObject.Find("TutorialBottomButton").GetComponent<Button>();
            close.onClick.RemoveAllListeners();
            close.onClick.AddListener(()=>{
                tutor.transform.localScale = Vector3.zero;
                tutorSteps[23] = true;
                AddSoundEffect();
            });

            while (!tutorSteps[23]) {
                yield return null;
            }
        }
        else
        {
            yield return null;
        }
    }

    //おもちの元気度を増やす
    IEnumerator Tutorial24()
    {
        // Turns item play back on and waits for tutorSteps[24], which the close button here does
        // not set.
        if (SaveData.LoadTutorialBlock() == 3) {
            CharacterMoving.allowPlayingItem = true;

            string messageType = "TutorialBottom";
            GameObject tutor = GameObject.Find(messageType);
            // Renames and reparents the same bubble object found by name, moving it to the top of
            // OverlayCanvas.
            tutor.name = messageType;
            tutor.transform.SetParent(GameObject.Find("OverlayCanvas").transform, false);
            tutor.transform.SetAsLastSibling();
            tutor.transform.localScale = Vector3.one;
            GameObject.Find("TutorialBottomText").GetComponent<Text>().text = Constants.TUTOR_MESSAGE24;

            var close = GameObject.Find("TutorialBottomButton").GetComponent<Button>();
            close.onClick.RemoveAllListeners();
            // This listener only hides the bubble and plays a sound; it sets no step flag, so a
            // tap does not end this step.
            close.onClick.AddListener(()=>{
                tutor.transform.localScale = Vector3.zero;
                AddSoundEffect();
            });

            // Sets the character's threshold to 1 for this step; Tutorial25 sets it to 1000
            // afterwards.
            GameObject.Find("Character").GetComponent<CharacterMoving>().SetMaxThreshold(1);
            // Cleared just before the wait, so a value left from an earlier session cannot end the
            // step early; this method never sets it to true.
            tutorSteps[24] = false;

            while (!tutorSteps[24]) {
                yield return null;
            }

            // Fires the close handler from code once the flag is set, hiding the bubble and
            // playing the sound as if it were tapped.
            close.onClick.Invoke();
            // Stays true until Tutorial25 clears it after the screenshot.
            CharacterMoving.keepPlaying = true;

            //親愛度が増えるまで待つ
            yield return new WaitForSeconds(3.0f);
        }
        else
        {
            yield return null;
        }
    }

    //ボタンをタップさせる
    IEnumerator Tutorial25()
    {
        // Shows message 25, then allows only the screenshot button and waits until the album
        // dialog appears.
        if (SaveData.LoadTutorialBlock() == 3) {
            DisableAllButtonExcept(null);

            string messageType = "TutorialBottom";
            GameObject tutor = GameObject.Find(messageType);
            tutor.transform.localScale = Vector3.one;
            GameObject.Find("TutorialBottomText").GetComponent<Text>().text = Constants.TUTOR_MESSAGE25;

            var close = GameObject.Find("TutorialBottomButton").GetComponent<Button>();
            close.onClick.RemoveAllListeners();
            close.onClick.AddListener(()=>{
                tutor.transform.localScale = Vector3.zero;
                tutorSteps[25] = true;
                AddSoundEffect();
            });

            while (!tutorSteps[25]) {
                yield return null;
            }

            // EnableAllButton also switches on any Tutorial-prefixed buttons, which
            // DisableAllButtonExcept leaves alone, before everything but ScreenshotButton is
            // switched off again.
            EnableAllButton();
            DisableAllButtonExcept("ScreenshotButton");

            // Set only for the tutorial screenshot and cleared right after the album dialog
            // appears.
            GameObject.Find("ScreenshotButton").GetComponent<ScreenshotButton>().showAlbum = true;

            GameObject arrow = GameObject.Find("TutorialArrow");
            arrow.GetComponent<Image>().sprite = arrow.GetComponent<TutorialArrow>().down;
            arrow.transform.localScale = Vector3.one;
            arrow.transform.position = GameObject.Find("ScreenshotButton").transform.position
                + new Vector3(0, GameObject.Find("ScreenshotButton").GetComponent<RectTransform>().rect.height * scale * arrowDeltaPosition, 0);
            arrow.transform.SetParent(GameObject.Find("HomeCanvas").transform, false);
            arrow.transform.SetAsLastSibling();

            while (GameObject.Find("AddedToAlbumDialog") == null) {
                yield return null;
            }

            // After the screenshot the character settings from Tutorial24 are set back:
            // keepPlaying off and the threshold at 1000.
            CharacterMoving.keepPlaying = false;
            GameObject.Find("ScreenshotButton").GetComponent<ScreenshotButton>().showAlbum = false;

            GameObject.Find("Character").GetComponent<CharacterMoving>().SetMaxThreshold(1000);

            // Disables the ScreenshotButton script component, not its Button component.
            GameObject.Find("ScreenshotButton").GetComponent<ScreenshotButton>().enabled = false;
        }
        else
        {
            yield return null;
        }
    }

    //ボタンタップ後処理
    IEnumerator Tutorial26()
    {
        // Hides the bubble, waits for the album dialog to close, locks all buttons and saves block
        // 4.
        if (SaveData.LoadTutorialBlock() == 3) {
            string messageType = "TutorialBottom";
            GameObject tutor = GameObject.Find(messageType);
            tutor.transform.localScale = Vector3.zero;

            while (GameObject.Find("AddedToAlbumDialog") != null) {
                yield return null;
            }

            DisableAllButtonExcept(null);
            SaveData.SaveTutorialBlock(4);
        }
        else
        {
            yield return null;
        }
    }

    //おもちの吹き出し誘導
    IEnumerator Tutorial27()
    {
        // First step of block 4, which covers steps 27 to 31; it hides the arrow and shows message
        // 27.
        if (SaveData.LoadTutorialBlock() == 4) {
            string messageType = "TutorialBottom";
            GameObject tutor = GameObject.Find(messageType);
            tutor.transform.localScale = Vector3.one;
            GameObject.Find("TutorialArrow").transform.localScale = Vector3.zero;
            GameObject.Find("TutorialBottomText").GetComponent<Text>().text = Constants.TUTOR_MESSAGE27;

            var close = GameObject.Find("TutorialBottomButton").GetComponent<Button>();
            close.onClick.RemoveAllListeners();
            close.onClick.AddListener(()=>{
                tutor.transform.localScale = Vector3.zero;
                tutorSteps[27] = true;
                AddSoundEffect();
            });

            while (!tutorSteps[27]) {
                yield return null;
            }
        }
        else
        {
            yield return null;
        }
    }

    //コレクタブルボタン誘導
    IEnumerator Tutorial28()
    {
        // Same close-and-wait pattern, showing message 28.
        if (SaveData.LoadTutorialBlock() == 4) {
            string messageType = "TutorialBottom";
            GameObject tutor = GameObject.Find(messageType);
            tutor.transform.localScale = Vector3.one;
            GameObject.Find("TutorialBottomText").GetComponent<Text>().text = Constants.TUTOR_MESSAGE28;

            var close = GameObject.Find("TutorialBottomButton").GetComponent<Button>();
            close.onClick.RemoveAllListeners();
            close.onClick.AddListener(()=>{
                tutor.transform.localScale = Vector3.zero;
                tutorSteps[28] = true;
                AddSoundEffect();
            });

            while (!tutorSteps[28]) {
                yield return null;
            }
        }
        else
        {
            yield return null;
        }
    }

    //アイテムボタン誘導
    IEnumerator Tutorial29()
    {
        // Same close-and-wait pattern, showing message 29.
        if (SaveData.LoadTutorialBlock() == 4) {
            string messageType = "TutorialBottom";
            GameObject tutor = GameObject.Find(messageType);
            tutor.transform.localScale = Vector3.one;
            GameObject.Find("TutorialBottomText").GetComponent<Text>().text = Constants.TUTOR_MESSAGE29;

            var close = GameObject.Find("TutorialBottomButton").GetComponent<Button>();
            close.onClick.RemoveAllListeners();
            close.onClick.AddListener(()=>{
                tutor.transform.localScale = Vector3.zero;
                tutorSteps[29] = true;
                AddSoundEffect();
            });

            while (!tutorSteps[29]) {
                yield return null;
            }
        }
        else
        {
            yield return null;
        }
    }

    //ランプ誘導
    IEnumerator Tutorial30()
    {
        // Same close-and-wait pattern, showing message 30.
        if (SaveData.LoadTutorialBlock() == 4) {
            string messageType = "TutorialBottom";
            GameObject tutor = GameObject.Find(messageType);
            tutor.transform.localScale = Vector3.one;
            GameObject.Find("TutorialBottomText").GetComponent<Text>().text = Constants.TUTOR_MESSAGE30;

            var close = GameObject.Find("TutorialBottomButton").GetComponent<Button>();
            close.onClick.RemoveAllListeners();
            close.onClick.AddListener(()=>{
                tutor.transform.localScale = Vector3.zero;
                tutorSteps[30] = true;
                AddSoundEffect();
            });

            while (!tutorSteps[30]) {
                yield return null;
            }
        }
    }

    /// <summary>
    /// Ends the tutorial: removes the bubble and arrow, grants the heart bonus, turns every button
    /// on and saves block 5, after which no tutorial block condition matches.
    /// </summary>
    IEnumerator Tutorial31()
    {
        if (SaveData.LoadTutorialBlock() == 4) {
            string messageType = "TutorialBottom";
            GameObject tutor = GameObject.Find(messageType);
            // Destroyed rather than hidden, so any later sequence must instantiate its own bubble
            // and arrow.
            Destroy(tutor);

            Destroy(GameObject.Find("TutorialArrow"));

            var objSECtr = GameObject.Find("objSE").GetComponent<SoundController>();
            if (objSECtr != null) {
                objSECtr.UnlockEffect();
            }

            GameObject heart = (GameObject)Instantiate(Resources.Load("Prefabs/HeartBonusDialog"));
            heart.name = "HeartBonusDialog";
            heart.transform.SetParent(GameObject.Find("OverlayCanvas").transform, false);
            heart.transform.SetAsLastSibling();

            // Adds 300 hearts, using BigInteger like the other heart amounts.
            GameManager.AddHeartNum(new BigInteger(300));

            EnableAllButton();
            // Clearing the first-run flag means the next launch skips the tutorial chain and takes
            // the EnableAllButton branch in StartTutorial.
            SaveData.setFirstRun(false);
            SaveData.SaveTutorialBlock(5);

            // Logs a Firebase Analytics event with no parameters.
            Firebase.Analytics.FirebaseAnalytics.LogEvent("BONUS_TUTORIAL_COUNT");

            TimeUtil.SaveFirstTimePlaying(DateTime.Now);
            // Cleared so that WelcomeMessage does not show for the starting character on the next
            // launch.
            SaveData.setNewCharacter(false);
            yield return null;
        }
        else
        {
            yield return null;
        }
    }
    /// <summary>
    /// Sets Button.enabled on each active Button found: every button is disabled unless its name
    /// equals name or starts with "Tutorial", and each button named name is then enabled.
    /// Tutorial-prefixed buttons are never switched off, which keeps the bubble's close button
    /// usable while everything else is locked. With null, no button is turned on.
    /// </summary>
    public static void DisableAllButtonExcept(string name) {
        foreach (UnityEngine.Object obj in GameObject.FindObjectsOfType(typeof(Button))) {
            // The name check runs first, so the target is skipped here and turned on by the next
            // condition; several buttons sharing the name are all enabled.
            if ((name == null || !obj.name.Equals(name)) && !obj.name.StartsWith("Tutorial")) {
                (obj as Button).enabled = false;
            }
            if (name != null && obj.name.Equals(name)) {
                (obj as Button).enabled = true;
            }
        }
    }

    /// <summary>
    /// Turns on every active Button, including the Tutorial-prefixed ones that
    /// DisableAllButtonExcept never changes.
    /// </summary>
    public static void EnableAllButton() {
        foreach (UnityEngine.Object obj in GameObject.FindObjectsOfType(typeof(Button))) {
            (obj as Button).enabled = true;
        }
    }

    /// <summary>
    /// Public entry for the ending chain; each call builds and subscribes a new sequence of Ending1
    /// to Ending15 that runs in order, as in StartTutorial.
    /// </summary>
    public void StartEnding() {
        // The ending never starts during the first run.
        if (SaveData.IsFirstRun()) {
            return;
        }

        //エンディング誘導スタート
        Observable.FromCoroutine(Ending1)
            .SelectMany(Observable.FromCoroutine(Ending2))
            .SelectMany(Observable.FromCoroutine(Ending3))
            .SelectMany(Observable.FromCoroutine(Ending4))
            .SelectMany(Observable.FromCoroutine(Ending5))
            .SelectMany(Observable.FromCoroutine(Ending6))
            .SelectMany(Observable.FromCoroutine(Ending7))
            .SelectMany(Observable.FromCoroutine(Ending8))
            .SelectMany(Observable.FromCoroutine(Ending9))
            .SelectMany(Observable.FromCoroutine(Ending10))
            .SelectMany(Observable.FromCoroutine(Ending11))
            .SelectMany(Observable.FromCoroutine(Ending12))
            .SelectMany(Observable.FromCoroutine(Ending13))
            .SelectMany(Observable.FromCoroutine(Ending14))
            .SelectMany(Observable.FromCoroutine(Ending15))
            .Subscribe();
    }
    //エンディング始まり(画面外にすでに出している吹き出しメニューを閉じる)
    IEnumerator Ending1()
    {
        // Set at once, so GameManager starts no second ending while this one waits.
        GameManager.isEnding = true;

        // Waits until OverlayCanvas has at most one child before taking over the screen.
        var overlay = GameObject.Find("OverlayCanvas").transform;
        while (overlay.childCount > 1) {
            yield return null;
        }

        GameObject.Find("BottomMenu").GetComponent<BottomMenuControl>().CloseMenuNoSound();

        var objBGMCtr = GameObject.Find("objBGM").GetComponent<BGMController>();
        if (objBGMCtr != null) {
            objBGMCtr.setEndingBGM();
        }

        // Seventeen slots so the ending can index flags 1 to 16 directly by step number; slot 0 is
        // not used.
        endingSteps = new bool[17];
        DisableAllButtonExcept(null);

        // The character moves to the centre and all buttons except Tutorial-prefixed ones are
        // locked before the first ending message appears.
        GameObject.Find("Character").GetComponent<CharacterMoving>().MoveToCenter();

        string messageType = "TutorialBottom";
        // A fresh bubble is instantiated, since Tutorial31 and WelcomeMessage both destroy theirs.
        GameObject tutor = (GameObject)Instantiate(Resources.Load("Prefabs/" + messageType));
        tutor.name = messageType;
        tutor.transform.SetParent(GameObject.Find("OverlayCanvas").transform, false);
        tutor.transform.SetAsLastSibling();

        // The message text depends on the active character; see GetEndingMessage.
        GameObject.Find("TutorialBottomText").GetComponent<Text>().text = GetEndingMessage(1);

        var close = GameObject.Find("TutorialBottomButton").GetComponent<Button>();
        close.onClick.RemoveAllListeners();
        close.onClick.AddListener(()=>{
            tutor.transform.localScale = Vector3.zero;
            endingSteps[1] = true;
            AddSoundEffect();
        });

        while (!endingSteps[1]) {
            yield return null;
        }

        // After the first tap the character jumps with its sound effect, and the chain pauses two
        // seconds before Ending2.
        GameObject.Find("Character").GetComponent<CharacterMoving>().CallJumping();

        var objSECtr = GameObject.Find("objSE").GetComponent<SoundController>();
        if (objSECtr != null) {
            objSECtr.CharacterEffect();
        }

        yield return new WaitForSeconds(2.0f);
    }

    /// <summary>
    /// Shows the bubble again with message 2 and waits for its tap; Ending3 to Ending7 repeat this
    /// with their own index.
    /// </summary>
    IEnumerator Ending2()
    {
        string messageType = "TutorialBottom";
        GameObject tutor = GameObject.Find(messageType);
        tutor.transform.localScale = Vector3.one;
        GameObject.Find("TutorialBottomText").GetComponent<Text>().text = GetEndingMessage(2);

        var close = GameObject.Find("TutorialBottomButton").GetComponent<Button>();
        close.onClick.RemoveAllListeners();
        close.onClick.AddListener(()=>{
            tutor.transform.localScale = Vector3.zero;
            endingSteps[2] = true;
            AddSoundEffect();
        });

        while (!endingSteps[2]) {
            yield return null;
        }
    }

    /// <summary>
    /// Same pattern as Ending2, with message and flag 3.
    /// </summary>
    IEnumerator Ending3()
    {
        string messageType = "TutorialBottom";
        GameObject tutor = GameObject.Find(messageType);
        tutor.transform.localScale = Vector3.one;
        GameObject.Find("TutorialBottomText").GetComponent<Text>().text = GetEndingMessage(3);

        var close = GameObject.Find("TutorialBottomButton").GetComponent<Button>();
        close.onClick.RemoveAllListeners();
        close.onClick.AddListener(()=>{
            tutor.transform.localScale = Vector3.zero;
            endingSteps[3] = true;
            AddSoundEffect();
        });

        while (!endingSteps[3]) {
            yield return null;
        }
    }

    /// <summary>
    /// Same pattern as Ending2, with message and flag 4.
    /// </summary>
    IEnumerator Ending4()
    {
        string messageType = "TutorialBottom";
        GameObject tutor = GameObject.Find(messageType);
        tutor.transform.localScale = Vector3.one;
        GameObject.Find("TutorialBottomText").GetComponent<Text>().text = GetEndingMessage(4);

        var close = GameObject.Find("TutorialBottomButton").GetComponent<Button>();
        close.onClick.RemoveAllListeners();
        close.onClick.AddListener(()=>{
            tutor.transform.localScale = Vector3.zero;
            endingSteps[4] = true;
            AddSoundEffect();
        });

        while (!endingSteps[4]) {
            yield return null;
        }
    }

    /// <summary>
    /// Same pattern as Ending2, with message and flag 5.
    /// </summary>
    IEnumerator Ending5()
    {
        string messageType = "TutorialBottom";
        GameObject tutor = GameObject.Find(messageType);
        tutor.transform.localScale = Vector3.one;
        GameObject.Find("TutorialBottomText").GetComponent<Text>().text = GetEndingMessage(5);

        var close = GameObject.Find("TutorialBottomButton").GetComponent<Button>();
        close.onClick.RemoveAllListeners();
        close.onClick.AddListener(()=>{
            tutor.transform.localScale = Vector3.zero;
            endingSteps[5] = true;
            AddSoundEffect();
        });

        while (!endingSteps[5]) {
            yield return null;
        }
    }

    /// <summary>
    /// Same pattern as Ending2, with message and flag 6.
    /// </summary>
    IEnumerator Ending6()
    {
        string messageType = "TutorialBottom";
        GameObject tutor = GameObject.Find(messageType);
        tutor.transform.localScale = Vector3.one;
        GameObject.Find("TutorialBottomText").GetComponent<Text>().text = GetEndingMessage(6);

        var close = GameObject.Find("TutorialBottomButton").GetComponent<Button>();
        close.onClick.RemoveAllListeners();
        close.onClick.AddListener(()=>{
            tutor.transform.localScale = Vector3.zero;
            endingSteps[6] = true;
            AddSoundEffect();
        });

        while (!endingSteps[6]) {
            yield return null;
        }
    }

    /// <summary>
    /// Same pattern as Ending2, with message and flag 7.
    /// </summary>
    IEnumerator Ending7()
    {
        string messageType = "TutorialBottom";
        GameObject tutor = GameObject.Find(messageType);
        tutor.transform.localScale = Vector3.one;
        GameObject.Find("TutorialBottomText").GetComponent<Text>().text = GetEndingMessage(7);

        var close = GameObject.Find("TutorialBottomButton").GetComponent<Button>();
        close.onClick.RemoveAllListeners();
        close.onClick.AddListener(()=>{
            tutor.transform.localScale = Vector3.zero;
            endingSteps[7] = true;
            AddSoundEffect();
        });

        while (!endingSteps[7]) {
            yield return null;
        }
    }

    /// <summary>
    /// Same pattern as Ending2 with index 8, followed by a two-second pause.
    /// </summary>
    IEnumerator Ending8()
    {
        string messageType = "TutorialBottom";
        GameObject tutor = GameObject.Find(messageType);
        tutor.transform.localScale = Vector3.one;
        GameObject.Find("TutorialBottomText").GetComponent<Text>().text = GetEndingMessage(8);

        var close = GameObject.Find("TutorialBottomButton").GetComponent<Button>();
        close.onClick.RemoveAllListeners();
        close.onClick.AddListener(()=>{
            tutor.transform.localScale = Vector3.zero;
            endingSteps[8] = true;
            AddSoundEffect();
        });

        while (!endingSteps[8]) {
            yield return null;
        }

        yield return new WaitForSeconds(2.0f);
    }

    /// <summary>
    /// Same pattern with index 9; after the tap the character jumps with its sound, as in Ending1,
    /// and the chain waits two seconds.
    /// </summary>
    IEnumerator Ending9()
    {
        string messageType = "TutorialBottom";
        GameObject tutor = GameObject.Find(messageType);
        tutor.transform.localScale = Vector3.one;
        GameObject.Find("TutorialBottomText").GetComponent<Text>().text = GetEndingMessage(9);

        var close = GameObject.Find("TutorialBottomButton").GetComponent<Button>();
        close.onClick.RemoveAllListeners();
        close.onClick.AddListener(()=>{
            tutor.transform.localScale = Vector3.zero;
            endingSteps[9] = true;
            AddSoundEffect();
        });

        while (!endingSteps[9]) {
            yield return null;
        }

        GameObject.Find("Character").GetComponent<CharacterMoving>().CallJumping();

        var objSECtr = GameObject.Find("objSE").GetComponent<SoundController>();
        if (objSECtr != null) {
            objSECtr.CharacterEffect();
        }

        yield return new WaitForSeconds(2.0f);
    }

    /// <summary>
    /// Allows only the screenshot button, points a newly created arrow at it and waits until the
    /// album dialog appears. No close handler is set for message 10; the bubble's close button
    /// keeps Ending9's handler.
    /// </summary>
    IEnumerator Ending10()
    {
        DisableAllButtonExcept("ScreenshotButton");

        // A new arrow is created because Tutorial31 destroyed the tutorial one; this one is
        // destroyed again at the end of this step.
        GameObject arrow = (GameObject)Instantiate(Resources.Load("Prefabs/TutorialArrow"));
        arrow.name = "TutorialArrow";
        arrow.GetComponent<Image>().sprite = arrow.GetComponent<TutorialArrow>().down;
        arrow.transform.SetParent(GameObject.Find("HomeCanvas").transform, false);
        arrow.transform.SetAsLastSibling();
        arrow.transform.localScale = Vector3.one;
        arrow.transform.position = GameObject.Find("ScreenshotButton").transform.position
            + new Vector3(0, GameObject.Find("ScreenshotButton").GetComponent<RectTransform>().rect.height * scale * arrowDeltaPosition, 0);

        // Set only while this screenshot is pending and cleared as soon as the album dialog
        // appears.
        GameObject.Find("ScreenshotButton").GetComponent<ScreenshotButton>().addBreakupAlbum = true;

        string messageType = "TutorialBottom";
        GameObject tutor = GameObject.Find(messageType);
        tutor.transform.localScale = Vector3.one;
        GameObject.Find("TutorialBottomText").GetComponent<Text>().text = GetEndingMessage(10);

        while (GameObject.Find("AddedToAlbumDialog") == null) {
            yield return null;
        }

        GameObject.Find("ScreenshotButton").GetComponent<ScreenshotButton>().addBreakupAlbum = false;
        // Disables the Button component itself; Ending14 disables it again.
        GameObject.Find("ScreenshotButton").GetComponent<Button>().enabled = false;

        Destroy(arrow);
    }

    /// <summary>
    /// Hides the bubble and waits for the album dialog to close before locking all buttons again.
    /// </summary>
    IEnumerator Ending11()
    {
        string messageType = "TutorialBottom";
        GameObject tutor = GameObject.Find(messageType);
        tutor.transform.localScale = Vector3.zero;

        while (GameObject.Find("AddedToAlbumDialog") != null) {
            yield return null;
        }

        DisableAllButtonExcept(null);
    }

    /// <summary>
    /// Same pattern as Ending2, with message and flag 12.
    /// </summary>
    IEnumerator Ending12()
    {
        string messageType = "TutorialBottom";
        GameObject tutor = GameObject.Find(messageType);
        tutor.transform.localScale = Vector3.one;
        GameObject.Find("TutorialBottomText").GetComponent<Text>().text = GetEndingMessage(12);

        var close = GameObject.Find("TutorialBottomButton").GetComponent<Button>();
        close.onClick.RemoveAllListeners();
        close.onClick.AddListener(()=>{
            tutor.transform.localScale = Vector3.zero;
            endingSteps[12] = true;
            AddSoundEffect();
        });

        while (!endingSteps[12]) {
            yield return null;
        }
    }

    /// <summary>
    /// Same pattern as Ending2, with message and flag 13.
    /// </summary>
    IEnumerator Ending13()
    {
        string messageType = "TutorialBottom";
        GameObject tutor = GameObject.Find(messageType);
        tutor.transform.localScale = Vector3.one;
        GameObject.Find("TutorialBottomText").GetComponent<Text>().text = GetEndingMessage(13);

        var close = GameObject.Find("TutorialBottomButton").GetComponent<Button>();
        close.onClick.RemoveAllListeners();
        close.onClick.AddListener(()=>{
            tutor.transform.localScale = Vector3.zero;
            endingSteps[13] = true;
            AddSoundEffect();
        });

        while (!endingSteps[13]) {
            yield return null;
        }
    }

    /// <summary>
    /// Walks the character to RightPoint while its movement animation runs, then stops its
    /// coroutines and destroys it.
    /// </summary>
    IEnumerator Ending14() {
        DisableAllButtonExcept(null);

        Transform character = GameObject.Find("Character").transform;
        GameObject destination = GameObject.Find("RightPoint");

        Rigidbody2D rigid = character.gameObject.GetComponent<Rigidbody2D>();
        // The animation coroutine is started on this component with the destination object.
        StartCoroutine(character.gameObject.GetComponent<CharacterMoving>().AnimateWhileMoving(destination));
        GameObject.Find("ScreenshotButton").GetComponent<Button>().enabled = false;

        // Uses squared distance, so CharacterMoving.deltaPosition is compared against the square
        // of the remaining distance.
        float distance = (character.position - destination.transform.position).sqrMagnitude;
        while (distance >= CharacterMoving.deltaPosition) {
            // Step per frame = canvas scale × inverseMoveTime × frame time; for example 0.01 × 50
            // × 0.02 s moves 0.01 world units. MoveTowards never overshoots, so the loop ends once
            // the squared distance drops below the threshold.
            Vector2 newPosition = Vector2.MoveTowards(character.position,
                destination.transform.position,
                scale * CharacterMoving.inverseMoveTime * Time.deltaTime);

            // Moving through Rigidbody2D.MovePosition rather than setting the transform keeps the
            // movement inside the physics step.
            rigid.MovePosition(newPosition);
            distance = (character.position - destination.transform.position).sqrMagnitude;

            yield return null;
        }

        // Destroys the character object once it has reached RightPoint.
        character.gameObject.GetComponent<CharacterMoving>().StopAllCoroutines();
        Destroy(character.gameObject);
    }

    /// <summary>
    /// Uses one bubble for two messages: the first tap swaps in message 16 and the second closes
    /// the ending.
    /// </summary>
    IEnumerator Ending15()
    {
        string messageType = "TutorialBottom";
        GameObject tutor = GameObject.Find(messageType);
        tutor.transform.localScale = Vector3.one;
        GameObject.Find("TutorialBottomText").GetComponent<Text>().text = GetEndingMessage(15);

        var close = GameObject.Find("TutorialBottomButton").GetComponent<Button>();
        close.onClick.RemoveAllListeners();
        // This first handler leaves the bubble visible, so message 16 appears in the same bubble.
        close.onClick.AddListener(()=>{
            endingSteps[15] = true;
            AddSoundEffect();
        });

        while (!endingSteps[15]) {
            yield return null;
        }

        GameObject.Find("TutorialBottomText").GetComponent<Text>().text = GetEndingMessage(16);

        close.onClick.RemoveAllListeners();
        // The second tap hides the bubble and restores the normal BGM before the final clean-up.
        close.onClick.AddListener(()=>{
            tutor.transform.localScale = Vector3.zero;
            endingSteps[16] = true;

            var objBGMCtr = GameObject.Find("objBGM").GetComponent<BGMController>();
            if (objBGMCtr != null) {
                objBGMCtr.setNormalBGM();
            }

            AddSoundEffect();
        });

        while (!endingSteps[16]) {
            yield return null;
        }

        // Buttons are turned back on before the ending's game-side task runs.
        EnableAllButton();

        GameManager.PerformEndingTask();

        // Marked as done only after both final taps.
        SaveData.SetEnding(true);
    }

    /// <summary>
    /// Maps the active character (1, 2 or 3) and a message index from 1 to 16 to an ending text
    /// constant; for example character 2 with index 5 returns POTECHI_ENDING_MESSAGE5. Any other
    /// character or index returns null.
    /// </summary>
    private string GetEndingMessage(int messageIndex)
    {
        // The outer switch chooses the character's set of constants and the inner one chooses the
        // message.
        switch (GameManager.GetActiveCharacter()) {
        case 1:
            switch (messageIndex)
            {
                case 1:
                    return Constants.OMOCHI_ENDING_MESSAGE1;
                case 2:
                    return Constants.OMOCHI_ENDING_MESSAGE2;
                case 3:
                    return Constants.OMOCHI_ENDING_MESSAGE3;
                case 4:
                    return Constants.OMOCHI_ENDING_MESSAGE4;
                case 5:
                    return Constants.OMOCHI_ENDING_MESSAGE5;
                case 6:
                    return Constants.OMOCHI_ENDING_MESSAGE6;
                case 7:
                    return Constants.OMOCHI_ENDING_MESSAGE7;
                case 8:
                    return Constants.OMOCHI_ENDING_MESSAGE8;
                case 9:
                    return Constants.OMOCHI_ENDING_MESSAGE9;
                case 10:
                    return Constants.OMOCHI_ENDING_MESSAGE10;
                case 11:
                    return Constants.OMOCHI_ENDING_MESSAGE11;
                case 12:
                    return Constants.OMOCHI_ENDING_MESSAGE12;
                case 13:
                    return Constants.OMOCHI_ENDING_MESSAGE13;
                case 14:
                    return Constants.OMOCHI_ENDING_MESSAGE14;
                case 15:
                    return Constants.OMOCHI_ENDING_MESSAGE15;
                case 16:
                    return Constants.OMOCHI_ENDING_MESSAGE16;
                // An index outside 1 to 16 returns null for this character.
                default:
                    return null;
            }
        case 2:
            switch (messageIndex) {
            case 1:
                return Constants.POTECHI_ENDING_MESSAGE1;
            case 2:
                return Constants.POTECHI_ENDING_MESSAGE2;
            case 3:
                return Constants.POTECHI_ENDING_MESSAGE3;
            case 4:
                return Constants.POTECHI_ENDING_MESSAGE4;
            case 5:
                return Constants.POTECHI_ENDING_MESSAGE5;
            case 6:
                return Constants.POTECHI_ENDING_MESSAGE6;
            case 7:
                return Constants.POTECHI_ENDING_MESSAGE7;
            case 8:
                return Constants.POTECHI_ENDING_MESSAGE8;
            case 9:
                return Constants.POTECHI_ENDING_MESSAGE9;
            case 10:
                return Constants.POTECHI_ENDING_MESSAGE10;
            case 11:
                return Constants.POTECHI_ENDING_MESSAGE11;
            case 12:
                return Constants.POTECHI_ENDING_MESSAGE12;
            case 13:
                return Constants.POTECHI_ENDING_MESSAGE13;
            case 14:
                return Constants.POTECHI_ENDING_MESSAGE14;
            case 15:
                return Constants.POTECHI_ENDING_MESSAGE15;
            case 16:
                return Constants.POTECHI_ENDING_MESSAGE16;
            default:
                return null;
            }
        case 3:
            switch (messageIndex) {
            case 1:
                return Constants.KANA_ENDING_MESSAGE1;
            case 2:
                return Constants.KANA_ENDING_MESSAGE2;
            case 3:
                return Constants.KANA_ENDING_MESSAGE3;
            case 4:
                return Constants.KANA_ENDING_MESSAGE4;
            case 5:
                return Constants.KANA_ENDING_MESSAGE5;
            case 6:
                return Constants.KANA_ENDING_MESSAGE6;
            case 7:
                return Constants.KANA_ENDING_MESSAGE7;
            case 8:
                return Constants.KANA_ENDING_MESSAGE8;
            case 9:
                return Constants.KANA_ENDING_MESSAGE9;
            case 10:
                return Constants.KANA_ENDING_MESSAGE10;
            case 11:
                return Constants.KANA_ENDING_MESSAGE11;
            case 12:
                return Constants.KANA_ENDING_MESSAGE12;
            case 13:
                return Constants.KANA_ENDING_MESSAGE13;
            case 14:
                return Constants.KANA_ENDING_MESSAGE14;
            case 15:
                return Constants.KANA_ENDING_MESSAGE15;
            case 16:
                return Constants.KANA_ENDING_MESSAGE16;
            default:
                return null;
            }
        // An unknown character falls through to the null return below.
        default:
            break;
        }
        return null;
    }

    /// <summary>
    /// Plays the shared sound effect used by every bubble close handler.
    /// </summary>
    private void AddSoundEffect()
    {
        var objSECtr = GameObject.Find("objSE").GetComponent<SoundController>();
        if (objSECtr != null) {
            objSECtr.OtherEffect();
        }
    }
}
