/*
 * Places a row's text and heart icon. The text moves left by its preferred width, and the heart is
 * centred on the text's new x. Align offsets from the current x, so each call shifts further;
 * UpdateAlign offsets from a fixed 312 and gives the same result on every call.
 */
using UnityEngine;
using UnityEngine.UI;

public class InitPosition : MonoBehaviour
{
  public GameObject text;
  public GameObject heart;

  public void Align() {
    Vector2 temp = new Vector2();
    float width = 0f;
    temp = text.transform.localPosition;
    width = LayoutUtility.GetPreferredWidth (text.GetComponent<RectTransform> ());
    // For example, text at x=300 with preferred width 80 moves to 220, and a heart 40 wide then
    // lands at 200.
    text.transform.localPosition = new Vector2(temp.x-width, temp.y);

    temp = text.transform.localPosition;
    float widthHeart = LayoutUtility.GetPreferredWidth (heart.GetComponent<RectTransform> ());
    heart.transform.localPosition = new Vector2(temp.x-widthHeart/2, temp.y);
  }

  public void UpdateAlign() {
    Vector2 temp = new Vector2();
    float width = 0f;
    temp = text.transform.localPosition;
    width = LayoutUtility.GetPreferredWidth (text.GetComponent<RectTransform> ());
    text.transform.localPosition = new Vector2(312f-width, temp.y);

    temp = text.transform.localPosition;
    float widthHeart = LayoutUtility.GetPreferredWidth (heart.GetComponent<RectTransform> ());
    heart.transform.localPosition = new Vector2(temp.x-widthHeart/2, temp.y);
  }
} // end of InitPosition class
