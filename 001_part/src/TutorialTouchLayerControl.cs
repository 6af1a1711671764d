/*
 * Forwards a touch on the tutorial layer to a tutorial button's onClick: TutorialTopButton if it
 * exists in the scene, otherwise TutorialBottomButton.
 */
using UnityEngine;
using UnityEngine.UI;

public class TutorialTouchLayerControl : MonoBehaviour {

	public void OnTouch(){
		Debug.Log ("TutorialTouchLayerControl OnTouch");

		GameObject temp = GameObject.Find ("TutorialTopButton");
		if (temp) {
			temp.GetComponent<Button> ().onClick.Invoke ();
		} else if((temp = GameObject.Find ("TutorialBottomButton"))) {
			temp.GetComponent<Button> ().onClick.Invoke ();			
		}
		else {
			GameObject.Find ("TutorialBottomButton").GetComponent<Button> ().onClick.Invoke ();
		}
	}
}
