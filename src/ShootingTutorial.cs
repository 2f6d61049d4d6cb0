/*
 * Shows the ShootingText label while a Player-tagged collider is inside this trigger and hides it
 * on exit; Start hides it at the beginning.
 */
using UnityEngine;
using TMPro;

public class ShootingTutorial : MonoBehaviour
{
    public TextMeshProUGUI ShootingText;
    // Start is called before the first frame update
    void Start()
    {
        ShootingText.gameObject.SetActive(false);
    }

    void OnTriggerEnter2D(Collider2D collision)
    {
        if(collision.gameObject.CompareTag("Player"))
        {
            ShootingText.gameObject.SetActive(true);
        }
    }

    void OnTriggerExit2D(Collider2D collision)
    {
        if(collision.gameObject.CompareTag("Player"))
        {
            ShootingText.gameObject.SetActive(false);
        }
    }
}
