/*
 * A pressure plate raises target and parent while a Player stays in its trigger, and lowers them
 * after the player leaves. The goal positions are fixed once at start. Both objects move at 0.4
 * units per second, and notPressing, set by the trigger callbacks, picks the direction.
 */
using UnityEngine;

public class PressBlockController : MonoBehaviour {
	public bool notPressing;
	public GameObject target;
	public GameObject parent;
	public float parentRaise;
	public float targetRaise;
	public float parentLower;
	public float targetLower;

	private Vector3 targetRaisedGoal;
	private Vector3 parentRaisedGoal;
	private Vector3 targetLoweredGoal;
	private Vector3 parentLoweredGoal;

	// Use this for initialization
	void Start () {
		// Goals are offsets from the starting heights. For example, y 1 with targetRaise 2 and
		// targetLower 0.5 gives 3 and 0.5.
		targetRaisedGoal = new Vector3(target.transform.position.x,target.transform.position.y+targetRaise,target.transform.position.z);
		parentRaisedGoal = new Vector3(parent.transform.position.x,parent.transform.position.y+parentRaise,parent.transform.position.z);
		targetLoweredGoal = new Vector3(target.transform.position.x,target.transform.position.y-targetLower,target.transform.position.z);
		parentLoweredGoal = new Vector3(parent.transform.position.x,parent.transform.position.y-parentLower,parent.transform.position.z);
	}

	void OnTriggerExit(Collider other) {
		if(other.tag == "Player") {
			notPressing = true;
		}
		// The sound plays on every exit, whatever the tag.
		GetComponent<AudioSource>().Play();
	}

	void OnTriggerEnter(Collider other) {
		GetComponent<AudioSource>().Play();

	}

	void OnTriggerStay(Collider other) {
		if(other.tag == "Player") {
			notPressing = false;
			// MoveTowards stops at the goal without overshooting, so staying longer keeps the
			// objects at the raised height.
			target.transform.position = Vector3.MoveTowards(target.transform.position, targetRaisedGoal, 0.4f * Time.deltaTime);
			parent.transform.position = Vector3.MoveTowards(parent.transform.position, parentRaisedGoal, 0.4f * Time.deltaTime);
		}
	}
	// Update is called once per frame
	void Update () {
		// Until the player first leaves, notPressing keeps its inspector value.
		if(notPressing) {
			target.transform.position = Vector3.MoveTowards(target.transform.position, targetLoweredGoal, 0.4f * Time.deltaTime);
			parent.transform.position = Vector3.MoveTowards(parent.transform.position, parentLoweredGoal, 0.4f * Time.deltaTime);
		}
	}
}
