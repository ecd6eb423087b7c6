using UnityEngine;

public class MenuController : MonoBehaviour {

	public GameObject resumeGameButton;
	public GameObject quitGameButton;
	// Use this for initialization
	void Start () {
		quitGameButton.SetActive(false);
		resumeGameButton.SetActive(false);

	}
	
	// Update is called once per frame
	void Update () {
		// Escape shows the pause buttons and freezes time; ResumeGameController hides them and
		// sets timeScale back to 1.
		if(Input.GetKey(KeyCode.Escape)) {
			quitGameButton.SetActive(true);
			resumeGameButton.SetActive(true);
			Time.timeScale = 0;
		}
	}
}
