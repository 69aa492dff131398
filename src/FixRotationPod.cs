using UnityEngine;

/// <summary>
/// Holds an object at its starting orientation. It can optionally add a yaw of tiltPercent *
/// maxRotation degrees.
/// </summary>
public class FixRotationPod : MonoBehaviour
{
	Quaternion rotation;
    Quaternion startRotation;
    Quaternion lastRotation;

    public float tiltPercent;
    public float maxRotation;

	/*
    Keeps the initial rotation of the object, no matter what transformations other objects perform on it.
    Keep in mind that there is a default delay.
    isStatic should be used to prevent the delay if you want to keep it rotated in its initial state.
    */

	public bool isStatic;

	// Use this for initialization
	void Awake () {
        startRotation = transform.rotation;
        lastRotation = startRotation;
	}
	
	// Update is called once per frame
	void LateUpdate () 
    {
        if(!isStatic)
        {
            transform.rotation = startRotation;
            // The rotation is about the local Y axis. With tiltPercent 0.5 and maxRotation 30, the
            // object turns 15 degrees.
            transform.Rotate(new Vector3(0.0f, tiltPercent*maxRotation, 0.0f), Space.Self);
        }
        else
        {
            transform.rotation = startRotation;
        }
	}
}
