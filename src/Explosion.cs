using UnityEngine;

public class Explosion : MonoBehaviour {
	public int despawnTimer = 60;

	// Update is called once per frame
	void Update () {
		// Counts rendered frames, not physics steps; 60 is about one second at GameWorld's 60 fps
		// target.
		despawnTimer--;
		if(despawnTimer < 0) {
			Destroy(gameObject);
		}
	}
}
