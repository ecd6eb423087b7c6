/*
 * Keeps the camera following the player at the offset they had at start, easing toward that point
 * each frame.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

public class CameraController : MonoBehaviour {
	public GameObject player;
	private Vector3 offset;
	public float damping = 1;

	void Start() {
		Camera.main.transparencySortMode = TransparencySortMode.Orthographic;

		offset = transform.position - player.transform.position;
	}

	void LateUpdate() {
		Vector3 playerPos = player.transform.position + offset;
		// Lerp clamps its factor to 1, so once deltaTime*damping reaches 1 the camera snaps
		// straight onto the target.
		transform.position = Vector3.Lerp (transform.position, playerPos, Time.deltaTime * damping);
	}
}
