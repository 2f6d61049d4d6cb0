/*
 * Handles the can character's crush state. Each frame, unless disabled, it checks whether anything
 * on the whatIsHead layer overlaps a circle at headPos. That contact while bottleRb moves down
 * crushes the can: particles, mini-can animator flags, the "CanCrush" sound, and the head check is
 * turned off. Pressing RightControl while mini restores the normal can and turns the check back
 * on. Running and vertical animation follow rbCan's velocity.
 */
using UnityEngine;

public class CanAbility : MonoBehaviour
{
    [SerializeField] public bool isMiniCan;
    private bool contactBottle;
    private bool disableContact;

    [SerializeField] private Transform headPos;
    [SerializeField] private float headRadius;
    [SerializeField] private LayerMask whatIsHead;


    private Animator anim;
    
    private Rigidbody2D rbCan;
    private BoxCollider2D canBoxCol;
    private SpriteRenderer canSprite;

    [SerializeField]
    private Rigidbody2D bottleRb;

    public ParticleSystem CrushPS;
    void Start()
    {
        
        anim = gameObject.GetComponent<Animator>();
        rbCan = gameObject.GetComponent<Rigidbody2D>();
    }

    void Update()
    {

        if (!disableContact)
        {
            // While disableContact is set, contactBottle keeps its last value. The crush branch
            // already reset it to false.
            contactBottle = Physics2D.OverlapCircle(headPos.position, headRadius, whatIsHead);
        }

        if (Input.GetKeyDown(KeyCode.RightControl) && isMiniCan)
        {
            NormalCan();
        }
        // Requiring a negative y speed means the bottle crushes the can only when it comes down
        // onto the head, not when it rises past it.
        if (contactBottle && bottleRb.velocity.y < 0)
        {
            anim.SetTrigger("isContactBottle");

            Instantiate(CrushPS, headPos.position, Quaternion.identity);
            CrushPS.Play();
            // This turns off the head check, so the can is not crushed again while it is already
            // mini.
            disableContact = true;
            isMiniCan = true;
            anim.SetBool("isMiniCan", true);
            anim.SetBool("isNormalCan", false);

            
            AudioManager.instance.Play("CanCrush");
            contactBottle = false;
        }

        if (rbCan.velocity.x < 0)
        {
            anim.SetBool("isRunningRight", false);
            anim.SetBool("isRunningLeft", true);
        }
            
        else if (rbCan.velocity.x > 0)
        {
            anim.SetBool("isRunningLeft", false);
            anim.SetBool("isRunningRight", true);
        }
         
        else
        {
            anim.SetBool("isRunningRight", false);
            anim.SetBool("isRunningLeft", false);
        }
            

        anim.SetFloat("AnimMoveY", rbCan.velocity.y);
    }

    public void MiniCan()
    {
    }

    private void NormalCan()
    {
        isMiniCan = false;
        // This turns the head check back on, so the next downward contact can crush the can again.
        disableContact = false;

        anim.SetBool("isMiniCan", false);
        anim.SetBool("isNormalCan", true);
        anim.SetTrigger("desCrushCan");



    }

    void OnDrawGizmos()
    {
        Gizmos.color = Color.red;
        Gizmos.DrawWireSphere(headPos.position, headRadius);
    }
}
