using UnityEngine;

/// <summary>
/// Same two-player count as FinalTrigger, but it drives the Animator on this object.
/// </summary>
public class FinalBars : MonoBehaviour
{
    private int numPlayers;
    private Animator anim_bars;
    // Start is called before the first frame update
    void Start()
    {
        anim_bars = GetComponent<Animator>();
    }

    // Update is called once per frame
    void Update()
    {
        // The trigger is set every frame while exactly two Player colliders are inside.
        if (numPlayers == 2)
        {
            anim_bars.SetTrigger("isActivated");
        }
    }

    void OnTriggerEnter2D(Collider2D other)
    {
        if(other.gameObject.CompareTag("Player"))
        {
            numPlayers += 1;
        }
    }

    void OnTriggerExit2D(Collider2D other)
    {
        if(other.gameObject.CompareTag("Player"))
        {
            numPlayers -= 1;
        }
    }
}
