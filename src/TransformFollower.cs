/*
 * Follows a target transform. In each physics step, x eases toward the target's x plus
 * offsetPosition.x, while y and z snap straight to the target plus the offset. Start places the
 * object on the target at once.
 */
using UnityEngine;

public class TransformFollower : MonoBehaviour
{
    [SerializeField]
    private Transform target;

    [SerializeField]
    public Vector3 offsetPosition;

    [SerializeField]
    private Space offsetPositionSpace = Space.Self;

    public float damping = 2.0f;

    void Start()
    {
        if (target != null)
            transform.position = target.transform.position;
    }

    void FixedUpdate()
    {
        Refresh();
    }

    public void Refresh()
    {
        if (target == null)
        {
            Debug.LogWarning("Missing target ref !", this);
            return;
        }
        // moves smooth in x-axis
        float newXPosTarget = target.position.x + offsetPosition.x;
        float newXPos = transform.position.x;
        // Closes damping*deltaTime of the gap each step. For example, 2*0.02 closes 4%. Inside
        // FixedUpdate, Unity reports deltaTime as the fixed step.
        newXPos = Mathf.Lerp(newXPos, newXPosTarget, damping*Time.deltaTime);
        
        // calculating the new position
        transform.position = new Vector3(newXPos, target.position.y + offsetPosition.y, target.position.z + offsetPosition.z);
        
    }
}
