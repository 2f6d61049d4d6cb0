/*
 * Moves the platform through points in order, looping back to the first, but only while the
 * referenced object's Button component reports isButtonActivated. The platform starts at
 * points[startingPoint].
 */
using UnityEngine;

public class MovingPlatform : MonoBehaviour
{
    public float speed;
    public int startingPoint;
    public Transform[] points;

    public GameObject ButtonScript;

    private int i;

    // Start is called before the first frame update
    void Start()
    {
        transform.position = points[startingPoint].position;
    }

    // Update is called once per frame
    void Update()
    {
        if(ButtonScript.GetComponent<Button>().isButtonActivated)
        {
            // Within 0.02 units of the current point, the target index advances and wraps to 0
            // after the last point.
            if(Vector2.Distance(transform.position, points[i].position) < 0.02f)
            {
                i++;
                if(i == points.Length)
                {
                    i = 0;
                }
            }

            transform.position = Vector2.MoveTowards(transform.position, points[i].position, speed * Time.deltaTime);
        }
        
    }
}
