/*
 * Manages level state: it restarts the player and the registered resettable objects, keeps the
 * highest checkpoint reached, drives the camera from the player's speed and shows a level timer. A
 * hard reset, or any reset before a checkpoint is reached, sends the ball to startPoint and clears
 * the timer. Other resets return the ball to the active checkpoint and leave the timer running.
 * Start must find the player's Rigidbody2D and PlayerController and the CameraManager on this
 * object, because FixedUpdate uses them every step.
 */
using System;
using UnityEngine;
using UnityEngine.UI;

public class GameController : MonoBehaviour
{

    private float levelTime;
    //timer variabler
    private bool timeStarted;
    private bool timeStopped;

    /// <summary>
    /// Counts calls to incrementHardResetCounter. Above 20 it forces a hard reset and starts again
    /// from 0.
    /// </summary>
    private int hardResetCounter;
    /// <summary>
    /// 0 means no checkpoint has been reached, so only checkpoint numbers above 0 can ever be
    /// accepted.
    /// </summary>
    private int activeCheckpointNumber;
    private GameObject activeCheckpoint;

    private CameraManager cameraManager;

    /// <summary>
    /// On every reset, the IResettableObject component of each entry is reset. Entries without one
    /// are skipped.
    /// </summary>
    public System.Collections.Generic.List<GameObject> resettableObjects;

    public GameObject startPoint;
    public GameObject playerObject;
    private Rigidbody2D playerRigidBody;
    private PlayerController playerController;

    public Text timerText;
    
    void Start()
    {
        hardResetCounter = 0;
        levelTime = 0.0f;
        activeCheckpointNumber = 0;
        timeStarted = false;
        timeStopped = false;

        playerRigidBody = playerObject.GetComponent<Rigidbody2D>();
        if(playerRigidBody == null)
            Debug.Log("Could not find Rigid Body of the player");

        playerController = playerObject.GetComponent<PlayerController>();
        if(playerController == null)
            Debug.Log("Could not find playerController of the player");

        cameraManager = GetComponent<CameraManager>();
        if(cameraManager == null)
           Debug.Log("Could not find camera manager");

        resetGame(true);
    }

    public void resetGame(bool hardReset)
    {
        // A soft reset with number 0 also takes this path, since activeCheckpoint is only set
        // together with a number above 0.
        if(activeCheckpointNumber == 0 || hardReset)
        {
            timeStarted = true;
            timeStopped = false;
            activeCheckpointNumber = 0;
            foreach(GameObject o in resettableObjects)
            {
                IResettableObject c = (IResettableObject) o.GetComponent(typeof(IResettableObject));
                if(c != null) {
                    c.resetObject();
                }
            }

            playerObject.transform.position = startPoint.transform.position;
            playerRigidBody.velocity = new Vector2(0,0);
            playerRigidBody.angularVelocity = 0;
            levelTime = 0.0f;
        } else {
            // Only the position goes back to the checkpoint. levelTime and the checkpoint are
            // kept, so the run's time keeps counting.
            playerObject.transform.position = activeCheckpoint.transform.position;
            foreach(GameObject o in resettableObjects)
            {
                IResettableObject c = (IResettableObject) o.GetComponent(typeof(IResettableObject));
                if(c != null) {
                    c.resetObject();
                }
            }
        }
        // Clearing both velocities after either path stops the ball from carrying momentum into
        // the restart.
        playerRigidBody.velocity = new Vector2(0,0);
        playerRigidBody.angularVelocity = 0;
    }

    public bool trySetNewActiveCheckpoint(GameObject checkpoint, int checkpointNumber)
    {
        // Only a higher number is accepted, so touching an earlier or the same checkpoint again
        // returns false.
        if(checkpointNumber > activeCheckpointNumber) {
            activeCheckpoint = checkpoint;
            activeCheckpointNumber = checkpointNumber;
            return true;
        }
        return false;
    }

    public void stopTimer() 
    {
        timeStopped = true;
    }

    public void startTimer() 
    {
        timeStarted = true;
    }

    public void incrementHardResetCounter()
    {
        hardResetCounter++;
        //high number chosen to prevent accidental hard reset when restarting the game by resetting player
        //object position by the game manager when pressing 'r'
        if(hardResetCounter > 20)
        {
            resetGame(true);
            hardResetCounter = 0;
        }
    }
    // A key-down lasts one rendered frame, which may run no physics step, so it is read here.
    void Update()
    {
        if(Input.GetKeyDown(KeyCode.R))
        {
            resetGame(true);
        }
    }

    void FixedUpdate()
    {
        //camera
        if(Math.Abs(playerRigidBody.velocity.x) > (playerController.maxManualSpeed + 2.0f))
        {
            // Zooms out only when horizontal speed is above maxManualSpeed + 2, beyond what
            // steering alone adds. For example, with 10 the speed must be above 12.
            cameraManager.zoomOut();
        }
        else
        {
            cameraManager.zoomIn();
        }

        // The signed ratio of x speed to maxSpeedX. For example, -6 with a maximum of 12 gives
        // -0.5, which shifts the camera half of maxCameraXOffset to the left.
        cameraManager.offsetPercent = Math.Abs(playerRigidBody.velocity.x / playerController.maxSpeedX) * ((playerRigidBody.velocity.x < 0) ? -1 : 1);


        // The timer only counts after it has started and before stopTimer is called.
        if(timeStarted && !timeStopped)
        {
            levelTime += Time.fixedDeltaTime;
            // For levelTime 75.437: min = 1, sek = 15, hundredths = 437/10 = 43, shown as
            // "1:15:43". Minutes wrap at 60.
            int min = (int) (levelTime/60) % 60;
            int sek = (int) (levelTime % 60);
            int hundredths = ((int) (levelTime*1000) % 1000)/10;
            timerText.text = min.ToString("D1") + ":" + sek.ToString("D2") + ":" + hundredths.ToString("D2");
        }
    }
}
