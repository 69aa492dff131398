/*
 * Forwards any collider entering this trigger to the ITriggableObject of each listed object.
 * Listed objects without one are skipped.
 */
using UnityEngine;

public class TriggerZone : MonoBehaviour
{

    public GameObject[] objectsToTrigger;
    /// <summary>
    /// When true, the forwarding repeats on every stay callback while the collider remains inside.
    /// </summary>
    public bool triggerOnStay = false;

    void OnTriggerEnter2D(Collider2D collision) 
    {
        triggerEvent(collision);
    }

    void OnTriggerStay2D(Collider2D collision) 
    {
        if(triggerOnStay)
        {
            triggerEvent(collision);
        }
    }

    void triggerEvent(Collider2D collision)
    {

        foreach(GameObject o in objectsToTrigger)
        {
            ITriggableObject c = (ITriggableObject) o.GetComponent(typeof(ITriggableObject));
            if(c != null) {
                c.triggerEvent(collision);
            }
        }
    }

}
