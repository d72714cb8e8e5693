/*
 * Counts timer down each physics step while pulsing a red tint, then spawns explosion at its
 * centre and two units up, down, left and right, and destroys itself.
 */
using UnityEngine;

public class Bomb : MonoBehaviour {
	public int timer;
	public GameObject explosion;
	private float gb = 1;
	private float changer = -0.05f;

	private SpriteRenderer render;
	public Sprite[] explosionAnimation;

	// Use this for initialization
	void Start () {
		render = GetComponent<SpriteRenderer>();
	}
	
	void FixedUpdate () {
		timer--;
		// gb falls 0.05 a step from 1 and reverses once it leaves 0 to 1, so green and blue swing
		// between about 0 and 1.
		gb += changer;
		render.color = new Color( 1, gb, gb, 1);
		if(gb > 1 || gb < 0) {
			changer *= -1;
		}
		if(timer < 0) {
			Instantiate(explosion, transform.position, Quaternion.identity);
			Instantiate(explosion, transform.position + (Vector3.up*2), Quaternion.identity);
			Instantiate(explosion, transform.position + (Vector3.down*2), Quaternion.identity);
			Instantiate(explosion, transform.position + (Vector3.left*2), Quaternion.identity);
			Instantiate(explosion, transform.position + (Vector3.right*2), Quaternion.identity);
			Destroy(gameObject);
		}
	}



}
