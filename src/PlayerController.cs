/*
 * Rolls the ball from keyboard or tilt input by adding torque and force. It jumps only when
 * grounded and spins only when airborne, each behind its own cooldown. FixedUpdate reads input,
 * applies forces, counts down the timers and finally clamps velocity and spin. Update catches the
 * one-frame W and S key presses. The collision callbacks set isGrounded. The android methods only
 * store button state, which later physics steps act on.
 */
using UnityEngine;
using UnityEngine.UI;
using System;

//This script should be attached to a player object that holds a RigidBody2D and a collider
public class PlayerController : MonoBehaviour
{
    /// <summary>
    /// x is the remaining cooldown in seconds and y is the full cooldown it is set back to on use.
    /// The action is allowed once x is 0 or below.
    /// </summary>
    Vector2 jumpTimer;
    Vector2 spinTimer;

    public float maxManualSpin;
    public float maxManualSpeed;
    public float maxSpinSpeed;
    public float maxSpeedX;
    public float maxSpeedY;
    public float torque;
    public float acceleration;
    public float jumpPower;
    public float jumpCooldown;
    public float spinCooldown;
    public float spinPower;
    public GameController gameController;
    public FixRotationPod fixRotationPod;

    public Text debugTiltText;

    Rigidbody2D rb;
    Collider2D collider2D;
    private bool isGrounded;
    private bool isJumpButtonPressed;
    private int spinPressedDirection;

    // Start is called before the first frame update
    void Start()
    {
        collider2D = GetComponent<Collider2D>();
        rb = GetComponent<Rigidbody2D>();
        isGrounded = false;
        jumpTimer.x = 0.0f;
        jumpTimer.y = jumpCooldown;
        spinTimer.x = 0.0f;
        spinTimer.y = spinCooldown;
        if(gameController)
        {
            gameController.startTimer();
        }
        else
        {
            Debug.Log("No Gamecontroller assigned to Player Object!");
        }
    }

    // Update is called once per frame
    void FixedUpdate()
    {
        float xAxis = Input.GetAxis("Horizontal");
        if(xAxis == 0) {
            // Device tilt is used only when the keys give exactly 0. It is multiplied by 3 so a
            // tilt of about a third already reaches full input after the clamp.
            xAxis = Input.acceleration.x*3;
        }

        xAxis = Mathf.Clamp(xAxis, -1.0f, 1.0f);

        fixRotationPod.tiltPercent = xAxis;

        debugTiltText.text = "Tilt XAxis: " + xAxis;

        //because of the random spinning, the x got a little adjustment for rolling over the head, but stopping with wasd works
        if((-rb.angularVelocity < maxManualSpin && xAxis > 0) || (-rb.angularVelocity > -maxManualSpin && xAxis < 0)) {
            // Torque is added only while the spin in the input's direction is below maxManualSpin.
            // Negative torque turns clockwise, which rolls the ball toward positive x, so
            // angularVelocity and xAxis are both negated.
            rb.AddTorque(torque * -xAxis);
        }
        
        if((rb.velocity.x < maxManualSpeed && xAxis > 0) || (rb.velocity.x > -maxManualSpeed && xAxis < 0)){ 
            // Force is added only below maxManualSpeed in the input's direction. Faster speed
            // gained from slopes is kept, but steering does not raise it further.
            rb.AddForce(new Vector2(acceleration*xAxis, 0));
        }
        

        // While Space or the touch button is held, a jump is tried every step. The cooldown and
        // the ground check decide whether it happens.
        if(Input.GetKeyDown(KeyCode.Space) || Input.GetKey(KeyCode.Space) || isJumpButtonPressed) {
            tryJump();
        }


        // The touch buttons spin through androidTrySpin. The S and W keys are read in Update.
        if(spinPressedDirection == 1) {
            trySpin(1);
        }

        if(spinPressedDirection == -1) {
            trySpin(-1);
        }

        processTimers();
        restrictValues();
    }

    // A key-down lasts one rendered frame, which may run no physics step. S spins with positive
    // torque and W with negative torque.
    void Update()
    {
        if(Input.GetKeyDown(KeyCode.S)) {
            trySpin(1);
        }

        if(Input.GetKeyDown(KeyCode.W)) {
            trySpin(-1);
        }
    }

    void OnCollisionEnter2D(Collision2D collision)
    {
        isGrounded = hitBottom(collision);
    }

    void OnCollisionStay2D(Collision2D collision)
    {
        isGrounded = hitBottom(collision);
    }


    /// <summary>
    /// The first contact point counts as ground when it lies more than a quarter of the collider's
    /// height below its centre. For example, with height 1 and centre y 0, contacts below -0.25
    /// count. A CircleCollider2D must be on this object.
    /// </summary>
    private bool hitBottom(Collision2D collision)
    {
        Vector3 contactPoint = collision.contacts[0].point; 
        Vector3 center = GetComponent<CircleCollider2D>().bounds.center; 

        return contactPoint.y < center.y - (GetComponent<CircleCollider2D>().bounds.size.y/4); 
    }

    void OnCollisionExit2D(Collision2D collision)
    {
        // Any exit clears grounded, even if another contact remains, until the next Stay callback
        // sets it again.
        isGrounded = false;
    }

    public void tryJump()
    {
        if(jumpTimer.x <= 0.0f && isGrounded)
        {
            jumpTimer.x = jumpTimer.y;
            jump();
        }
    }

    private void jump()
    {
        rb.AddForce(new Vector2(0, jumpPower));
    }

    public void trySpin(int direction)
    {
        if(spinTimer.x <= 0.0f && !isGrounded)
        {
            spinTimer.x = spinTimer.y;
            spin(direction);
        }
    }

    private void spin(int direction)
    {
        // Zeroing the angular velocity first makes every spin reach the same rate, whatever the
        // earlier rotation.
        rb.angularVelocity = 0;
        rb.AddTorque(spinPower * direction);
    }

    private void processTimers()
    {
        float time = Time.fixedDeltaTime;
        if(jumpTimer.x > 0.0f){
            jumpTimer.x -= time;
            Mathf.Clamp(jumpTimer.x , 0.0f, jumpCooldown);
        }
        if(spinTimer.x > 0.0f){
            spinTimer.x -= time;
            Mathf.Clamp(spinTimer.x , 0.0f, spinCooldown);
        }
    }

    private void restrictValues()
    {
        // Downward speed is capped at 100, while upward speed is capped by maxSpeedY.
        rb.velocity = new Vector2(Mathf.Clamp(rb.velocity.x, -maxSpeedX, maxSpeedX), Mathf.Clamp(rb.velocity.y, -100.0f, maxSpeedY));
        rb.angularVelocity = Mathf.Clamp(rb.angularVelocity, -maxSpinSpeed, maxSpinSpeed);
    }

    public void androidTryJump(bool isJumpPressed)
    {
        isJumpButtonPressed = isJumpPressed;
    }

    public void androidTrySpin(int direction)
    {
        // The direction stays stored until this is called again, so a held button spins again each
        // time the cooldown runs out.
        spinPressedDirection = direction;
    }
}
