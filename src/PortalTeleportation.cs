/*
 * Moves a Player-tagged object onto targetPortal's position when it enters this trigger. This
 * happens only while detectionPortal's flag says the player is standing there.
 */
using UnityEngine;

public class PortalTeleportation : MonoBehaviour {

	public GameObject detectionPortal;
	public GameObject destionationPortal;
	public GameObject targetPortal;

	void OnTriggerEnter(Collider other) {
		if(other.tag == "Player"){
			if(detectionPortal.GetComponent<PortalDetectionController>().playerAtPortal) {
				GetComponent<AudioSource>().Play();
				other.transform.position = targetPortal.transform.position;
			} 
		}
	}
}
