/*
 * A damageable character that can be picked up once dead. A hit pushes it away from the player,
 * flashes its material, shows a health slider, and starts a panic timer that NPCMove reads. Its hp
 * regenerates slowly when it is left alone. Enemy, Guard and Spearman call DealDamage to hurt the
 * player. If the object has an ICounterAttack, its Counter runs after every non-lethal hit.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class NPC : PickUppable
{
    public int hp;
    public bool dead = false;

    public int maxHp = 20;

    public bool panicMode;
    public float panicTimer;
    public float healRate = 10.0f;

    [HideInInspector]
    public Rigidbody rb;
    public Material material;
    public float flashTime = 0.1f;
    public Slider slider;

    private float healTimer = 0.0f;

    private ICounterAttack counter;
    public GameObject speechPrefab;
    private GameObject playerGameObject;

    public AudioSource audioSource;

    protected override void Awake()
    {
        base.Awake();
        hp = maxHp;
        rb = GetComponent<Rigidbody>();
        playerGameObject = GameObject.FindGameObjectWithTag("Player");
        material = GetComponentInChildren<Renderer>().material;
        // The slider starts full and hidden; TakeDamage shows it, and the end of panic hides it
        // again.
        slider.maxValue = maxHp;
        slider.value = hp;
        slider.gameObject.SetActive(false);
        var counters = GetComponents(typeof(ICounterAttack));
        if (counters.Length > 0)
        {
            counter = counters[0] as ICounterAttack;
        }
    }

    // Update is called once per frame
    void Update()
    {
        if (panicMode && !dead)
        {
            panicTimer -= Time.deltaTime;
            if (panicTimer < 0.0f)
            {
                slider.gameObject.SetActive(false);
                panicMode = false;
            }
        }

        // One hp returns every healRate seconds, and each hit resets healTimer. For example, at 15
        // of 20 hp with healRate 10, the NPC is back to full after 50 quiet seconds.
        if (hp < maxHp)
        {
            healTimer -= Time.deltaTime;
            if (healTimer < 0)
            {
                hp++;
                slider.value = hp;
                healTimer = healRate;
            }
        }
    }

    public override void Action()
    {
        if (!dead)
        {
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
        else
        {
            // A dead NPC is taken into the inventory instead of being hit.
            inventory.TakeItem(this);
        }
    }

    public void TakeDamage(int dmg, float knockback = 1.0f)
    {
        if (dead) return;
        hp -= dmg;

        // Panic lasts five seconds per damage point, so 2 damage gives 10 seconds of fleeing.
        panicTimer = dmg * 5;
        panicMode = true;
        healTimer = healRate;

        slider.value = hp;
        Vector3 dir = -(playerGameObject.transform.position - transform.position).normalized;
        rb.AddForce(dir * 1000 * knockback);
        slider.gameObject.SetActive(true);

        audioSource.Play();

        StartCoroutine(DamageFlash(flashTime));

        // A lethal hit returns before the counterattack, so a dead NPC never strikes back.
        if (hp <= 0)
        {
            Die();
            return;
        }

        if (counter != null)
        {
            counter.Counter();
        }

    }

    public void DealDamage(int dmg, float knockback = 1.0f)
    {
        // Damages the player and pushes their Rigidbody away from this NPC with force 1000 ×
        // knockback.
        player.TakeDamage(dmg);
        Vector3 dir = (playerGameObject.transform.position - transform.position).normalized;
        player.GetComponent<Rigidbody>().AddForce(dir * 1000 * knockback);
    }

    public IEnumerator Speak(string str, float delay)
    {
        // The bubble is parented to the NPC so it follows it, and it is removed after delay
        // seconds.
        var bubble = Instantiate(speechPrefab, transform);
        bubble.transform.GetComponentInChildren<Text>().text = str;
        yield return new WaitForSeconds(delay);
        Destroy(bubble);
    }

    public IEnumerator DamageFlash(float waitTime)
    {
        // Sets the shader's _Flashed flag on this NPC's material instance for waitTime seconds.
        material.SetInt("_Flashed", 1);
        yield return new WaitForSeconds(waitTime);
        material.SetInt("_Flashed", 0);
    }

    void Die()
    {
        dead = true;
        Destroy(slider.gameObject);
        // Moves the first child to local (0, 0.5, 0) and turns it 90 degrees about z.
        transform.GetChild(0).localPosition = new Vector3(0, 0.5f, 0);
        transform.GetChild(0).Rotate(new Vector3(0, 0, 90));
    }
}
