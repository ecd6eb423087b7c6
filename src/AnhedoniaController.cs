using UnityEngine;
using System.Collections;
using UnityEngine.SceneManagement;

public class AnhedoniaController : MonoBehaviour {

	// Use this for initialization
	void Start () {
			// After 11 seconds the story scene loads even without input.
			StartCoroutine (WaitAndLoad (11.0F));
	}

	//Update is called once per frame
	void Update () {
		// Space skips the wait; the coroutine may still fire later.
		if(Input.GetKeyDown(KeyCode.Space)) {
			Application.LoadLevelAsync("StoryScene");
		}
	}

	IEnumerator WaitAndLoad(float waitTime) { 
		yield return new WaitForSeconds(waitTime);
		Application.LoadLevelAsync("StoryScene");
	}
}
