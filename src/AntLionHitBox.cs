/*
 * Pushes a 2D body upward every physics step. Touching a Player- or Explosion-tagged trigger halts
 * the push until a 400 count runs out. Past height 100 the push grows once.
 */
using UnityEngine;

public class AntLionHitBox : MonoBehaviour{

    private Rigidbody2D rb;
    private bool moving = true;
    private int downTimer = 400;
    public float speedMult;
    private bool easy = true;

    void Start(){
        rb = GetComponent<Rigidbody2D>();
    }

    private void FixedUpdate(){
        if(moving) rb.AddForce(Vector2.up * speedMult);
        else{
            downTimer--;
            if(downTimer < 0){
                moving = true;
                downTimer = 400;
            }
        }

        if(transform.position.y > 100 && easy){
            easy = false;
            // Adds 60%, so a speedMult of 10 becomes 16; easy stays false, so this runs once.
            speedMult += speedMult * 0.6f;
        }
    }

    void OnTriggerEnter2D(Collider2D other){
        if(other.gameObject.tag == "Player" || other.gameObject.tag == "Explosion")
            moving = false;
    }
}
