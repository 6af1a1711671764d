/*
 * Start and Update have empty bodies, so attaching this component adds no behaviour.
 */
using UnityEngine;

public class UpdateBackground : MonoBehaviour {

	void Start () {
		
	}

	void Update () {
		
	}
}
