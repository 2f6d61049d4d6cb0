using UnityEngine;

/// <summary>
/// Sound test: starts "AstralProjection" on load and plays one clip each on the A, S and D keys.
/// </summary>
public class TrySounds : MonoBehaviour
{
    // Start is called before the first frame update
    void Start()
    {
        AudioManager.instance.Play("AstralProjection");
    }

    // Update is called once per frame
    void Update()
    {
        if(Input.GetKeyDown(KeyCode.A))
        {
            AudioManager.instance.Play("CanCrush");
        }

        if(Input.GetKeyDown(KeyCode.S))
        {
            AudioManager.instance.Play("step1");
        }

        if(Input.GetKeyDown(KeyCode.D))
        {
            AudioManager.instance.Play("step2");
        }
    }
}
