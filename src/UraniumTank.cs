/*
 * Breakable tank. An axe, pickaxe or sword wears down its durability, and at zero it breaks into
 * four material drops.
 */
using UnityEngine;

public class UraniumTank : SelectableObject
{
    public int durability = 5;
    public GameObject destroyedPrefab;
    public GameObject materialPrefab;

    public AudioClip clip;

    public override void Action()
    {   
        // Plain and "(Clone)" names are both listed because Instantiate adds "(Clone)" to the
        // names of copies. Bare hands and other items get the same message.
        if(System.Array.IndexOf(new string[]{"Axe", "Axe(Clone)", "Pickaxe", "Pickaxe(Clone)", "Sword", "Sword(Clone)"}, inventory.held?.gameObject.name) >= 0)
        {
            durability--;
            PlayAudioClip();
            // With the default durability of 5, five hits are needed.
            if(durability <= 0)
            {
                Break();
            }
        }
        else
        {
            player.Think("I can't break this with my hands!", 2);
        }

    }

    void Break()
    {
        if(destroyedPrefab)
        {
            Instantiate(destroyedPrefab, transform.position, Quaternion.identity);
        }
        if(materialPrefab)
        {
            // The subtracted offsets put the drops on a 2×2 grid: x at +0.5 and -0.5, and z at
            // -0.5 and -1.5 from the tank.
            Instantiate(materialPrefab, transform.position - new Vector3(-0.5f, 0f, 0.5f), Quaternion.identity);
            Instantiate(materialPrefab, transform.position - new Vector3(0.5f, 0f, 1.5f), Quaternion.identity);
            Instantiate(materialPrefab, transform.position - new Vector3(-0.5f, 0f, 1.5f), Quaternion.identity);
            Instantiate(materialPrefab, transform.position - new Vector3(0.5f, 0f, 0.5f), Quaternion.identity);
        }
        Destroy(gameObject);
    }

    void PlayAudioClip()
    {
        if(clip)
        {
            player.PlaySound(clip);
        }
    }
}
