/*
 * On trigger contact with the player, deals damage, pushes the player away with force 1000 ×
 * knockback (2000 by default), and destroys itself. Other colliders are passed through.
 */
using UnityEngine;

public class Fireball : MonoBehaviour
{
    public int damage = 2;
    public int knockback = 2;

    private void OnTriggerEnter(Collider other)
    {
        if (other.CompareTag("Player"))
        {
            other.GetComponent<PlayerAction>().TakeDamage(damage);
            Vector3 dir = (other.transform.position - transform.position).normalized;
            other.GetComponent<Rigidbody>().AddForce(dir * 1000 * knockback);
            Destroy(gameObject);
        }
    }
}
