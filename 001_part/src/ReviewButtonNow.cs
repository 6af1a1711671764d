using UnityEngine;
using UnityEngine.UI;

public class ReviewButtonNow : MonoBehaviour
{
    public const string URL_ANDROID = "http://review.example/app";
    public const string URL_IOS = "http://review.example/app";

    public void OnClick()
    {
        SoundController soundCtrBGM = GameObject.Find("objSE").GetComponent<SoundController>();
        if (soundCtrBGM != null)
        {
            soundCtrBGM.OtherEffect();
        }
        SaveData.SaveReviewStatus(true);
        SaveData.setReviewDsp(false);

        string url = URL_ANDROID;

#if UNITY_IPHONE
        url = URL_IOS;
#endif
        Application.OpenURL(url);

        GameObject breakup = GameObject.Find("ReviewRequestDialog");
        Destroy(breakup);
        GameObject reviewbtn = GameObject.Find("RateAppButton");
        reviewbtn.GetComponent<Image>().transform.localScale = new Vector2(0f, 0f);
    }
}
