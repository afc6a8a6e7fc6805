/*
 * Breakable scenery. Each hit with an allowed item uses up durability, and at zero the object is
 * replaced by optional debris and material prefabs.
 */
using UnityEngine;

public class Gatherable : SelectableObject
{
    public string[] validItems;
    public int durability = 1;
    public GameObject destroyedPrefab;
    public GameObject materialPrefab;

    public AudioClip clip;

    public override void Action()
    {   
        // Matching is by the held object's name. An empty validItems allows any item or bare
        // hands; with nothing held the name is null and matches no listed name.
        if(System.Array.IndexOf(validItems, inventory.held?.gameObject.name) >= 0 || validItems.Length == 0)
        {
            durability--;
            PlayAudioClip();
            if(durability <= 0)
            {
                Break();
            }
        }
        else
        {
            // The message tells a wrong tool apart from empty hands.
            if(inventory.held)
            {
                player.Think("This item can't break that!", 2);
            }
            else
            {
                player.Think("I can't break this with my hands!", 2);
            }
        }

    }

    /// <summary>
    /// Both spawned prefabs appear at this object's position before it is destroyed.
    /// </summary>
    void Break()
    {
        if(destroyedPrefab)
        {
            Instantiate(destroyedPrefab, transform.position, Quaternion.identity);
        }
        if(materialPrefab)
        {
            Instantiate(materialPrefab, transform.position, Quaternion.identity);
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
