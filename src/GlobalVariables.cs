/*
 * Hides the end-of-game texts, then each frame polls the Player on PlayerCharacter; any nonzero
 * state freezes time with timeScale 0 and shows the score and restart prompt, state 1 the win text
 * and state 2 the lose text.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public class GlobalVariables : MonoBehaviour {
	private GameObject player;
	public Text winText;
	public Text loseText;
	public Text displayScoreText;
	public Text restartText;


	// Use this for initialization
	void Start () {
		player = GameObject.Find("PlayerCharacter");
		winText.enabled = false;
		loseText.enabled = false;
		displayScoreText.enabled = false;
		restartText.enabled = false;
	}
	
	// Update is called once per frame
	void Update () {
		if(player.GetComponent<Player>().getState() != 0) {
			Time.timeScale = 0;
			displayScoreText.text = "Your Score: " + player.GetComponent<Player>().getScore();
			displayScoreText.enabled = true;
			restartText.enabled = true;
			if(player.GetComponent<Player>().getState() == 1) {
				winText.enabled = true;
			} else if(player.GetComponent<Player>().getState() == 2) {
				loseText.enabled = true;
			}
			// Update still runs at timeScale 0, so this key check keeps working after the game
			// freezes.
			if(Input.GetKeyDown("space")) {
				SceneManager.LoadScene("StartScreen");
			}
		}
	}
}
