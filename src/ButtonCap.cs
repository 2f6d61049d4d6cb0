/*
 * Deactivates the assigned collider object once anything tagged Cap enters this trigger.
 */
using UnityEngine;

public class ButtonCap : MonoBehaviour
{
    [SerializeField] GameObject collider;
    void OnTriggerEnter2D(Collider2D other)
    {
        if(other.gameObject.CompareTag("Cap"))
        {
            collider.SetActive(false);
        }
    }
}
