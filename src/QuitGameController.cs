/*
 * Closes the application via Application.Quit when QuitGame is invoked.
 */
using UnityEngine;

public class QuitGameController : MonoBehaviour {

	public void QuitGame() {
		Application.Quit();
	}
}
