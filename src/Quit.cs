using UnityEngine;
using UnityEngine.SceneManagement;

public class Quit : MonoBehaviour {

	// Update is called once per frame
	void Update () {
		// GetKeyDown fires once per press, not while the key is held.
		if(Input.GetKeyDown("space")) {
			SceneManager.LoadScene("StartScreen");
		}
	}
}
