/*
 * Saves the review status so RateAppButton removes itself on later loads, closes the dialog, and
 * hides the current rate button by scaling it to zero.
 */
using UnityEngine;
using UnityEngine.UI;

public class ReviewButtonNever : MonoBehaviour
{
    public void OnClick()
    {
        SoundController soundCtrBGM = GameObject.Find("objSE").GetComponent<SoundController>();
        if (soundCtrBGM != null)
        {
            soundCtrBGM.OtherEffect();
        }
        SaveData.SaveReviewStatus(true);
        SaveData.setReviewDsp(false);
        GameObject breakup = GameObject.Find("ReviewRequestDialog");
        Destroy(breakup);
        GameObject reviewbtn = GameObject.Find("RateAppButton");
        reviewbtn.GetComponent<Image>().transform.localScale = new Vector2(0f, 0f); 
    }
}
