/*
 * Works as a pressure plate that counts toward the parent's WhiteButtonController.numActives. Any
 * collider entering presses it once, and the isActivated flag keeps each increment paired with one
 * decrement. When cap is set, only a "Cap"-tagged collider leaving releases it. Otherwise any
 * collider leaving does.
 */
using UnityEngine;

public class WhiteButton : MonoBehaviour
{
    WhiteButtonController controller;
    bool isActivated;
    [SerializeField]
    private bool cap;

    Animator anim;
    // Start is called before the first frame update
    void Start()
    {
        anim = GetComponentInChildren<Animator>();
        controller = GetComponentInParent<WhiteButtonController>();
    }

    private void OnTriggerEnter2D(Collider2D collision)
    {
        if (!isActivated)
        {
            // The isActivated check prevents a second collider from counting the same plate twice.
            controller.numActives++;
            isActivated = true;
            anim.SetTrigger("goDown");
        }
    }

    /// <summary>
    /// For example, with cap set, a player leaving while the cap rests on the plate keeps it
    /// pressed.
    /// </summary>
    private void OnTriggerExit2D(Collider2D collision)
    {
        if (cap)
        {
            if (collision.gameObject.CompareTag("Cap") && isActivated)
            {
                anim.SetTrigger("goUp");
                controller.numActives--;
                isActivated = false;
            }
        }
        else if (isActivated)
        {
            anim.SetTrigger("goUp");
            controller.numActives--;
            isActivated = false;
        }
        
    }
}
