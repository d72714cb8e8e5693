/*
 * Loads one of three game scenes from the arrow key held, after Start restores timeScale to 1,
 * which GlobalVariables sets to 0 when a game ends.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

public class MainMenu : MonoBehaviour {
	void Start() {
		Time.timeScale = 1;
	}

	// Update is called once per frame
	void Update () {
		if(Input.GetKey(KeyCode.LeftArrow)) {
			SceneManager.LoadScene("GameScreen");
		}
		if(Input.GetKey(KeyCode.UpArrow)) {
			SceneManager.LoadScene("DifficultGameScreen");
		}
		if(Input.GetKey(KeyCode.RightArrow)) {
			SceneManager.LoadScene("HardGameScreen");
		}
	}
}
