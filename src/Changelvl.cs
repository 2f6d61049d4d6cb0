using UnityEngine;
using UnityEngine.SceneManagement;

public class Changelvl : MonoBehaviour
{
    [SerializeField] private bool bottleChange;
    [SerializeField] private bool canChange;

    [SerializeField] private GameObject can;

    [SerializeField] private GameObject bottle;

    [SerializeField] private string sceneToChangeto;
    // Start is called before the first frame update
    void Start()
    {
        
    }

    // Update is called once per frame
    void Update()
    {
        

    }

    /// <summary>
    /// Any Player-tagged collider entering loads the next scene in build order, so levels must be
    /// listed consecutively in the build settings.
    /// </summary>
    void OnTriggerEnter2D(Collider2D collision)
    {
        if(collision.gameObject.CompareTag("Player"))
        {
            SceneManager.LoadScene(SceneManager.GetActiveScene().buildIndex + 1);
        }
    }
}
