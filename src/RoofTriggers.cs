/*
 * Hides the object tagged Roof when the player enters this trigger. When the player leaves, the
 * roof is shown again only if they left on the exitDirection side.
 */
using UnityEngine;

public class RoofTriggers : MonoBehaviour
{
    public Direction exitDirection;
    private GameObject roofLayer;

    void Awake() {
        roofLayer = GameObject.FindGameObjectWithTag("Roof");
    }

    void OnTriggerEnter(Collider other) {
        if (other.CompareTag("Player")) {
            roofLayer.SetActive(false);
        }
    }

    void OnTriggerExit(Collider other) {
        if (other.CompareTag("Player")) {
            // Player is inside, cannot exit through same direction as room entry door
            Vector3 exitVector = (other.transform.position - transform.position).normalized;
            // The sign of the offset from the trigger to the player shows which side was crossed.
            // With North, leaving at a larger z shows the roof, and any other exit keeps it
            // hidden.
            if ((exitDirection == Direction.North && exitVector.z > 0) ||
                (exitDirection == Direction.South && exitVector.z < 0) ||
                (exitDirection == Direction.East && exitVector.x > 0) ||
                (exitDirection == Direction.West && exitVector.x < 0))
            {
                roofLayer.SetActive(true);
            } else {
                roofLayer.SetActive(false);
            }
        }
    }
}
