/*
 * Shows the Image on this object only while the object has at least one child, checking every
 * frame so it follows children being added or removed.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;
using UnityEngine.EventSystems;


public class BlurredBackground : MonoBehaviour
{
    public Image background;

    // Use this for initialization
    void Start()
    {
        background = gameObject.GetComponent<Image>();
    }

    // Update is called once per frame
    void Update()
    {
        if (gameObject.transform.childCount > 0)
        {
            background.enabled = true;
        }
        else
        {
            background.enabled = false;
        }
    }
}
