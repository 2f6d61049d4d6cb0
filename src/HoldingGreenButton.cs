using UnityEngine;

/// <summary>
/// Green button that is active only while a collider is in its trigger.
/// </summary>
public class HoldingGreenButton : MonoBehaviour
{
    public bool ButtonActive;

    private void OnTriggerEnter2D(Collider2D other)
    {
        ButtonActive = true;
    }

    private void OnTriggerExit2D(Collider2D other)
    {
        ButtonActive = false;
    }
}
