/*
 * Keeps a camera framing every transform in targets. Each LateUpdate it smooth-damps toward the
 * center of their bounding box plus offset, and eases the orthographic size toward a value chosen
 * from the box width. With an empty list it does nothing.
 */
using System.Collections.Generic;
using UnityEngine;

public class MultipleTargetCamera : MonoBehaviour
{
    public List<Transform> targets;

    public Vector3 offset;
    public float smoothTime = .5f;

    private Vector3 velocity;
    private Camera cam;
    public float maxZoom = 40f;
    public float minZoom = 10f;
    public float zoomLimiter = 50f;
    // Start is called before the first frame update
    void Start()
    {
        cam = GetComponent<Camera>();
    }

    // Update is called once per frame
    void LateUpdate()
    {
        if (targets.Count == 0)
        {
            return;
        }

        Move();
        Zoom();
    }

    void Zoom()
    {
        // Mathf.Lerp clamps t, so with the defaults a width of 25 gives a size of 25, a width of 0
        // gives 40 and any width of 50 or more gives 10.
        float newZoom = Mathf.Lerp(maxZoom, minZoom, GetGreatestDistance() / zoomLimiter);
        cam.orthographicSize = Mathf.Lerp(cam.orthographicSize,newZoom,Time.deltaTime);
    }

    void Move()
    {
        Vector3 centerPoint = GetCenterPoint() + offset;

        transform.position = Vector3.SmoothDamp(transform.position, centerPoint, ref velocity, smoothTime);
    }

    float GetGreatestDistance()
    {
        // Bounds start as a zero-size box at the first target and grow to include each position;
        // only the x extent is returned.
        var bounds = new Bounds(targets[0].position, Vector3.zero);

        for (int i = 0; i < targets.Count; i++)
        {
            bounds.Encapsulate(targets[i].position);
        }
        
        return bounds.size.x;
    }

    Vector3 GetCenterPoint()
    {
        // With a single target, the bounds step is skipped and its position is used directly.
        if (targets.Count == 1)
        {
            return targets[0].position;
        }

        var bounds = new Bounds(targets[0].position, Vector3.zero);

        for(int i=0; i < targets.Count;i++)
        {
            bounds.Encapsulate(targets[i].position);
        }

        return bounds.center;
    }
}
