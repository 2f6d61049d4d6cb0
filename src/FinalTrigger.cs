/*
 * Counts Player-tagged colliders inside this trigger and fires the isActivated trigger on the
 * assigned bars animator on every frame in which the count equals two.
 */
using UnityEngine;

public class FinalTrigger : MonoBehaviour
{
   /// <summary>
   /// Goes up on each enter and down on each exit of a Player-tagged collider.
   /// </summary>
   private int numPlayers;

    [SerializeField] private Animator anim_bars;

    // Update is called once per frame
    void Update()
    {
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
