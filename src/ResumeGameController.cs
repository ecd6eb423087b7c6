/*
 * Hides both pause buttons and sets time scale back to 1, unfreezing gameplay.
 */
using UnityEngine;

public class ResumeGameController : MonoBehaviour {
	public GameObject resumeGameButton;
	public GameObject quitGameButton;

	public void ResumeGame() {
		resumeGameButton.SetActive(false);
		quitGameButton.SetActive(false);
		Time.timeScale = 1;
	}

}
