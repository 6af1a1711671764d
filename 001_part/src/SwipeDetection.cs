/*
 * Closes the top panel's message once a drag moves the pointer far enough from where it went down.
 * Positions come from Input.mousePosition, not from the event data.
 */
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

public class SwipeDetection : MonoBehaviour, IEventSystemHandler, IPointerDownHandler, IDragHandler, IPointerUpHandler
{
  Vector3 startMousePos;
  const float SWIPE_THRESHOLD = 96;

  public void OnPointerDown(PointerEventData ped)
  {
    startMousePos = Input.mousePosition;
    Debug.Log("TopMessage OnPointerDown");
  }

  public void OnDrag(PointerEventData ped)
  {
    Debug.Log("TopMessage OnDrag");

    Vector3 nowMousePos = Input.mousePosition;

    // A squared distance of 96 is about 9.8 pixels. CloseMessage is called on every drag event
    // past that distance, not just once.
    if( ( nowMousePos - startMousePos ).sqrMagnitude >= SWIPE_THRESHOLD)
    {
      Debug.Log("TopMessage CloseMessage");
      GameObject.Find (Constants.TOP_PANEL).GetComponent<TopPanelControl>().CloseMessage();
    }
    else {
      Debug.Log("TopMessage magnitude too small");
    }
  }

  public void OnPointerUp (PointerEventData eventData)
  {
  }
}
