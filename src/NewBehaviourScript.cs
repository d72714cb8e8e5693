/*
 * Pushes a 2D body upward with a fixed force of 15 each physics step; a Player-tagged trigger
 * pauses the push for a while.
 */
using UnityEngine;

public class NewBehaviourScript : MonoBehaviour
{

    private Rigidbody2D rb;
    private bool moving = true;
    private int downTimer = 400;
    private float speedMult = 15;

    // Start is called before the first frame update
    void Start(){
        rb = GetComponent<Rigidbody2D>();
    }

    private void FixedUpdate()
    {
        if(moving) rb.AddForce(Vector2.up * speedMult);
        else{
            downTimer--;
            // The count passes below zero after 401 paused steps, then resets for the next hit.
            if(downTimer < 0){
                moving = true;
                downTimer = 400;
            }
        }
    }


    void OnTriggerEnter2D(Collider2D other){
        if(other.gameObject.tag == "Player")
            moving = false;
    }
}
