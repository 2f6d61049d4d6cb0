/*
 * Drives the can character. FixedUpdate reads raw horizontal input and passes it to Move, which
 * sets an accelerated and clamped horizontal velocity; it then adds extra downward pull while
 * falling. Unless the CanAbility component reports isMiniCan, FixedUpdate also sets the run and
 * jump animator values and starts or stops the step1 sound. Update checks ground contact with a
 * circle at feetPos, sends Escape to the main menu and handles jumping, which a 0.1 second
 * coroutine cooldown gates. Trigger callbacks track whether the can is inside a Changelvl-tagged
 * zone, and getCanChangeLvl exposes that flag.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.SceneManagement;

public class CanMovement : MonoBehaviour
{
    private Rigidbody2D rbCan;
    [SerializeField] private float acc;
    /// <summary>
    /// Speed cap in units per second, applied in both directions at the end of Move.
    /// </summary>
    [SerializeField] private float maxSpeed = 3.5f;
    /// <summary>
    /// Dead zone for stopping in Move: with no input, a speed within ready2stop times the frame
    /// time is snapped to zero instead of being slowed by acc.
    /// </summary>
    [SerializeField] private float ready2stop;
    private Animator animator;
    private bool isGrounded = true;
    [SerializeField] private float jumpForce;
    /// <summary>
    /// Multiplier for the extra gravity added each physics step while velocity.y is negative, so
    /// falls end up faster than rises.
    /// </summary>
    private float fallGravity = 1.5f;
    private bool isJumping;
    private bool canJump = true;
    [SerializeField] private GameObject jumpParticles;
    [SerializeField] private Transform feetPos;
    [SerializeField] private float feetRadius;

    [SerializeField] private LayerMask whatIsGround;
    private CanAbility caScript;
    private bool canChangeLvl;

    void Start()
    {
        rbCan = GetComponent<Rigidbody2D>();
        animator = GetComponent<Animator>();
        caScript = GetComponent<CanAbility>();
        animator.SetBool("isNormalCan", true);
    }

    void FixedUpdate()
    {
        float moveInput = Input.GetAxisRaw("Horizontal"); //horizontal axis input
        Vector2 dir = new Vector2(moveInput, 0f);

        Move(dir);

        // Adds gravity again, scaled by fallGravity, only while descending; with gravity.y at
        // -9.81 and fallGravity 1.5, a 0.02 s step takes about 0.29 off velocity.y.
        if(rbCan.velocity.y < 0f)
        {
            rbCan.velocity += Vector2.up * Physics2D.gravity.y * fallGravity * Time.deltaTime;
        } 

        // Animation and footstep audio are skipped entirely while isMiniCan is set, so the
        // animator values keep whatever they last held.
        if(!caScript.isMiniCan){
            if (rbCan.velocity.x < 0f) //move to the left
            {
                animator.SetBool("isRunningRight", false);
                animator.SetBool("isRunningLeft", true);
                if(!AudioManager.instance.IsPlaying("step1")){
                    AudioManager.instance.Play("step1");
                }
            }
            else if (rbCan.velocity.x > 0f) //move to the right
            {
                animator.SetBool("isRunningLeft", false);
                animator.SetBool("isRunningRight", true);
                if(!AudioManager.instance.IsPlaying("step1")){
                    AudioManager.instance.Play("step1");
                }
            }
            else
            {
                animator.SetBool("isRunningRight", false);
                animator.SetBool("isRunningLeft", false);
                // Stop is called only when the clip is playing, so it is not called again on every
                // idle physics step.
                if(AudioManager.instance.IsPlaying("step1")){
                    AudioManager.instance.Stop("step1");
                }
            }

            animator.SetFloat("AnimMoveX", dir.x);
            animator.SetFloat("AnimMoveY", rbCan.velocity.y);

            if (isJumping)
            {
                animator.SetBool("isJumping", true);
            }
            else
            {
                animator.SetBool("isJumping", false);
            }
        }

        

    }

    void Update()
    {
        // A collider on whatIsGround within feetRadius of feetPos counts as ground, and touching
        // it clears isJumping.
        isGrounded = Physics2D.OverlapCircle(feetPos.position, feetRadius, whatIsGround);
        if (isGrounded)
        {
            isJumping = false;
        }

        if(Input.GetKeyDown(KeyCode.Escape)) //quit current level
        {
            SceneManager.LoadScene("MainMenu");
        }

        if(!caScript.isMiniCan){
            // A jump needs a fresh Vertical press, ground contact and canJump. canJump stays false
            // for 0.1 s after a jump, because the ground check can still pass right after takeoff
            // and would otherwise allow a second jump.
            if (Input.GetButtonDown("Vertical") && isGrounded && canJump) //jump
            {
                // Replaces the whole velocity, so horizontal speed is zero until the next Move
                // call rebuilds it from input.
                rbCan.velocity = Vector2.up * jumpForce;
                isJumping = true;
                canJump = false;
                StartCoroutine(CooldownJump());

                Instantiate(jumpParticles, feetPos.position, Quaternion.identity);
            }
        }
        

    }

    /// <summary>
    /// Move works on a copy of the velocity. Held input adds or subtracts acc per frame, no input
    /// slows the can toward zero by acc, and speeds inside the ready2stop dead zone snap to zero.
    /// Example: acc 20, a 0.02 s step, ready2stop 5 and v.x of 1 with no input gives 0.6 on the
    /// next step. The result is clamped to plus or minus maxSpeed, and only x is written back,
    /// leaving y to physics.
    /// </summary>
    void Move(Vector2 dir) //standard move function
    {
        Vector2 v = rbCan.velocity;

        if (dir.x < 0 && v.x < maxSpeed)
        {
            
            v.x -= acc * Time.deltaTime;
        }
        else if (dir.x > 0 && v.x > -maxSpeed)
        {
            v.x += acc * Time.deltaTime;
        }
        else if (v.x > ready2stop * Time.deltaTime)
        {
            v.x -= acc * Time.deltaTime;
        }
        else if (v.x < -ready2stop * Time.deltaTime)
        {
            v.x += acc * Time.deltaTime;
        }
        else
        {
            v.x = 0;
        }

        // Clamping afterwards catches overshoot from the acceleration step and any speed set from
        // outside.
        if (v.x > maxSpeed)
        {
            v.x = maxSpeed;
        }
        else if (v.x < -maxSpeed)
        {
            v.x = -maxSpeed;
        }

        rbCan.velocity = new Vector2(v.x, rbCan.velocity.y);
    }

    /// <summary>
    /// Only the Changelvl tag is checked; other triggers leave canChangeLvl unchanged.
    /// </summary>
    void OnTriggerEnter2D(Collider2D collision)
    {
        if (collision.tag == "Changelvl")
        {
            canChangeLvl = true;
        }
    }

    void OnTriggerExit2D(Collider2D collision)
    {
        if (collision.tag == "Changelvl")
        {
            canChangeLvl = false;
        }
    }

    public bool getCanChangeLvl()
    {
        return canChangeLvl;
    }

    void OnDrawGizmos() //ground check circle
    {
        Gizmos.color = Color.red;
        Gizmos.DrawWireSphere(feetPos.position, feetRadius);
    }

    /// <summary>
    /// Re-enables jumping after 0.1 s of scaled game time.
    /// </summary>
    IEnumerator CooldownJump()
    {
        yield return new WaitForSeconds(0.1f);
        canJump = true;
    }

    
}
