/*
 * A boss that waits five seconds at the start, then alternates between standing idle and charging
 * in a straight line toward the player. At the end of each charge it picks one of three attacks: a
 * ring of fireballs, an aimed burst, or a dash. Its health feeds a UI slider, and Die reports the
 * win to the UIController on the Canvas. The flags canMove and canAttack coordinate FixedUpdate
 * with the attack coroutines.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class Demon : SelectableObject
{
    public int moveSpeed = 5;
    public int idleTime = 10;
    public int moveTime = 5;

    public float fireballSpeed = 2.0f;
    public float fireBallLifetime = 3.0f;

    public int dashDamage = 3;
    public int dashKnockback = 5;

    private bool idle = true;

    public GameObject fireball;
    public GameObject endExplosion;
    public AudioSource audioSource;
    private float prevTime;
    private Vector3 dir;
    private bool canAttack;
    private bool canMove;
    /// <summary>
    /// Also used as the slider's maxValue in Start, so the bar starts full.
    /// </summary>
    private float health = 400f;

    private GameObject canvas;
    private Slider slider;

    /// <summary>
    /// Seconds remaining in which a dash can hit; RushAttack sets it and Update counts it down.
    /// </summary>
    private float dashAttack;
    private Rigidbody rb;

    public Animator an;

    private bool dead = false;


    // Start is called before the first frame update
    void Start()
    {
        rb = gameObject.GetComponent<Rigidbody>();

        dir = (player.transform.position - transform.position).normalized;

        prevTime = Time.time;

        canvas = GameObject.FindGameObjectWithTag("Canvas");
        slider = GameObject.FindGameObjectWithTag("Slider").GetComponent<Slider>();
        slider.maxValue = health;

        // Blocks movement for the first five seconds. Because prevTime is also set in Start, the
        // first charge begins after idleTime, which is 10 seconds by default.
        StartCoroutine(enableMovement());

    }

    IEnumerator enableMovement()
    {
        canMove = false;
        yield return new WaitForSeconds(5);
        canMove = true;
    }

    // Update is called once per frame
    void Update()
    {
        slider.value = health;

        if (dashAttack > 0)
        {
            dashAttack -= Time.deltaTime;
            // Within 2 units during the dash window, the player takes dashDamage and a push of
            // 1000 × dashKnockback (5000 with defaults) away from the demon. Zeroing the timer
            // limits each dash to one hit.
            if (Vector3.Distance(player.transform.position, transform.position) < 2f)
            {
                player.GetComponent<PlayerAction>().TakeDamage(dashDamage);
                Vector3 dir = (player.transform.position - transform.position).normalized;
                player.GetComponent<Rigidbody>().AddForce(dir * 1000 * dashKnockback);
                dashAttack = 0.0f;
            }
        }

    }

    public override void Action()
    {
        if (dead) return;

        // Damage comes from a held MeleeWeapon; anything else, or bare hands, deals 1 damage with
        // knockback 1.
        if (inventory.held)
        {
            MeleeWeapon weapon = inventory.held.GetComponent<MeleeWeapon>();
            if (weapon)
            {
                TakeDamage(weapon.damage, weapon.knockback);
            }
            else
            {
                TakeDamage(1, 1);
            }
        }
        else
        {
            TakeDamage(1, 1);
        }
    }

    public void TakeDamage(int dmg, float knockback = 1.0f)
    {
        if (dead) return;
        health -= dmg;
        slider.value = health;
        audioSource.Play();
        Vector3 dir = -(player.transform.position - transform.position).normalized;
        // Pushes the demon away from the player with force 250 × knockback.
        rb.AddForce(dir * 250 * knockback);
        slider.gameObject.SetActive(true);
        if (health <= 0)
        {
            Die();
        }
    }

    private void FixedUpdate()
    {
        if (!canMove) return;

        if (idle)
        {
            //Change direction and move
            if (prevTime + idleTime < Time.time)
            {
                // Aims at where the player is at this moment, then moves that way for moveTime
                // seconds.
                dir = (player.transform.position - transform.position).normalized;
                idle = false;
                prevTime = Time.time;
            }
        }
        else
        {
            if (prevTime + moveTime >= Time.time)
            {
                rb.MovePosition(rb.position + dir * moveSpeed * Time.fixedDeltaTime);
                canAttack = false;
            }
            else
            {

                idle = true;
                prevTime = Time.time;

                // Every moving step clears canAttack, so ending a move phase normally launches one
                // attack. Integer Random.Range excludes 3, so cases 0 to 2 are picked with equal
                // odds.
                if (!canAttack)
                {
                    switch (Random.Range(0, 3))
                    {
                        default:
                            break;
                        case 0:
                            StartCoroutine(FireballAttack()); //Fireball spread
                            break;
                        case 1:
                            StartCoroutine(FireballAttack2()); //Fireballs aimed at the player
                            break;
                        case 2:
                            StartCoroutine(RushAttack());
                            break;

                    }
                    //Attack
                }

            }
        }
    }

    /// <summary>
    /// Fires three volleys half a second apart, each of eight fireballs in compass directions. The
    /// diagonal vectors have length about 0.71, so diagonal fireballs receive a smaller impulse
    /// than those on the axes.
    /// </summary>
    IEnumerator FireballAttack()
    {
        for (int i = 0; i < 3; i++)
        {
            yield return new WaitForSeconds(0.5f);
            canAttack = true;
            Dictionary<int, Vector3> vectorDict = new Dictionary<int, Vector3>();
            vectorDict.Add(0, new Vector3(0, 0, 1));
            vectorDict.Add(1, new Vector3(0.5f, 0, 0.5f));
            vectorDict.Add(2, new Vector3(1, 0, 0));
            vectorDict.Add(3, new Vector3(0.5f, 0, -0.5f));
            vectorDict.Add(4, new Vector3(0, 0, -1));
            vectorDict.Add(5, new Vector3(-0.5f, 0, -0.5f));
            vectorDict.Add(6, new Vector3(-1, 0, 0));
            vectorDict.Add(7, new Vector3(-0.5f, 0, 0.5f));

            for (int j = 0; j < 8; j++)
            {
                GameObject fb = Instantiate(fireball, transform.position, Quaternion.identity);
                Vector3 dir = vectorDict[j];
                fb.GetComponent<Rigidbody>().AddForce(dir * fireballSpeed, ForceMode.Impulse);
                Destroy(fb, fireBallLifetime);
            }
        }

    }

    IEnumerator FireballAttack2()
    {
        canAttack = true;
        // Eight shots 0.2 seconds apart, each re-aimed at the player's position when it is fired.
        for (int i = 0; i < 8; i++)
        {
            yield return new WaitForSeconds(0.2f);
            GameObject fb = Instantiate(fireball, transform.position, Quaternion.identity);
            Vector3 dir = (player.transform.position - transform.position).normalized;
            fb.GetComponent<Rigidbody>().AddForce(dir * fireballSpeed, ForceMode.Impulse);
            Destroy(fb, fireBallLifetime);
        }
    }

    IEnumerator RushAttack()
    {
        // Suspends charge movement for a two-second wind-up, then lunges with an impulse of 50
        // toward the player. It also opens a half-second hit window that Update checks.
        canMove = false;
        yield return new WaitForSeconds(2.0f);
        rb.AddForce((player.transform.position - transform.position).normalized * 50, ForceMode.Impulse);
        dashAttack = 0.5f;
        canMove = true;
        canAttack = true;

    }

    void Die()
    {
        // Reports the win, leaves an explosion at the demon's position, and deactivates the object
        // rather than destroying it.
        canvas.GetComponent<UIController>().handleWin();
        Instantiate(endExplosion, transform.position, Quaternion.identity);
        gameObject.SetActive(false);
    }
}
