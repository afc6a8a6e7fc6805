/*
 * Smoothly moves the camera so that the target sits at the centre of the view, then pins the
 * camera's height at 10.
 */
using UnityEngine;

public class SmoothCameraFollow : MonoBehaviour
{
    public float dampTime = 0.15f;
    public Transform target;
    private Vector3 velocity = Vector3.zero;

    private void Update()
    {
        if (target)
        {
            Vector3 point = GetComponent<Camera>().WorldToViewportPoint(target.position);
            // This is the world offset from the point under the viewport centre, at the target's
            // depth, to the target, so moving by it centres the target.
            Vector3 delta = target.position - GetComponent<Camera>().ViewportToWorldPoint(new Vector3(0.5f, 0.5f, point.z));
            Vector3 destination = transform.position + delta;
            transform.position = Vector3.SmoothDamp(transform.position, destination, ref velocity, dampTime);
            transform.position = new Vector3(transform.position.x, 10, transform.position.z);
        }
    }
}
