using UnityEngine;

public class CrushDetector : MonoBehaviour
{
    public int framesToBeCrushed;
    public GameController gc;
    private int crushedForAmountOfFrames;


    /// <summary>
    /// Counts physics steps of contact, not rendered frames. Only contact with "Ball" adds to the
    /// count, but the threshold is checked on any contact.
    /// </summary>
    void OnCollisionStay2D(Collision2D collision)
    {
        if(collision.gameObject.name == "Ball")
        {
            crushedForAmountOfFrames++;
        }

        if(crushedForAmountOfFrames >= framesToBeCrushed)
        {
            gc.resetGame(false);
        }
    }

    /// <summary>
    /// Leaving contact with any collider clears the count, so the ball must stay pinned without a
    /// break.
    /// </summary>
    void OnCollisionExit2D(Collision2D collision)
    {
        crushedForAmountOfFrames = 0;
    }



    // Start is called before the first frame update
    void Start()
    {
        crushedForAmountOfFrames = 0;
    }

    // Update is called once per frame
    void Update()
    {
        
    }
}
