using UnityEngine;
using System;

/// <summary>
/// A press that plays its clip once when the ball triggers it, and returns to its start state on a
/// level reset.
/// </summary>
public class HydraulicPress : MonoBehaviour, IResettableObject, ITriggableObject
{
    public GameController gc;
    public Animation hydraulicPressAnimation;
    public String animationName;

    Vector3 startPosition;

    // Awake runs before any Start, so the start position is kept before the GameController's
    // Start resets the press.
    void Awake()
    {
        this.startPosition = this.transform.position;
    }

    // Update is called once per frame
    void FixedUpdate()
    {
    }
        /// <summary>
        /// Rewinds and stops the clip. This puts normalizedTime back to 0 so the press can fire
        /// again.
        /// </summary>
        void IResettableObject.resetObject()
    {
        hydraulicPressAnimation[animationName].normalizedTime = 0.0f;
        hydraulicPressAnimation[animationName].time = 0.0f;
        hydraulicPressAnimation.Stop();

        this.transform.position = startPosition;
    }

    void ITriggableObject.triggerEvent(Collider2D collider)
    {
        activateHydraulicPress(collider);
    }

        private void activateHydraulicPress(Collider2D collision) 
    {
        // Fires only from the rewound state, so repeated triggers never restart a press that is
        // already moving.
        if(collision.gameObject.name == "Ball" && hydraulicPressAnimation[animationName].normalizedTime == 0.0f) {
            hydraulicPressAnimation[animationName].speed = 1f;
            hydraulicPressAnimation.Play();
        }
    }
}
