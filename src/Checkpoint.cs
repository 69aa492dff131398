using UnityEngine;

//this Script is meant to be attached to a checkpoint object that is specified in the GameController script
public class Checkpoint : MonoBehaviour
{
    public int checkpointNumber;
    public GameController gc;

    // Start is called before the first frame update
    void Start()
    {
        
    }

    // Update is called once per frame
    void Update()
    {
    }


    /// <summary>
    /// Only an object named exactly "Ball" counts. The checkpoint turns green only when the
    /// GameController accepts its number as higher than the active one.
    /// </summary>
    private void OnTriggerEnter2D(Collider2D collision) 
    {
        if(collision.gameObject.name == "Ball") {
            if(gc.trySetNewActiveCheckpoint(this.gameObject, checkpointNumber)) {
                this.gameObject.GetComponent<SpriteRenderer>().color = new Color(0.0f,1.0f,0.0f);
            }
        }
    }
}
