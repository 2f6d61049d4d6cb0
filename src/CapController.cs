using UnityEngine;

/// <summary>
/// The fired cap: SetUp launches it along the bottle's aim, and from then on it reports open.
/// </summary>
public class CapController : MonoBehaviour
{
    [SerializeField] private float speed;
    private bool isOpen;

    public void SetUp(Vector2 dir)
    {
        GetComponent<Rigidbody2D>().velocity = dir * speed;
        isOpen = true;
    }

    public bool GetisOpen()
    {
        return isOpen;
    }
}
