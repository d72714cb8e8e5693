/*
 * Moves the player with a damped velocity: each physics step applies the velocity scaled by
 * speedConstant, then one held arrow adds 0.1. Trigger callbacks from rocks, walls, landslides,
 * hazards and pickups clear movement directions, shove the player, change the damping, push Rock
 * objects, and update bombs and score. state becomes 1 past y 230 and 2 when an ant-lion hit finds
 * no bombs, and GlobalVariables reads it through getState and getScore.
 */
using UnityEngine;
using UnityEngine.UI;

public class Player : MonoBehaviour {
	/// <summary>
	/// Per-step velocity increments; triggers add multiples of these, such as 0.2 down on
	/// landslides and 0.5 up from an ant lion.
	/// </summary>
	private Vector2 accUp = new Vector2(0, 0.1f);
    private Vector2 accDown = new Vector2(0, -0.1f);
    private Vector2 accLeft = new Vector2(-0.1f, 0);
    private Vector2 accRight = new Vector2(0.1f, 0);
    private Rigidbody2D rb;
    private Vector2 pos;
    private Vector2 vel;
    /// <summary>
    /// False while touching a landslide, which blocks arrow input until any trigger exit.
    /// </summary>
    private bool moveable = true;
    private bool moveAbleLeft;
    private bool moveAbleRight;
    private bool moveAbleUp;
    private bool moveAbleDown;
    /// <summary>
    /// Set while touching a LeftWall or RightWall, so leaving a rock there keeps that wall's
    /// direction blocked.
    /// </summary>
    private bool againstLeftWall;
    private bool againstRightWall;
    private Vector2 accOld;
    /// <summary>
    /// Damping factor multiplied into vel every step; it is cut to a fifth when a rock is pushed.
    /// </summary>
    public float speedConstant;
    /// <summary>
    /// Uncut value of speedConstant, used to restore it and raised by speed-ups.
    /// </summary>
    private float maxSpeedConstant;
    public GameObject bomb;
    /// <summary>
    /// Physics steps left before space can drop another bomb.
    /// </summary>
    private int bombCooldown;
    public int bombCount = 3;
    public Text displayBombText;
    public Text displayScore;
    /// <summary>
    /// Number of rock or Finish triggers overlapped; a push happens only on the first.
    /// </summary>
    private int contactingRocks;
    private int score;

    private SpriteRenderer render;
	public Sprite[] walkingAnimation;
	private int currentFrame;
	private int animationRate;
	private int timer;
	/// <summary>
	/// Steps of immunity to ant-lion hits left.
	/// </summary>
	private int iFrames;

	/// <summary>
	/// 0 while playing, 1 after passing y 230, 2 after an ant-lion hit with no bombs.
	/// </summary>
	private int state;
	/// <summary>
	/// A space press from a frame that ran no physics step, kept for the next step; stepped tells
	/// Update that a step of this frame has already seen the press.
	/// </summary>
	private bool spacePressed;
	private bool stepped;

	// Use this for initialization
	void Start () {
		pos.x = GameObject.Find("PlayerCharacter").transform.position.x;
        pos.y = GameObject.Find("PlayerCharacter").transform.position.y;
		vel = new Vector2(0, 0);
        rb = GetComponent<Rigidbody2D>();
        displayBombText.text = "Bombs: " + bombCount.ToString();
        displayScore.text = "Score: " + score.ToString();
        moveAbleUp = true;
        moveAbleDown = true;
        moveAbleLeft = true;
        moveAbleRight = true;
        againstLeftWall = false;
        againstRightWall = false;
        maxSpeedConstant = speedConstant;
        render = GetComponent<SpriteRenderer>();
        animationRate = 9;
	}
	
	void FixedUpdate () {
		// move runs before checkInputs, so a key press changes vel on this step but position only
		// on the next.
		move();
        checkInputs();
        animate();
        updateInvincibility();
        // Decremented after checkInputs, so a bomb that sets 5 there allows the next one 5 steps
        // later.
        bombCooldown--;
        if (bombCooldown < 0)
        {
            bombCooldown = 0;
        }
        // Passing y 230 wins: the player is moved to (0, -100) and hidden, and state 1 lets
        // GlobalVariables end the game.
        if(pos.y > 230) {
        	pos.x = 0;
        	pos.y = -100;
        	transform.position = pos;
        	state = 1;
        	displayBombText.enabled = false;
        	displayScore.enabled = false;
        	render.enabled = false;
        }
	}

	void Update () {
		// GetKeyDown lasts one rendered frame, and not every frame runs a physics step.
		if(Input.GetKeyDown("space") && !stepped) {
			spacePressed = true;
		}
		// Reset so the next frame starts as one with no physics step yet.
		stepped = false;
	}

    void updateInvincibility()
    {
    	iFrames--;
    	if(iFrames < 0) {
    		iFrames = 0;
    	}
    }

    void move()
    {
        // With speedConstant k and an arrow held, speed settles at 0.1k/(1-k); k 0.5 gives 0.1 a
        // step, and a released key decays by k each step.
        vel *= speedConstant;
        pos += vel;
        transform.position = pos;
        if (vel.x < 0.001 && vel.x > -0.001)
        {
            vel.x = 0;
        }
        if (vel.y < 0.001 && vel.y > -0.001)
        {
            vel.y = 0;
        }
    }

    void accelerate(Vector2 acc)
    {
        vel += acc;
    }

    void animate() {
    	// Walking frames only advance while moving; a stop shows frame 0, and flipX keeps the last
    	// facing when vel.x is 0.
    	if(vel != Vector2.zero) {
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
			render.sprite = walkingAnimation[currentFrame];
			if(vel.x < 0) {
				render.flipX = true;
			} else if (vel.x > 0) {
				render.flipX = false;
			}
		} else {
			render.sprite = walkingAnimation[0];
		}
    }

    /// <summary>
    /// Runs every step of overlap, so its pushes add up: 0.2 down per step on a landslide, 0.3 down
    /// on Danger, 0.5 up on an ant lion.
    /// </summary>
    void OnTriggerStay2D(Collider2D other)
    {
        if (other.gameObject.tag == "Landslides")
        {
            moveable = false;
            accelerate(accDown * 2);
        }
        if (other.gameObject.tag == "Rocks" || other.gameObject.tag == "Finish")
        {
            // Undoes the damping cut made in OnTriggerEnter2D while the contact lasts.
            speedConstant = maxSpeedConstant;
            Rock rock = other.gameObject.GetComponent<Rock>();
            // If the rock can't move the way the player is heading, block each direction the rock
            // reports blocked and the player is moving along.
            if (rock != null && !rock.checkPushable(vel))
            {
                if (!rock.getPushAbleLeft() && vel.x < 0) {
                    moveAbleLeft = false;
                }
                if (!rock.getPushAbleRight() && vel.x > 0) {
                    moveAbleRight = false;
                }
                if (!rock.getPushAbleUp() && vel.y > 0) {
                    moveAbleUp = false;
                }
                if (!rock.getPushAbleDown() && vel.y < 0) {
                    moveAbleDown = false;
                }
            }
        }
        if (other.gameObject.tag == "Danger")
        {
            accelerate(accDown*3);
        }
        if (other.gameObject.tag == "AntLion")
        {
            accelerate(accUp*5);
        }
        if(other.gameObject.tag == "LeftWall") {
        	againstLeftWall = true;
        }
        if(other.gameObject.tag == "RightWall") {
        	againstRightWall = true;
        }
    }

    void OnTriggerEnter2D(Collider2D other)
    {
        if (other.gameObject.tag == "Rocks" || other.gameObject.tag == "Finish")
        {
        	// Counted before the test, so a second overlapping rock is not pushed and instead
        	// blocks every direction of current motion.
        	contactingRocks++;
            Rock rock = other.gameObject.GetComponent<Rock>();
            if (rock != null && rock.checkPushable(vel) && contactingRocks == 1)
            {
                // Pushing slows the player, e.g. 0.5 to 0.1, and moves the rock by the current
                // velocity once.
                speedConstant = speedConstant / 5;
                rock.push(vel);
            }
            else
            {
                if (vel.x < 0)
                {
                    moveAbleLeft = false;
                    
                }
                if (vel.x > 0)
                {
                    moveAbleRight = false;
                }
                if (vel.y > 0)
                {
                    moveAbleUp = false;
                }
                if (vel.y < 0)
                {
                    moveAbleDown = false;
                }
            }
        }
        if (other.gameObject.tag == "Wall")
        {
            // Wall contact blocks left, right and down by velocity, never up.
            checkWallCollisions();
        }
        if(other.gameObject.tag == "LeftWall") {
        	againstLeftWall = true;
       		moveAbleLeft = false;
        } else if(other.gameObject.tag == "RightWall") {
        	againstRightWall = true;
        	moveAbleRight = false;
        }
        if(other.gameObject.tag == "AntLion") {
        	// A hit grants 100 steps of immunity and knocks the player up 0.5; a bomb is spent and
        	// dropped if any remain, otherwise state 2 ends the game.
        	if(iFrames <= 0) {
        		iFrames = 100;
        		accelerate(accUp * 5);
	            if (bombCount > 0)
	            {
	                bombCount--;
	                displayBombText.text = "Bombs: " + bombCount.ToString();
	                Instantiate(bomb, transform.position, Quaternion.identity);
	                bombCooldown = 5;
	            } else {
	            	displayBombText.enabled = false;
	            	displayScore.enabled = false;
		        	pos.x = 0;
		        	pos.y = -150;
		        	transform.position = pos;
		        	state = 2;
		        	render.enabled = false;
		        }
	        }
        }
        if(other.gameObject.tag == "ScoreUp") {
        	Destroy(other.gameObject);
        	score += 500;
        	displayScore.text = "Score: " + score.ToString();
        }
        if(other.gameObject.tag == "BombPickUp") {
        	Destroy(other.gameObject);
        	bombCount++;
        	displayBombText.text = "Bombs: " + bombCount.ToString();
        }
        if(other.gameObject.tag == "SpeedUp") {
        	Destroy(other.gameObject);
        	// Speed-ups raise both speeds by 0.02 until maxSpeedConstant reaches 0.7, then give
        	// 100 points instead; from 0.6, five pickups bring it to about 0.7.
        	if(maxSpeedConstant < 0.7f) {
        		speedConstant += 0.02f;
	        	maxSpeedConstant += 0.02f;
	        	
		    } else {
		    	score += 100;
	        	displayScore.text = "Score: " + score.ToString();
		    } 
        }
    }

    void OnTriggerExit2D(Collider2D other)
    {
        // Any trigger exit, even a pickup's, restores arrow input and full speed and lowers the
        // rock count, clamped at 0.
        moveable = true;
        speedConstant = maxSpeedConstant;
        contactingRocks--;
        if(contactingRocks < 0) {
        	contactingRocks = 0;
        }
        // Leaving a rock beside a wall unblocks every direction except the one into that wall;
        // elsewhere all four reopen.
        if (other.gameObject.tag == "Rocks" && againstLeftWall == true) {
        	if (moveAbleUp == false)
            {
                moveAbleUp = true;
            }
            if (moveAbleDown == false)
            {
                moveAbleDown = true;
            }
            if (moveAbleRight == false)
            {
                moveAbleRight = true;
            }
        } else if (other.gameObject.tag == "Rocks" && againstRightWall == true) {
        	if (moveAbleUp == false)
            {
                moveAbleUp = true;
            }
            if (moveAbleDown == false)
            {
                moveAbleDown = true;
            }
            if (moveAbleLeft == false)
            {
                moveAbleLeft = true;
            }
        } else if(other.gameObject.tag == "LeftWall") {
        	againstLeftWall = false;
        	moveAbleLeft = true;
        } else if (other.gameObject.tag == "RightWall") {
        	againstRightWall = false;
        	moveAbleRight = true;
        } else if (other.gameObject.tag == "Rocks") {
            if (moveAbleUp == false)
            {
                moveAbleUp = true;
            }
            if (moveAbleDown == false)
            {
                moveAbleDown = true;
            }
            if (moveAbleRight == false)
            {
                moveAbleRight = true;
            }
            if (moveAbleLeft == false)
            {
                moveAbleLeft = true;
            }
        }
    }

    void checkWallCollisions()
    {
        if (vel.x < 0)
        {
            moveAbleLeft = false;
        }
        if (vel.x > 0)
        {
            moveAbleRight = false;
        }
        if (vel.y < 0)
        {
            moveAbleDown = false;
        }
    }

    void checkInputs()
    {

        // Only one direction applies per step, in order up, down, left, right; a blocked key falls
        // through to the next held one.
        if (moveable)
        {
            if (Input.GetKey(KeyCode.UpArrow) && moveAbleUp)
            {
                accelerate(accUp);
                accOld = accUp;
            }
            else if (Input.GetKey(KeyCode.DownArrow) && moveAbleDown)
            {
                accelerate(accDown);
                accOld = accDown;
            }
            else if (Input.GetKey(KeyCode.LeftArrow) && moveAbleLeft)
            {
                accelerate(accLeft);
                accOld = accLeft;
            }
            else if (Input.GetKey(KeyCode.RightArrow) && moveAbleRight)
            {
                accelerate(accRight);
                accOld = accRight;
            }
        }
        // spacePressed carries a press from a frame with no physics step; it and stepped are then
        // reset so Update can tell this step saw the press.
        if ((Input.GetKeyDown("space") || spacePressed) && bombCount > 0 && bombCooldown == 0)
        {
            bombCount--;
            displayBombText.text = "Bombs: " + bombCount.ToString();
            Instantiate(bomb, transform.position, Quaternion.identity);
            bombCooldown = 5;
        }
        spacePressed = false;
        stepped = true;
    }
    public Vector2 getVel() {
    	return vel;
    }

    public int getState() {
    	return state;
    }

    public string getScore() {
    	return score.ToString();
    }
}
