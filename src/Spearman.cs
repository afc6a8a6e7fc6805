/*
 * A post-holding NPC like Guard, but without a counterattack. On each physics step it also turns
 * its third child, the held transform, to track the player.
 */
using UnityEngine;

public class Spearman : MonoBehaviour
{
    public int damage = 1;
    public int knockback = 1;
    public int moveSpeed = 2;
    public float damageRange = 1f;
    public float maxDistance = 1.0f;

    private Vector3 post;
    private Transform held;


    GameObject player;
    private NPC npc;
    private Rigidbody rb;

    void Start()
    {
        player = GameObject.FindGameObjectWithTag("Player");
        held = transform.GetChild(2);
        npc = GetComponent<NPC>();
        rb = GetComponent<Rigidbody>();

        post = transform.position;

    }

    void FixedUpdate()
    {
        if (!npc.dead)
        {
            // Damage repeats every FixedUpdate while the player is in range, with no cooldown.
            if ((player.transform.position - transform.position).magnitude < damageRange)
            {
                npc.DealDamage(damage, knockback);
            }
            if (Vector3.Distance(post, transform.position) > maxDistance)
            {
                Vector3 dir = (post - transform.position).normalized;
                rb.MovePosition(rb.position + dir * moveSpeed * Time.fixedDeltaTime);
            }
            // Atan2 of the offset from player to spearman gives a heading in degrees,
            // counter-clockwise from +x. Unity's y rotation turns clockwise seen from above, hence
            // the minus sign. With the player straight along +x, angle is 180.
            float angle = Mathf.Atan2(transform.position.z - player.transform.position.z, transform.position.x - player.transform.position.x) * Mathf.Rad2Deg;
            held.localEulerAngles = new Vector3(0, -angle, 0);
        }

    }

    Vector3 GetRandomDirection()
    {
        float rand = Random.Range(-1.0f, 1.0f);

        float x = Mathf.Cos(rand * 2 * Mathf.PI);
        float z = Mathf.Sin(rand * 2 * Mathf.PI);

        return new Vector3(x, 0, z);
    }

}
