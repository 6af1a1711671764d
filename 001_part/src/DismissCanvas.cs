/*
 * Plays the cancel sound, then destroys the scene object found under the given name.
 */
using UniRx;
using UnityEngine;
using UnityEngine.UI;

public class DismissCanvas : MonoBehaviour
{
    public DismissCanvas()
    {
    }

    public void Dismiss(string objName)
    {
        var seController = GameObject.Find("objSE").GetComponent<SoundController>();
        if (seController != null) seController.CancelEffect();
        Destroy(GameObject.Find(objName));
    }
}
