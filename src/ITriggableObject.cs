/*
 * Receives colliders that a TriggerZone forwards to the objects it lists.
 */
using UnityEngine;

public interface ITriggableObject
{
    void triggerEvent(Collider2D collider);
}
