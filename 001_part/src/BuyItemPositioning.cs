/*
 * Places each of three heart icons just left of its text at start, using the text's preferred
 * width so the heart follows the text's length.
 */
using UnityEngine;
using UnityEngine.UI;

public class BuyItemPositioning : MonoBehaviour {

    public GameObject text1, heart1, text2, heart2, text3, heart3;

    // Use this for initialization
    void Start()
    {
        Vector2 position = new Vector2();
        float width = 0;
        position = text1.transform.localPosition; 
        width = LayoutUtility.GetPreferredWidth(text1.GetComponent<RectTransform>());
        position = text1.transform.localPosition;
        float heartsize = LayoutUtility.GetPreferredWidth(heart1.GetComponent<RectTransform>());
        // Treats the text position as its centre, moves left by half the text width, then a
        // quarter heart width further; e.g. text at x=0, width 100, heart 40 gives x = 0 - 50 - 10
        // = -60.
        heart1.transform.localPosition = new Vector2(position.x - width / 2 - heartsize / 4, position.y);

        position = text2.transform.localPosition;
        width = LayoutUtility.GetPreferredWidth(text2.GetComponent<RectTransform>());
        position = text2.transform.localPosition;
        heartsize = LayoutUtility.GetPreferredWidth(heart2.GetComponent<RectTransform>());
        heart2.transform.localPosition = new Vector2(position.x - width / 2 - heartsize / 4, position.y);

        position = text3.transform.localPosition;
        width = LayoutUtility.GetPreferredWidth(text3.GetComponent<RectTransform>());
        position = text3.transform.localPosition;
        heartsize = LayoutUtility.GetPreferredWidth(heart3.GetComponent<RectTransform>());
        heart3.transform.localPosition = new Vector2(position.x - width / 2 - heartsize / 4, position.y);
    }


    // Update is called once per frame
    void Update () {
		
	}
}
