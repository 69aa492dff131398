/*
 * Eases an orthographic camera's size toward a target size and sets a TransformFollower's
 * horizontal offset. zoomOut and zoomIn only choose the target: either cameraSize plus
 * maxCameraSizeGrow, or cameraSize. FixedUpdate then moves the size part of the way there.
 * offsetPercent is written from outside and scaled by maxCameraXOffset.
 */
using UnityEngine;

public class CameraManager : MonoBehaviour
{
    private Camera camera;
    private TransformFollower transformFollower;
    private Vector2 zoomFromTo;
    public float offsetPercent;
    public float maxCameraXOffset;
    private float cameraSize;
    public float maxCameraSizeGrow;
    //changed manually for now
    public float damping = 2.0f;

    // Start is called before the first frame update
    void Start()
    {
        camera = GetComponent<Camera>();
        if(camera == null)
            Debug.Log("Could not find the camera object");
        transformFollower = GetComponent<TransformFollower>();
        if(transformFollower == null)
            Debug.Log("Could not find the transform follower object");
        zoomFromTo = new Vector2(7, 7);
        cameraSize = 7;
        camera.orthographicSize = cameraSize;
    }

    void FixedUpdate()
    {
        zoomFromTo.x = camera.orthographicSize;
        // Each step closes the fraction fixedDeltaTime*damping of the gap that remains. For
        // example, 0.02*2 closes 4%, so the size slows as it nears the target and does not
        // overshoot while that fraction stays below 1.
        camera.orthographicSize = Mathf.Lerp(zoomFromTo.x, zoomFromTo.y, Time.fixedDeltaTime * damping);

        transformFollower.offsetPosition.x = maxCameraXOffset * offsetPercent;
    }

    public void zoomOut()
    {
        zoomFromTo.x = cameraSize;
        zoomFromTo.y = cameraSize + maxCameraSizeGrow;
    }
    
    public void zoomIn()
    {
        zoomFromTo.x = cameraSize + maxCameraSizeGrow;
        zoomFromTo.y = cameraSize;
    }

}
