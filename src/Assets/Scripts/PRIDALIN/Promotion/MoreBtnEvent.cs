/*
 * Handles a completed click on this object's collider by reading the shared InputX.enabled flag.
 */
using UnityEngine;
using PRIDALIN;



public class MoreBtnEvent : MonoBehaviour {

	void OnMouseUpAsButton () {
        if (InputX.enabled) {
        }
	}
}
