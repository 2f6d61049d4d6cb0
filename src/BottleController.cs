/*
 * Moves, jumps and animates the bottle character, and breaks it after a hard fall. FixedUpdate
 * reads the Horizontal1 and Vertical1 axes. In NORMAL state it accelerates the body through Move.
 * In either state it adds extra gravity while the body falls and marks gonnaBreak once the
 * downward speed passes breakingVelocity. Update checks the ground, handles the jump and its 0.1 s
 * cooldown, sets the animator values for aiming and running, and starts or stops the "step2"
 * sound. A collision with "Ground" while gonnaBreak is set plays the break animation and, 2 s
 * later, asks GameManager to reset the bottle. BottleAbility writes state to freeze movement while
 * charging.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class BottleController : MonoBehaviour
{
    private Rigidbody2D rb;
    [SerializeField] private float maxSpeed = 3.5f;
    [SerializeField] private float acc;
    [SerializeField] private float ready2stop;
    [SerializeField] private float jumpForce;
    private bool isGrounded=true;
    private bool isJumping;
    [SerializeField] private GameObject jumpParticles;

    [SerializeField] private Transform feetPos;
    [SerializeField] private float feetRadius;
    [SerializeField] private LayerMask whatIsGround;

    private float fallGravity = 1.5f;
    private Animator anim;

    [HideInInspector]
    public enum State
    {
        NORMAL,
        SHOOTING
    }
    [HideInInspector]
    public State state;

    [SerializeField] float breakingVelocity;
    private bool gonnaBreak;
    private bool bottleChange;
    private bool canJump = true;
    void Start()
    {
        rb = GetComponent<Rigidbody2D>();
        anim = GetComponentInChildren<Animator>();
        state = State.NORMAL;
    }

    void FixedUpdate()
    {
        float x1 = Input.GetAxisRaw("Horizontal1");
        float y1 = Input.GetAxisRaw("Vertical1");
        // Move only looks at the sign of x, so normalizing a diagonal input does not change how
        // fast it accelerates.
        Vector2 dir1 = new Vector2(x1, y1).normalized;
        switch (state)
            {
            case State.NORMAL:
                Move(dir1);
                break;
            case State.SHOOTING:
                break;
            }
            if (rb.velocity.y < 0)
            {
                // This adds 1.5 times the world gravity on top of the body's own gravity on each
                // physics step, so falls are faster than rises. Time.deltaTime equals the fixed
                // step inside FixedUpdate.
                rb.velocity += Vector2.up * Physics2D.gravity.y * fallGravity * Time.deltaTime;
                // breakingVelocity must be negative to act as a fall-speed limit. Once set,
                // gonnaBreak is cleared only by Break.
                if (rb.velocity.y < breakingVelocity)
                    gonnaBreak = true;
            }

    }

    void Update()
    {
        //solucion errordejump
        isGrounded = Physics2D.OverlapCircle(feetPos.position, feetRadius, whatIsGround);
        if (isGrounded)
        {
            isJumping = false;
        }

        switch (state)
        {
            case State.NORMAL:
                anim.SetBool("isShooting", false);

                //jumping
                if  (Input.GetButtonDown("Vertical1") && isGrounded && canJump)
                {
                    // This replaces the whole velocity with (0, jumpForce), so horizontal speed
                    // drops to zero and Move builds it up again from there.
                    rb.velocity = Vector2.up * jumpForce;
                    isJumping = true;
                    // The 0.1 s cooldown stops a second jump in the frames right after take-off,
                    // while the feet circle may still overlap the ground.
                    canJump = false;
                    StartCoroutine(CooldownJump());
                    Instantiate(jumpParticles, feetPos.position, Quaternion.identity);
                }
                anim.SetFloat("ShootingX", 0); anim.SetFloat("ShootingY", 0);
                break;
            case State.SHOOTING:
                anim.SetBool("isShooting", true);

                // Each key sets one aiming pose: A gives (-1,-1), D gives (1,-1) and W gives
                // (0,1). The pose is set only on the key press and lasts until another key is
                // pressed or the state returns to NORMAL, which resets it to (0,0).
                if (Input.GetKeyDown(KeyCode.A))
                {
                    anim.SetFloat("ShootingX", -1); anim.SetFloat("ShootingY", -1);
                }
                else if (Input.GetKeyDown(KeyCode.D))
                {
                    anim.SetFloat("ShootingX", 1); anim.SetFloat("ShootingY", -1);

                }
                else if (Input.GetKeyDown(KeyCode.W))
                {
                    anim.SetFloat("ShootingX", 0); anim.SetFloat("ShootingY", 1);

                }
                break;
        }

        if (rb.velocity.x < 0)
        {
            anim.SetBool("isRunningRight", false);
            anim.SetBool("isRunningLeft", true);
            // The step sound starts only when it is not already playing, so it is not restarted
            // every frame while the bottle runs.
            if(!AudioManager.instance.IsPlaying("step2"))
                AudioManager.instance.Play("step2");
        }
            
        else if (rb.velocity.x > 0)
        {
            anim.SetBool("isRunningLeft", false);
            anim.SetBool("isRunningRight", true);
            if (!AudioManager.instance.IsPlaying("step2"))
                AudioManager.instance.Play("step2");
        }
           
        else
        {
            anim.SetBool("isRunningRight", false);
            anim.SetBool("isRunningLeft", false);
            if (AudioManager.instance.IsPlaying("step2"))
                AudioManager.instance.Stop("step2");
        }
            

        anim.SetFloat("AnimMoveX", rb.velocity.x);
        anim.SetFloat("AnimMoveY", rb.velocity.y);

        if (isJumping)
            anim.SetBool("isJumping", true);
        else
        {
            anim.SetBool("isJumping", false);

        }
    }
    /// <summary>
    /// Accelerates by acc·dt toward the input direction. With no input it slows by acc·dt each step
    /// until |speed| is within ready2stop·dt, then snaps to 0. For example, with ready2stop 5 and
    /// dt 0.02 the snap threshold is 0.1, so a speed of 0.08 becomes 0. The vertical speed is kept
    /// as it is.
    /// </summary>
    private void Move(Vector2 dir)
    {
        Vector2 speed = rb.velocity;
        if (dir.x < 0 && speed.x < maxSpeed)
            speed.x -= acc * Time.deltaTime;
        else if (dir.x > 0 && speed.x > -maxSpeed)
            speed.x += acc * Time.deltaTime;
        else if (speed.x > ready2stop * Time.deltaTime)
            speed.x -= acc * Time.deltaTime;
        else if (speed.x < -ready2stop * Time.deltaTime)
            speed.x += acc * Time.deltaTime;
        else
            speed.x = 0;


        // The input branches only compare against the opposite limit, so speed can overshoot. For
        // example, holding left at -3.4 with acc·dt of 0.2 gives -3.6, which is clamped to -3.5.
        if (speed.x > maxSpeed)
            speed.x = maxSpeed;
        else if (speed.x < -maxSpeed)
            speed.x = -maxSpeed;

        rb.velocity = new Vector2(speed.x, rb.velocity.y);
    }
 


    void OnDrawGizmos()
    {
        Gizmos.color = Color.red;
        Gizmos.DrawWireSphere(feetPos.position, feetRadius);
    }
    public void Reset()
    {
        // Removes the cap that BottleAbility last spawned, if any, so that no cap stays in flight
        // after a reset.
        Destroy(GetComponent<BottleAbility>().capObject);
        isGrounded = true;
        isJumping = false;
    }

    void Break()
    {
        // FindObjectOfType uses the first GameManager it finds in the scene.
        FindObjectOfType<GameManager>().ResetBottle();
        gonnaBreak = false;
    }

    private void OnCollisionEnter2D(Collision2D other)
    {
        if (other.gameObject.CompareTag("Ground") && gonnaBreak )
        {
            Debug.Log("BREAK");
            anim.SetTrigger("BottleBreak");
            // The 2 s delay lets the break animation play first. Every Ground contact before Break
            // runs schedules another Break, because gonnaBreak stays set until then.
            Invoke("Break", 2f);
        }
    }

    private void OnTriggerEnter2D(Collider2D collision)
    {
        if (collision.tag == "Changelvl")
        {
            // bottleChange stays true while the bottle is inside a "Changelvl" trigger. Other code
            // reads it through getBottleChange.
            bottleChange = true;
        }
    }

    private void OnTriggerExit2D(Collider2D collision)
    {
        if (collision.tag == "Changelvl")
        {
            bottleChange = false;
        }
    }

    public bool getBottleChange()
    {
        return bottleChange;
    }

    IEnumerator CooldownJump()
    {
        yield return new WaitForSeconds(0.1f);
        canJump = true;

    }
    
}
