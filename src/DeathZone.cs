using UnityEngine;

/*
This Script is meant to be added to an object that serves as a deathzone.
the gamecontroller has to be specified in this script
*/

public class DeathZone : MonoBehaviour
{
    public GameController gc;


    /// <summary>
    /// Both trigger and solid colliders reset the ball to its checkpoint. This lets the zone work
    /// either way.
    /// </summary>
    void OnTriggerEnter2D(Collider2D collision) 
    {
        if(collision.gameObject.name == "Ball") {
            gc.resetGame(false);
        }
    }

    void OnCollisionEnter2D(Collision2D collision)
    {
        if(collision.gameObject.name == "Ball")
        {
            gc.resetGame(false);
        }
    }
}
