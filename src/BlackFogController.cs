using UnityEngine;
using UnityEngine.SceneManagement;

public class BlackFogController : MonoBehaviour {
	public GameObject targetPlayer;
	public float blackFogSpeed;
	public float soundDistance;

	// Use this for initialization
	void Start () {
			// A single push at start; the Rigidbody then keeps drifting right on its own.
			GetComponent<Rigidbody>().AddForce(10*blackFogSpeed,0,0); 
		}

	void OnTriggerEnter(Collider other) {
		if(other.tag == "Player") {
			// Touching either character loads the game-over screen at once.
			Application.LoadLevel("GameOverScreen");
		} 
	}
	// Update is called once per frame
	void Update () {

	}
}
