/*
 * Runs a one-time character choice. If an active character is already stored it loads the home
 * scene at once; otherwise it reads three character profiles from JSON text assets, shows the
 * middle one as the default, and lets three buttons switch the highlight. The select button
 * switches to a confirmation view with only the chosen character and records the first play time.
 * Confirm stores the chosen number and loads the home scene, while back restores the selection
 * view. The choice is held as a button name whose last digit is the character number.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using UniRx;
using UniRx.Triggers;
using System;
using System.Linq.Expressions;
using System.IO;
using Firebase.Analytics;

public class SelectCharacter : MonoBehaviour
{

    /// <summary>
    /// Holds a button name; its last character is parsed as the saved number, so "Character2" saves
    /// 2.
    /// </summary>
    private string currentSelectedCharacter = "Character2";
    /// <summary>
    /// CharacterClick pairs Character1 with omochi, Character2 with potechi and Character3 with
    /// kana.
    /// </summary>
    private Character kana;
    private Character potechi;
    private Character omochi;

    void Start()
    {
        // A stored non-zero value skips this screen, and return stops the button wiring below.
        if (GameManager.GetActiveCharacter() != 0)
        {
            NextScene();
            return;
        }
        // Only Cone2 starts visible, matching the default Character2 and the potechi profile shown
        // next.
        GameObject.Find("Cone1").gameObject.transform.localScale = new Vector3(0, 0, 0);
        GameObject.Find("Cone2").gameObject.transform.localScale = new Vector3(1, 1, 1);
        GameObject.Find("Cone3").gameObject.transform.localScale = new Vector3(0, 0, 0);
        //Fetch text
      
        //fetch kana
        TextAsset textAsset = Resources.Load(Path.Combine("Texts", "Kana")) as TextAsset;
        // A missing asset makes the as-cast yield null, and reading text then throws.
        kana = JsonUtility.FromJson<Character>(textAsset.text);
        //fetch potechi
        textAsset = Resources.Load(Path.Combine("Texts", "Potechi")) as TextAsset;
        potechi = JsonUtility.FromJson<Character>(textAsset.text);
        //fetch omochi
        textAsset = Resources.Load(Path.Combine("Texts", "Omochi")) as TextAsset;
        omochi = JsonUtility.FromJson<Character>(textAsset.text);
        ShowDescriptionForCharacter(potechi);
        
        //Event
        GameObject.Find("Character1").GetComponent<Button>().onClick.AddListener(delegate { CharacterClick("Character1"); });
        GameObject.Find("Character2").GetComponent<Button>().onClick.AddListener(delegate { CharacterClick("Character2"); });
        GameObject.Find("Character3").GetComponent<Button>().onClick.AddListener(delegate { CharacterClick("Character3"); });
        
        Button confirmButton = GameObject.Find("SelectButton").GetComponent<Button>();
        confirmButton.OnClickAsObservable()
            .Subscribe(_ =>
                {
                    // Play Sound
                    SoundController objSECtr = GameObject.Find("objSE").GetComponent<SoundController>();
                    if ((objSECtr != null))
                    {
                        objSECtr.OtherEffect();
                    }

                    // Change text to "Are You Sure?"
                    GameObject.Find("TopText").GetComponent<Text>().text = "この子でいいですか？";
                    // Visibility is switched by scale 0 or 1 rather than by active state, so
                    // GameObject.Find can still locate these objects later.
                    GameObject.Find("BottomPanel").transform.localScale = new Vector3(0, 0, 0);
                    GameObject.Find("BottomPanelSelected").transform.localScale = new Vector3(1, 1, 1);
                    GameObject.Find("Character1").gameObject.transform.localScale = new Vector3(0, 0, 0);
                    GameObject.Find("Character2").gameObject.transform.localScale = new Vector3(0, 0, 0);
                    GameObject.Find("Character3").gameObject.transform.localScale = new Vector3(0, 0, 0);
                    GameObject.Find(currentSelectedCharacter).gameObject.transform.localScale = new Vector3(1, 1, 1);

                    //Save first time playing
                    TimeUtil.SaveFirstTimePlaying(DateTime.Now);
                });

        Button Success = GameObject.Find("ConfirmButton").GetComponent<Button>();
        Success.OnClickAsObservable()
            .Subscribe(_ =>
                {
                    // Save Profile
                    SoundController objSECtr = GameObject.Find("objSE").GetComponent<SoundController>();
                    if ((objSECtr != null))
                    {
                        objSECtr.OtherEffect();
                    }


                    // For example, "Character3" gives "3", which parses to character 3.
                    int character = int.Parse(this.currentSelectedCharacter.Substring(currentSelectedCharacter.Length - 1));
                    GameManager.SetActiveCharacter(character);
                    NextScene();
                });

        Button Cancel = GameObject.Find("BackButton").GetComponent<Button>();
        Cancel.OnClickAsObservable()
            .Subscribe(_ =>
                {
                    SoundController objSECtr = GameObject.Find("objSE").GetComponent<SoundController>();
                    if ((objSECtr != null))
                    {
                        objSECtr.CancelEffect();
                    }
                    //change to "Select Character"
                    GameObject.Find("TopText").GetComponent<Text>().text = "どの子を育てますか？";
                    // Restores full scale but leaves each image's alpha as UpdateUI set it, so
                    // unchosen characters stay faded.
                    GameObject.Find("BottomPanel").transform.localScale = new Vector3(1, 1, 1);
                    GameObject.Find("BottomPanelSelected").transform.localScale = new Vector3(0, 0, 0);
                    GameObject.Find("Character1").gameObject.transform.localScale = new Vector3(1, 1, 1);
                    GameObject.Find("Character2").gameObject.transform.localScale = new Vector3(1, 1, 1);
                    GameObject.Find("Character3").gameObject.transform.localScale = new Vector3(1, 1, 1);
                });
    }

    /// <summary>
    /// Fills the profile text fields and puts a size-1 rich-text space after each personality
    /// entry, so ["a","b"] becomes "a&lt;size=1&gt; &lt;/size&gt;b&lt;size=1&gt; &lt;/size&gt;",
    /// then adds a run of leading spaces.
    /// </summary>
    private void ShowDescriptionForCharacter(Character character)
    {
        String personality = String.Empty;
        var nameText = GameObject.Find("NameText").GetComponent<Text>();
        nameText.text = character.name;
        GameObject.Find("BloodTypeText").GetComponent<Text>().text = character.blood;
        GameObject.Find("BirthdayText").GetComponent<Text>().text = character.birthday;
        GameObject.Find("FavoriteFoodText").GetComponent<Text>().text = character.favorite;
        for (int i = 0; i < character.personality.Length; i++)
        {
            personality += character.personality[i] + "<size=1> </size>";
        }
        GameObject.Find("PersonalityText").GetComponent<Text>().text = "            " + personality;
    }

    void Update()
    {
        // Escape, which Unity also reports for the Android back key, quits the app from this
        // screen.
        if (Input.GetKeyDown(KeyCode.Escape))
        {
            Application.Quit();
        }
    }

    //Button機能
    public void CharacterClick(string name)
    {
        currentSelectedCharacter = name;
        Debug.Log("Selected " + currentSelectedCharacter);
        string num = currentSelectedCharacter.Substring(currentSelectedCharacter.Length - 1);
        switch (num)
        {
            case "1":
                ShowDescriptionForCharacter(omochi);
                UpdateUI(new Vector3(1, 1, 1), new Vector3(0, 0, 0), new Vector3(0, 0, 0));
                break;
            case "2":
                ShowDescriptionForCharacter(potechi);
                UpdateUI(new Vector3(0, 0, 0), new Vector3(1, 1, 1), new Vector3(0, 0, 0));
                break;
            case "3":
                ShowDescriptionForCharacter(kana);
                UpdateUI(new Vector3(0, 0, 0), new Vector3(0, 0, 0), new Vector3(1, 1, 1));
                break;
        }
    }

    /// <summary>
    /// Each vector is the scale for one cone. An x of 1 gives that character full opacity and any
    /// other value 0.1, so (0,0,0) hides the cone and fades the image.
    /// </summary>
    private void UpdateUI(Vector3 vector31, Vector3 vector32, Vector3 vector33)
    {
        GameObject.Find("Cone1").gameObject.transform.localScale = vector31;
        Color col = GameObject.Find("Character1").GetComponent<Image>().color;
        col.a = vector31.x == 1 ? (float)1 : (float)0.1;
        GameObject.Find("Character1").GetComponent<Image>().color = col;

        GameObject.Find("Cone2").gameObject.transform.localScale = vector32;
        col = GameObject.Find("Character2").GetComponent<Image>().color;
        col.a = vector32.x == 1 ? (float)1 : (float)0.1;
        GameObject.Find("Character2").GetComponent<Image>().color = col;

        GameObject.Find("Cone3").gameObject.transform.localScale = vector33;
        col = GameObject.Find("Character3").GetComponent<Image>().color;
        col.a = vector33.x == 1 ? (float)1 : (float)0.1;
        GameObject.Find("Character3").GetComponent<Image>().color = col;
    }

    /// <summary>
    /// Falls back to character 2 when none is stored, matching the default pick, then replaces the
    /// current scene with HomeScene.
    /// </summary>
    public void NextScene()
    {
        if (GameManager.GetActiveCharacter() == 0)
        {
            GameManager.SetActiveCharacter(2);
        }
        Debug.Log("You selected character " + GameManager.GetActiveCharacter());
        SceneManager.LoadScene("HomeScene", LoadSceneMode.Single);
    }
}
