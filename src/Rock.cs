/*
 * Moves a pushable rock: Player calls push to shift it by the player's velocity, and trigger
 * callbacks step it back from other rocks and walls, clear the per-side flags that checkPushable
 * and the getters report, slide it down through landslides, and remove it on an explosion.
 */
using UnityEngine;

public class Rock : MonoBehaviour {
	private Vector2 pos;
    private Vector2 vel;
    /// <summary>
    /// Last nonzero push, used to tell which side hit an obstacle after vel has been cleared.
    /// </summary>
    private Vector2 velOld;
    private bool pushAbleUp;
    private bool pushAbleDown;
    private bool pushAbleLeft;
    private bool pushAbleRight;
    /// <summary>
    /// Set false on hitting a rock or wall and true on any exit.
    /// </summary>
    private bool pushable = true;
    /// <summary>
    /// Steps left before a nonzero vel is zeroed; a new push does not restart this count.
    /// </summary>
    private int refreshVelTimer = 10;
    public GameObject bombDrop;

	// Use this for initialization
	void Start () {
        pos.x = transform.position.x;
        pos.y = transform.position.y;
        vel = new Vector2(0, 0);
        velOld = new Vector2(0, 0);
        pushAbleUp = true;
        pushAbleDown = true;
        pushAbleLeft = true;
        pushAbleRight = true;
    }
	
	void FixedUpdate () {
        if (vel != Vector2.zero)
        {
            refreshVelTimer--;
            if (refreshVelTimer <= 0)
            {
                vel *= Vector2.zero;
                refreshVelTimer = 10;
            }
        }
    }

    public void push(Vector2 force)
    {
        vel = force;
        // Moves at once by the whole push, e.g. (0.1, 0) shifts x by 0.1, and only a nonzero push
        // replaces velOld.
        pos += vel;
        if(vel != Vector2.zero) {
        	velOld = vel;
        }
        transform.position = pos;
    }

    public bool getPushable() {
        return pushable;
    }

    public bool getPushAbleLeft()
    {
        return pushAbleLeft;
    }

    public bool getPushAbleRight()
    {
        return pushAbleRight;
    }

    public bool getPushAbleDown()
    {
        return pushAbleDown;
    }

    public bool getPushAbleUp()
    {
        return pushAbleUp;
    }

    public bool checkPushable(Vector2 v)
    {
        // False when v moves along a blocked side; a zero v, or one along only open sides, gives
        // true.
        if (!pushAbleLeft && v.x < 0)
        {
            return false;
        }
        else if(!pushAbleRight && v.x > 0)
        {
            return false;
        }
        else if(!pushAbleUp && v.y > 0)
        {
            return false;
        }
        else if(!pushAbleDown && v.y < 0)
        {
            return false;
        }
        return true;
    }

    void OnTriggerEnter2D(Collider2D other)
    {
        if (other.gameObject.tag == "Rocks" || other.gameObject.tag == "LeftWall" || other.gameObject.tag == "RightWall")
        {
            // Blocks the side the last push was heading, so a rock pushed right into another can't
            // be pushed right again until a trigger exit.
            if (velOld.x > 0)
            {
                pushAbleRight = false;
            }
            if(velOld.x < 0)
            {
                pushAbleLeft = false;
            }
            if (velOld.y > 0)
            {
                pushAbleUp = false;
            }
            if (velOld.y < 0)
            {
                pushAbleDown = false;
            }
            pushable = false;
            // Undoes the current vel once; vel may already be zero if its count ran out.
            pos += vel*-1;
            transform.position = pos;
        }
        if(other.gameObject.tag == "Explosion") {
        	// 40% of destroyed rocks leave a bombDrop.
        	if(Random.Range(0f,1f) >= 0.6f) {
        		Instantiate(bombDrop, transform.position, Quaternion.identity);
  			} 
        	Destroy(gameObject);
        }
    }

    void OnTriggerStay2D(Collider2D other)
    {
        if (other.gameObject.tag == "Rocks")
        {
            // While overlapping another rock, backs off by vel and velOld each step until the
            // overlap ends.
            pos += vel * -1;
            pos += velOld * -1;
            transform.position = pos;
        }
        if (other.gameObject.tag == "Landslides")
        {
            pos.y = pos.y - 0.3f;
            transform.position = pos;
        }
    }

    void OnTriggerExit2D(Collider2D other)
    {
        // Any exit, whatever the tag, reopens every side.
        pushable = true;

        if (pushAbleUp == false)
        {
            pushAbleUp = true;
        }
        if (pushAbleDown == false)
        {
            pushAbleDown = true;
        }
        if (pushAbleLeft == false)
        {
            pushAbleLeft = true;
        }
        if (pushAbleRight == false)
        {
            pushAbleRight = true;
        }
    }

}
