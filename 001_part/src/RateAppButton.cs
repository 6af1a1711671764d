/*
 * Removes the rate button at startup once a review status has been saved; otherwise a tap opens
 * the review request dialog, named so the dialog's buttons can find and destroy it.
 */
using UnityEngine;
using UnityEngine.UI;

public class RateAppButton : MonoBehaviour
{
    void Awake()
    {
        if (SaveData.LoadReviewStatus())
        {
            Destroy(this.gameObject);
        }
    }

    public void OnClick()
    {
        SoundController soundCtrBGM = GameObject.Find("objSE").GetComponent<SoundController>();
        if (soundCtrBGM != null)
        {
            soundCtrBGM.OtherEffect();
        }

        GameObject breakup = (GameObject)Instantiate(Resources.Load("Prefabs/ReviewRequestDialog")); // インスタンスの生成
        breakup.name = "ReviewRequestDialog";
        breakup.transform.SetParent(GameObject.Find("OverlayCanvas").transform, false);
        breakup.transform.SetAsLastSibling();
    }
}
