using UnityEngine;

//this Script is meant to be attached to a goal object that references the GameController script
public class Goal : MonoBehaviour
{
    public GameController gc;

    // Start is called before the first frame update
    void Start()
    {
        if(!gc)
        {
            Debug.Log("No GameController set in " + this.name);
        }
    }

    /// <summary>
    /// Reaching the goal only stops the timer. It does not end or reset the level.
    /// </summary>
    void OnTriggerEnter2D(Collider2D other)
    {
        if(other.name == "Ball"){
            gc.stopTimer();
        }
    }
}
