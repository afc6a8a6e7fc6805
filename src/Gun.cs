/*
 * Held ranged weapon that spawns bullets carrying its damage and knockback, rate-limited by
 * firerate.
 */
using UnityEngine;

public class Gun : PickUppable, IItemAction
{
    public int damage;
    public float knockback;
    public float firerate;
    public GameObject bulletPrefab;
    float lastShot;

    public void ItemAction()
    {
        // Fires only when more than firerate seconds have passed since lastShot, which starts at
        // 0.
        if(lastShot + firerate < Time.time)
        {   
            // The bullet's Z rotation is the negated Y angle of the player's held-item pivot, so
            // it follows the aim.
            Bullet obj = Instantiate(bulletPrefab, transform.position, Quaternion.Euler(90, 0, -player.heldParent.localEulerAngles.y)).GetComponent<Bullet>();
            obj.damage = damage;
            obj.knockback = knockback;
            lastShot = Time.time;
        }
    }
}
