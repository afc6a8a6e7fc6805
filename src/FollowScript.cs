/*
 * Moves this object directly toward the player by at most moveSpeed units per second, and stops
 * while within followDistance. MoveTowards never overshoots the target.
 */
using UnityEngine;

public class FollowScript : MonoBehaviour
{
    public int moveSpeed;
    public float followDistance;
    private GameObject player;

    void Awake()
    {
        player = GameObject.FindGameObjectWithTag("Player");
    }

    // Update is called once per frame
    void Update()
    {
        if (Vector3.Distance(transform.position, player.transform.position) > followDistance)
        {
            transform.position = Vector3.MoveTowards(transform.position, player.transform.position, moveSpeed * Time.deltaTime);
        }
    }
}
