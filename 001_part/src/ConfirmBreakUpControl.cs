/*
 * Runs a two-stage break-up dialog. In the option stage the player chooses to keep or discard
 * furniture, and the confirm stage's button then performs the break-up with that choice. Panels
 * and character images are shown or hidden by scaling to one or zero instead of deactivating them.
 * The choice is carried between the two stages in isKeep.
 */
using UniRx;
using UnityEngine;
using UnityEngine.UI;

public class ConfirmBreakUpControl : MonoBehaviour
{
    public Sprite option;
    public Sprite confirm;
    public GameObject optionPanel;
    public GameObject confirmPanel;
    public GameObject character1;
    public GameObject character2;
    public GameObject character3;
    public Button close;
    public Button keepFurniture;
    public Button discardFurniture;
    public Button cancel;
    public Button breakUp;
    private Vector3 show = new Vector3(1, 1, 1);
    private Vector3 hide = new Vector3(0, 0, 0);

    /// <summary>
    /// False until a furniture button is pressed; its value is passed to GameManager.BreakUp on
    /// confirm.
    /// </summary>
    private bool isKeep;

    private void Start()
    {
        close.OnClickAsObservable().Subscribe(_ =>
        {
            var seController = GameObject.Find("objSE").GetComponent<SoundController>();
            if (seController != null) seController.CancelEffect();
            Destroy(GameObject.Find("ConfirmBreakupDialog"));
        });

        character1.transform.localScale = hide;
        character2.transform.localScale = hide;
        character3.transform.localScale = hide;

        // A value of 1 shows the first character, 2 shows the second, and any other value falls
        // through to the third.
        if (GameManager.GetActiveCharacter() == 1)
        {
            character1.transform.localScale = show;
        }
        else if (GameManager.GetActiveCharacter() == 2)
        {
            character2.transform.localScale = show;
        }
        else
        {
            character3.transform.localScale = show;
        }

        // The dialog opens on the option stage: the option background is shown and the confirm
        // panel is hidden.
        GetComponent<Image>().sprite = option;
        confirmPanel.transform.localScale = hide;

        keepFurniture.OnClickAsObservable().Subscribe(_ =>
        {
            var seController = GameObject.Find("objSE").GetComponent<SoundController>();
            if (seController != null) seController.OtherEffect();
            isKeep = true;
            // Switches to the confirm stage; the discard handler below does the same but sets
            // isKeep to false.
            this.confirmPanel.transform.localScale = this.show;
            this.optionPanel.transform.localScale = this.hide;
            Debug.Log("Change background");
            GameObject.Find("BreakupScreenPanel").GetComponent<Image>().sprite = confirm;
        });

        discardFurniture.OnClickAsObservable().Subscribe(_ =>
        {
            var seController = GameObject.Find("objSE").GetComponent<SoundController>();
            if (seController != null) seController.OtherEffect();
            isKeep = false;
            this.confirmPanel.transform.localScale = this.show;
            this.optionPanel.transform.localScale = this.hide;
            Debug.Log("Change background");
            GameObject.Find("BreakupScreenPanel").GetComponent<Image>().sprite = confirm;
        });

        cancel.OnClickAsObservable().Subscribe(_ =>
        {
            var seController = GameObject.Find("objSE").GetComponent<SoundController>();
            if (seController != null) seController.CancelEffect();
            // Reuses the close handler, which destroys ConfirmBreakupDialog, and then also removes
            // SettingDialog.
            this.close.onClick.Invoke();
            Destroy(GameObject.Find("SettingDialog"));
        });

        breakUp.OnClickAsObservable().Subscribe(_ =>
        {
            var seController = GameObject.Find("objSE").GetComponent<SoundController>();
            if (seController != null) seController.OtherEffect();
            // Stops any pending Invoke calls on the GameManager before the break-up runs.
            GameObject.Find("GameManager").GetComponent<GameManager>().CancelInvoke();
            GameManager.BreakUp(isKeep);
            // Closes the dialog through the close handler, which also plays the cancel sound.
            this.close.onClick.Invoke();
        });
    }

    private void Update()
    {
    }
}
