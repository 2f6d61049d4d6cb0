/*
 * Works like WhiteButton and also drives a separate bars animator: "isActivated" on press and
 * "isDesactivated" on release. Any collider leaving releases the plate and lowers numActives.
 */
using UnityEngine;

public class WhiteButton3 : MonoBehaviour
{
    WhiteButtonController controller;
    bool isActivated;

    Animator anim;

    [SerializeField] private Animator anim_bars;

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
            controller.numActives++;
            isActivated = true;
            anim.SetTrigger("goDown");

            anim_bars.SetTrigger("isActivated");
        }
    }

    private void OnTriggerExit2D(Collider2D collision)
    {
        if (isActivated)
        {
            anim.SetTrigger("goUp");
            anim_bars.SetTrigger("isDesactivated");
            controller.numActives--;
            isActivated = false;
        }
    }
}
