/*
 * Closes the review request dialog with a sound but saves nothing, so the rate button stays for
 * later.
 */
using UnityEngine;
using UnityEngine.UI;

public class ReviewButtonLater : MonoBehaviour
{
    public void OnClick()
    {
        SoundController soundCtrBGM = GameObject.Find("objSE").GetComponent<SoundController>();
        if (soundCtrBGM != null)
        {
            soundCtrBGM.OtherEffect();
        }
        Destroy(GameObject.Find("ReviewRequestDialog"));
    }
}
