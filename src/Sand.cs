/*
 * Flies toward where PlayerCharacter stood at spawn: each physics step moves 0.15 units along that
 * line while below the target's y, then waits past 20 steps and destroys itself.
 */
using UnityEngine;

public class Sand : MonoBehaviour {
	private Transform target;
	private Vector2 destination;
	private Vector2 pos;
	private Vector2 direction;
	private int despawnTimer = 20;

	// Use this for initialization
	void Start () {
		target = GameObject.Find("PlayerCharacter").transform;
		destination = target.transform.position;
		pos = transform.position;
		direction = new Vector2(destination.x - pos.x, destination.y - pos.y);
	}
	
	void FixedUpdate () {
		// A start at or above the target's y never moves and just despawns.
		if(pos.y < destination.y) {
			pos += direction.normalized * 0.15f;
			transform.position = pos;
		} else {
			despawnTimer--;
			if(despawnTimer < 0) {
				Destroy(gameObject);
			}
		}
	}
}
