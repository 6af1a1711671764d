/*
 * Relays a click to the TwitterButton component's PIN verification method.
 */
using UnityEngine;
using UnityEngine.UI;

public class VerifyPIN : MonoBehaviour {

	public void OnClick() {
		// Searches the scene by name on each click; fails if missing.
		GameObject.Find("TwitterButton").GetComponent<TwitterButton>().OnVerifyPIN();
	}
}
