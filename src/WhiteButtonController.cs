/*
 * Sets the "isActivated" trigger on every frame in which the plates' count equals maxButtons. For
 * example, maxButtons 3 needs three plates pressed.
 */
using UnityEngine;

public class WhiteButtonController : MonoBehaviour
{
    [HideInInspector]
    public int numActives;
    [SerializeField]
    private int maxButtons;
    [SerializeField]
    private Animator anim;
    // Update is called once per frame
    void Update()
    {
        if (numActives == maxButtons)
        {
            anim.SetTrigger("isActivated");
        }
    }
}
