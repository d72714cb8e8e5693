/*
 * Runs an enemy that, each physics step, alternates two sprites, turns toward the object in ant,
 * edges 0.05 units sideways toward its x, and spawns sandAttack when throwTimer runs out.
 * initialThrowTimer keeps the starting count for each reset.
 */
using UnityEngine;

public class AntLion : MonoBehaviour {
	public GameObject ant;
	public GameObject sandAttack;
	public int throwTimer;
	private int initialThrowTimer;

	private SpriteRenderer render;
	public Sprite[] moveAnimation;
	private int currentFrame;
	private int animationRate;
	private int timer;

	// Use this for initialization
	void Start () {
		render = GetComponent<SpriteRenderer>();
		animationRate = 10;
		initialThrowTimer = throwTimer;
	}
	
	void FixedUpdate () {
		animate();
		turnTowardsTarget();
		throwTimer--;
		// A start of 3 reaches -1 on the fourth step, so a throw comes every start value plus one
		// steps.
		if(throwTimer < 0) {
			throwSand();
			throwTimer = initialThrowTimer;
		}
	}

	void animate() {
		timer++;
		if(timer > 60) {
			timer = 0;
		}
		if(timer%animationRate == 0) {
			currentFrame++;
		}
		if(currentFrame >= 2) {
			currentFrame = 0;
		}
		render.sprite = moveAnimation[currentFrame];
	}

	void turnTowardsTarget() {
		float difY = transform.position.y - ant.transform.position.y;
		float difX = transform.position.x - ant.transform.position.x;
		float angleDif = Mathf.Atan(difY/difX)*(180.0f/Mathf.PI);
		// Atan gives -90 to 90, so this leaves -180 to 0; difY 1 and difX -1 give -135 and a
		// vertical flip.
		angleDif -= 90;
		if(angleDif < -90) {
			render.flipY = true;
		} else {
			render.flipY = false;
		}
		transform.eulerAngles = Vector3.forward * angleDif;
		Vector2 pos = transform.position;
		if(difX > 0) {
			pos.x -= 0.05f;
		} else if (difX < 0) {
			pos.x += 0.05f;
		}
		transform.position = pos;
	}

	void throwSand() {
		Instantiate(sandAttack, transform.position, Quaternion.identity);
	}


}
