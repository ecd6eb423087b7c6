/*
 * Resets time scale to 1, so a paused game resumes, then loads the named scene.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

public class StartGameController : MonoBehaviour {

	public void StartGame(string levelName) {
		Time.timeScale = 1;
		Application.LoadLevelAsync(levelName);
	}
}
