using UnityEngine;

public class DoorOpening : MonoBehaviour
{
    private GameObject cap;

    [SerializeField] private Transform aux;
    [SerializeField] private float speed;
    // Start is called before the first frame update
    void Start()
    {
        
    }

    // Update is called once per frame
    void Update()
    {
        // The Cap is looked up by tag every frame; the door slides toward aux only while a Cap
        // exists and reports open, and otherwise stays where it is.
        cap = GameObject.FindGameObjectWithTag("Cap");

        if (cap != null && cap.GetComponent<CapController>().GetisOpen())
        {
            gameObject.transform.position = Vector2.MoveTowards(gameObject.transform.position, aux.position, speed * Time.deltaTime);
        }
    }
}
