using UnityEngine;
using UnityEngine.EventSystems;

/// <summary>
/// On the Character: while the pointer is pressed the pet stops walking, a drag moves it with the
/// pointer, and a release without a drag makes it jump (CharacterMoving clears isJump after the
/// jump) with the tap sound.
/// </summary>
public class DragUI : MonoBehaviour, IPointerDownHandler, IPointerUpHandler, IDragHandler {

	public static bool isJump = false;
	public static bool isDragging = false;
	public static bool stopMoving = false;

	public void OnPointerDown (PointerEventData eventData) {
		stopMoving = true;
	}

	public void OnDrag (PointerEventData eventData) {
		isDragging = true;
		transform.position = eventData.position;
	}

	public void OnPointerUp (PointerEventData eventData) {
		if (isDragging) {
			isDragging = false;
			GetComponent<CharacterMoving> ().ChangeDirectionAfterDragging ();
		} else {
			isJump = true;
			SoundController objSECtr = GameObject.Find ("objSE").GetComponent<SoundController> ();
			if (objSECtr != null) { objSECtr.CharacterEffect (); }
		}
		stopMoving = false;
	}
}
