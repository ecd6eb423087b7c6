using UnityEngine;

public class PressBlockController : MonoBehaviour {
	public bool notPressing;
	public GameObject target;
	public GameObject parent;
	public float parentRaise;
	public float targetRaise;
	public float parentLower;
	public float targetLower;

	private Vector3 parentmovement;
	private Vector3 targetmovement;
	private Vector3 parentmovement2;
	private Vector3 targetmovement2;

	// Use this for initialization
	void Start () {
		parentmovement = new Vector3(target.transform.position.x,target.transform.position.y+targetRaise,target.transform.position.z);
		targetmovement = new Vector3(parent.transform.position.x,parent.transform.position.y+parentRaise,parent.transform.position.z);
		parentmovement2 = new Vector3(target.transform.position.x,target.transform.position.y-targetLower,target.transform.position.z);
		targetmovement2 = new Vector3(parent.transform.position.x,parent.transform.position.y-parentLower,parent.transform.position.z);
	}

	/// <summary>
	/// Leaving the plate starts the return; Update then lowers both objects until notPressing is
	/// cleared again.
	/// </summary>
	void OnTriggerExit(Collider other) {
		if(other.tag == "Player") {
			notPressing = true;
		}
		// Sound plays for any collider leaving or entering, not only players.
		GetComponent<AudioSource>().Play();
	}

	void OnTriggerEnter(Collider other) {
		GetComponent<AudioSource>().Play();

	}

	/// <summary>
	/// While a player stands on the plate both objects move up toward their raised goals at 0.4
	/// units per second.
	/// </summary>
	void OnTriggerStay(Collider other) {
		if(other.tag == "Player") {
			notPressing = false;
			target.transform.position = Vector3.MoveTowards(target.transform.position, parentmovement, 0.4f * Time.deltaTime);
			parent.transform.position = Vector3.MoveTowards(parent.transform.position, targetmovement, 0.4f * Time.deltaTime);
		}
	}
	// Update is called once per frame
	void Update () {
		// Lowered goals sit below the start positions by targetLower and parentLower, so release
		// can overshoot the origin.
		if(notPressing) {
			target.transform.position = Vector3.MoveTowards(target.transform.position, parentmovement2, 0.4f * Time.deltaTime);
			parent.transform.position = Vector3.MoveTowards(parent.transform.position, targetmovement2, 0.4f * Time.deltaTime);
		}
	}
}
