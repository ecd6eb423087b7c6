/*
 * Controls the other linked character from the Horizontal and Vertical axes. Each frame it updates
 * animator run and idle flags and moves through the CharacterController. It blocks movement that
 * would widen the x gap to otherPlayer past allowedDistance. Upward motion from vertical input
 * applies only when grounded, and a fixed gravity move is added every frame.
 */
using UnityEngine;

public class UpperPlayerController : MonoBehaviour {
	public float run_speed;
	public float allowedDistance;
	public float jumpHeight;
	public float gravity;
	public int inputAngle;
	public GameObject otherPlayer;
	public CharacterController characterController;
	public Animator animator;

	void OnTriggerEnter(Collider other) {

	}
	// Update is called once per frame
	void Update () {


		float humanInputX = Input.GetAxis("Horizontal");
		float humanInputY = Input.GetAxis("Vertical");


        // Produces the input direction in whole degrees, made non-negative below. For example,
        // (-1, -1) gives -135, stored as 225. No input yields 0, which selects the RightIdle-only
        // branch.
        int humanAngle = Mathf.FloorToInt(Mathf.Atan2(humanInputY,humanInputX)* 180 / Mathf.PI);
        //negative angle exponent. Make it positive. 
        humanAngle = humanAngle < 0 ? humanAngle + 360 : humanAngle;

		inputAngle = humanAngle;

		// AudioSource.Play restarts the clip, so any vertical input restarts the sound every
		// frame.
		if(humanInputY != 0) {
			GetComponent<AudioSource>().Play();
		}

		if (humanInputX == 0 && humanInputY == 0 && humanAngle == 180) {
			animator.SetBool("LeftRunning", false);
			animator.SetBool("RightRunning", false);
			animator.SetBool("LeftIdle", true); //switch to idle animation
			animator.SetBool("RightIdle", true); //switch to idle animation
		}
		
		if (humanInputX == 0 && humanInputY == 0 && humanAngle == 0) {
			animator.SetBool("LeftRunning", false);
			animator.SetBool("RightRunning", false);
			animator.SetBool("LeftIdle", false);
			animator.SetBool("RightIdle", true); //switch to idle animation
		}

		if(humanInputX > 0) {
			animator.SetBool("LeftRunning", false);
			animator.SetBool("RightRunning", true); //switch to running animation
			animator.SetBool("LeftIdle", false);
			animator.SetBool("RightIdle", false);
		}

		if(humanInputX < 0) {
			animator.SetBool("LeftRunning", true); //switch to running animation
			animator.SetBool("RightRunning", false);
			animator.SetBool("LeftIdle", false);
			animator.SetBool("RightIdle", false);
		}

		// Vertical input is scaled by jumpHeight, then the whole vector by run_speed. For example,
		// (0.5, 1) with jumpHeight 4 and run_speed 2 gives (1, 8, 0).
		Vector3 moveDirection = new Vector3(humanInputX,humanInputY*jumpHeight,0);
		moveDirection *= run_speed;


		// Within allowedDistance in x movement is free, but the upward part applies only on the
		// ground.
		if(Mathf.Abs(transform.position.x - otherPlayer.transform.position.x) <= allowedDistance) {
			if(characterController.isGrounded) {
				characterController.Move(moveDirection*Time.deltaTime);		
			} else {
				characterController.Move(new Vector3(moveDirection.x,0,moveDirection.z)*Time.deltaTime);
			}
		} else {
			// Beyond allowedDistance, only input that closes the gap, or none, is applied. One
			// check does the real move and the other calls Move with a zero vector.
			if(transform.position.x > otherPlayer.transform.position.x && humanInputX <= 0) {
				characterController.Move(new Vector3(moveDirection.x,0,moveDirection.z)*Time.deltaTime);
			} else{
				characterController.Move(Vector3.zero);
			}
			
			if(transform.position.x < otherPlayer.transform.position.x && humanInputX >= 0) {
				characterController.Move(new Vector3(moveDirection.x,0,moveDirection.z)*Time.deltaTime);
			}else{
				characterController.Move(Vector3.zero);
			}
		}
	//CharacterController falls very slowly naturally
	characterController.Move(new Vector3(0,-gravity,0)*Time.deltaTime);


	}
}
