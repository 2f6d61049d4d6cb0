/*
 * Acts as a switch that a player can press. When a collider tagged "CanPlayer" or "BottlePlayer"
 * enters the trigger, the prompt text appears and activation is allowed. Pressing RightShift while
 * allowed sets isButtonActivated, which nothing here clears. multipleButt reads that flag.
 */
using UnityEngine;
using TMPro;

public class Button : MonoBehaviour
{
    public TextMeshProUGUI TextActivate;
    bool activateButtonAllowed;
    public bool isButtonActivated = false;

    private void Start()
    {
        TextActivate.gameObject.SetActive(false);
    }

    void Update()
    {
        if (activateButtonAllowed && Input.GetKeyDown(KeyCode.RightShift))
        {
            Debug.Log("activated");
            ActivateButton();
        }

    }

    public void ActivateButton()
    {
        isButtonActivated = true;
    }

    private void OnTriggerEnter2D(Collider2D other)
    {
        if (other.tag == "CanPlayer" || other.tag == "BottlePlayer")
        {
            TextActivate.gameObject.SetActive(true);
            activateButtonAllowed = true;
        }

    }


    private void OnTriggerExit2D(Collider2D collision)
    {
        // This does not check the tag, so any collider that leaves hides the prompt and blocks
        // activation, even while a player is still inside.
        TextActivate.gameObject.SetActive(false);
        activateButtonAllowed = false;
    }
}
