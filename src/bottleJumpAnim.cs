/*
 * Makes the object bounce in place. Whenever the feet circle touches whatIsGround, it sets the
 * velocity straight up at 10; otherwise it sets the isJumping animator flag. Falls get 1.5 times
 * extra gravity, and vertical speed feeds AnimMoveY every frame.
 */
using UnityEngine;

public class bottleJumpAnim : MonoBehaviour
{
    private Rigidbody2D rb;
    private Animator anim;
    private bool isGrounded;
    private bool isJumping;
    
    [SerializeField] private LayerMask whatIsGround;
    [SerializeField] private Transform feetPos;
    [SerializeField] private float feetRadius;

    // Start is called before the first frame update
    void Start()
    {
        rb = GetComponent<Rigidbody2D>();
        anim = GetComponentInChildren<Animator>();
    }

    // Update is called once per frame
    void Update()
    {
        anim.SetFloat("AnimMoveY", rb.velocity.y);

        isGrounded = Physics2D.OverlapCircle(feetPos.position, feetRadius, whatIsGround);

        if(isGrounded)
        {
            // Overwrites x as well, so any horizontal motion is cleared on every grounded frame.
            rb.velocity = Vector2.up * 10;
        }
        else
        {
            anim.SetBool("isJumping", true);
        }

        if(rb.velocity.y < 0f)
        {
            rb.velocity += Vector2.up * Physics2D.gravity.y * 1.5f * Time.deltaTime;
        }
    }
}
