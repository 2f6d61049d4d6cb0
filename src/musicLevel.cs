using UnityEngine;

public class musicLevel : MonoBehaviour
{
    [SerializeField] private string song;
    // Start is called before the first frame update
    void Start()
    {
        // song must match a sound name known to AudioManager, and AudioManager.instance must
        // already be set when this Start runs.
        AudioManager.instance.Play(song);
    }
}
