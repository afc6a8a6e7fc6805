/*
 * A stationary NPC that damages the player on each physics step the player stays within
 * damageRange. It walks back to its post when pushed beyond maxDistance, and strikes back when
 * hit.
 */
using UnityEngine;

public class Guard : MonoBehaviour, ICounterAttack
{
    public int damage = 1;
    public int knockback = 1;
    public int moveSpeed = 2;
    public float damageRange = 1f;
    public float maxDistance = 1.0f;

    private Vector3 post;

    GameObject player;
    private NPC npc;
    private Rigidbody rb;

    void Start()
    {
        player = GameObject.FindGameObjectWithTag("Player");
        npc = GetComponent<NPC>();
        rb = GetComponent<Rigidbody>();

        // The starting position is the post the guard returns to.
        post = transform.position;

    }

    void FixedUpdate()
    {
        if (!npc.dead)
        {
            if ((player.transform.position - transform.position).magnitude < damageRange)
            {
                // There is no cooldown, so contact damage repeats every FixedUpdate.
                npc.DealDamage(damage, knockback);
            }
            if (Vector3.Distance(post, transform.position) > maxDistance)
            {
                Vector3 dir = (post - transform.position).normalized;
                rb.MovePosition(rb.position + dir * moveSpeed * Time.fixedDeltaTime);
            }
        }
    }

    /// <summary>
    /// NPC.TakeDamage calls this after a hit the guard survives, because NPC uses the first
    /// ICounterAttack on the object.
    /// </summary>
    public void Counter()
    {
        npc.DealDamage(damage, knockback);
    }

    Vector3 GetRandomDirection()
    {
        float rand = Random.Range(-1.0f, 1.0f);

        float x = Mathf.Cos(rand * 2 * Mathf.PI);
        float z = Mathf.Sin(rand * 2 * Mathf.PI);

        return new Vector3(x, 0, z);
    }

}
