/*
 * Loads the HappyEnd scene when a Player-tagged object enters this trigger.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

public class EndGameController : MonoBehaviour {
	void OnTriggerEnter(Collider other) {
		if(other.tag == "Player") {
			Application.LoadLevelAsync("HappyEnd");
		}
	}
}
