/*
 * Drives a non-hostile NPC's movement and animation. It flees from the player while the NPC is
 * panicking; otherwise it alternates between idling and walking in a random direction. When a walk
 * ends near the player, it shows its speech line. It takes the Rigidbody from the NPC, whose Awake
 * fills it before this Start runs.
 */
using UnityEngine;

public class NPCMove : MonoBehaviour
{
    public int moveSpeed = 5;
    public int idleTime = 10;
    public int moveTime = 5;

    private bool idle = true;
    public string speech;
    private float rngFactor;

    private float prevTime;
    private Vector3 dir;
    GameObject player;
    private NPC npc;
    private Rigidbody rb;
    public Animator an;

    void Start()
    {
        player = GameObject.FindGameObjectWithTag("Player");
        npc = GetComponent<NPC>();
        rb = npc.rb;
        dir = GetRandomDirection();

        prevTime = Time.time;

    }

    void FixedUpdate()
    {
        if (npc.dead)
        {
            // Disabling the Animator leaves the current pose in place.
            an.enabled = false;
            return;
        }
        //Run away from player
        if (npc.panicMode)
        {
            // Flees at 1.2 times moveSpeed, playing the walk animation for that direction at
            // double speed.
            Vector3 playerdir = -(player.transform.position - transform.position).normalized;
            rb.MovePosition(rb.position + playerdir * moveSpeed * 1.2f * Time.fixedDeltaTime);
            an.Play(DecideAnim(playerdir));
            an.speed = 2;
            return;
        }


        //Wander around
        an.speed = 1;
        if (idle)
        {
            //Change direction and move
            if (prevTime + idleTime + rngFactor < Time.time)
            {
                dir = GetRandomDirection();
                idle = false;
                an.Play(DecideAnim(dir));
                prevTime = Time.time;
                // Adds a random 0 to 1 extra second to the next phase length.
                rngFactor = Random.Range(0.0f, 1.0f);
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
                an.Play("Idle");
                prevTime = Time.time;
                rngFactor = Random.Range(0.0f, 1.0f);
                // At the end of each walk, a player within 4 units sees the speech bubble for two
                // seconds.
                if ((player.transform.position - transform.position).magnitude < 4.0f)
                {
                    StartCoroutine(npc.Speak(speech, 2.0f));
                }

            }
        }

    }

    Vector3 GetRandomDirection()
    {
        float rand = Random.Range(-1.0f, 1.0f);

        float x = Mathf.Cos(rand * 2 * Mathf.PI);
        float z = Mathf.Sin(rand * 2 * Mathf.PI);

        return new Vector3(x, 0, z);
    }

    string DecideAnim(Vector3 movdir)
    {
        // The dominant axis picks the clip, and ties go to the z branch. For (0.6, 0, -0.8), |z|
        // is larger and z is negative, so the result is WalkDown.
        if (Mathf.Abs(movdir.x) > Mathf.Abs(movdir.z))
        {
            if (movdir.x > 0)
                return "WalkRight";
            return "WalkLeft";
        }
        else
        {
            if (movdir.z < 0)
                return "WalkDown";
            return "WalkUp";
        }
    }

}
