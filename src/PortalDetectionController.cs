/*
 * Tracks whether a Player-tagged object is inside this trigger and plays a sound on entry.
 * PortalTeleportation reads the playerAtPortal flag.
 */
using UnityEngine;

public class PortalDetectionController : MonoBehaviour {

	public bool playerAtPortal;

	void OnTriggerEnter(Collider other) {
		if(other.tag == "Player"){
			GetComponent<AudioSource>().Play();
			playerAtPortal = true;
		}
	}

	void OnTriggerExit(Collider other) {
		if(other.tag == "Player"){
			playerAtPortal = false;
		}
	}
}
