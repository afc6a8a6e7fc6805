/*
 * A hostile NPC that chases and hurts the player within aggroRange, and otherwise wanders in
 * random directions, alternating idle and move phases. It moves through the Rigidbody and deals
 * damage through the NPC component on the same object. It does nothing once that NPC is dead.
 */
using UnityEngine;

public class Enemy : MonoBehaviour
{
    public int damage = 1;
    public int knockback = 1;
    public int moveSpeed = 5;
    public int idleTime = 1;
    public int moveTime = 2;
    public float aggroRange = 4f;
    public float damageRange = 4f;
    public float attackCooldown = 1f;

    private bool idle = true;

    private float prevTime;
    private float prevAttack;
    private Vector3 dir;

    /// <summary>
    /// Extra random seconds, 0 to 2, added to the current phase's length and re-rolled at each
    /// phase change; it is zero for the first idle phase.
    /// </summary>
    private float rngFactor;
    GameObject player;
    private NPC npc;
    private Rigidbody rb;


    void Start()
    {
        player = GameObject.FindGameObjectWithTag("Player");
        npc = GetComponent<NPC>();
        rb = GetComponent<Rigidbody>();

        prevTime = Time.time;
        prevAttack = Time.time;

    }

    void FixedUpdate()
    {
        if (!npc.dead)
        {
            float dist = (player.transform.position - transform.position).magnitude;
            if (dist < aggroRange)
            {
                Vector3 playerdir = -(transform.position - player.transform.position).normalized;
                // Chases at 1.2 times moveSpeed. The return skips wandering and leaves prevTime
                // untouched, so after a chase the current phase may end at once.
                rb.MovePosition(rb.position + playerdir * moveSpeed * 1.2f * Time.fixedDeltaTime);

                // With both default ranges at 4, every chase step is in range, so damage lands
                // once every attackCooldown seconds.
                if (dist < damageRange && (prevAttack + attackCooldown < Time.time))
                {
                    prevAttack = Time.time;
                    npc.DealDamage(damage, knockback);
                }
                return;

            }
            //Change direction and move
            if (idle)
            {
                if (prevTime + idleTime + rngFactor < Time.time)
                {
                    dir = GetRandomDirection();
                    idle = false;
                    prevTime = Time.time;
                    rngFactor = Random.Range(0.0f, 2.0f);
                }


            }
            else
            {
                if (prevTime + moveTime + rngFactor >= Time.time)
                {
                    rb.MovePosition(rb.position + dir * moveSpeed * Time.fixedDeltaTime);

                }
                else
                {
                    idle = true;
                    prevTime = Time.time;
                    rngFactor = Random.Range(0.0f, 2.0f);
                }
            }
        }
    }

    Vector3 GetRandomDirection()
    {
        float rand = Random.Range(-1.0f, 1.0f);

        // rand × 2π spans -2π to 2π, so the unit XZ vector can face any heading; for example, rand
        // 0.25 gives (0, 0, 1).
        float x = Mathf.Cos(rand * 2 * Mathf.PI);
        float z = Mathf.Sin(rand * 2 * Mathf.PI);

        return new Vector3(x, 0, z);
    }

}
