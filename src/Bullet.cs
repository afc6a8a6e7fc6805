/*
 * Projectile that starts moving along its right axis at speed and destroys itself after time
 * seconds. When it touches a trigger tagged Damageable or Demon, it applies damage and knockback
 * to that NPC or Demon and destroys itself; other colliders are passed through.
 */
using UnityEngine;

public class Bullet : MonoBehaviour
{
    public float speed;
    public float time;
    [HideInInspector]
    public int damage;
    [HideInInspector]
    public float knockback;

    private Rigidbody rb;

    // Start is called before the first frame update
    void Start()
    {
        rb = GetComponent<Rigidbody>();
        rb.velocity = transform.right * speed;
        Destroy(gameObject, time);
    }
    private void OnTriggerEnter(Collider other)
    {
        if (other.CompareTag("Damageable"))
        {
            other.GetComponent<NPC>().TakeDamage(damage, knockback);
            Destroy(gameObject);
        }

        if (other.CompareTag("Demon"))
        {
            other.GetComponent<Demon>().TakeDamage(damage, knockback);
            Destroy(gameObject);
        }
    }
}
