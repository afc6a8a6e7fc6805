/*
 * Data-only component holding a melee weapon's damage and knockback.
 */
using UnityEngine;

public class MeleeWeapon : MonoBehaviour
{
    public int damage = 4;
    public int knockback = 3;
}
