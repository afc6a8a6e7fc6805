/*
 * Ties a sprite's draw order to its height. While the player is inside its 2D trigger the sprite
 * moves to a layer in front of the player, and back behind once they leave.
 */
using UnityEngine;

public class PlayerEnterableObject : MonoBehaviour
{
    Collider2D trigger;
    SpriteRenderer sprite;
    void Awake()
    {
        trigger = GetComponent<BoxCollider2D>();
        sprite = GetComponentInChildren<SpriteRenderer>();
        // Order is -y × 10 truncated, so y 2.35 gives -23, and lower objects draw over higher ones
        // within a layer.
        sprite.sortingOrder = (int)(-transform.position.y*10);
    }

    private void OnTriggerEnter2D(Collider2D other)
    {
        if(other.CompareTag("Player"))
        {
            sprite.sortingOrder = (int)(-transform.position.y*10);
            sprite.sortingLayerName = "FrontOfPlayer";
        }
    }

    private void OnTriggerExit2D(Collider2D other)
    {
        if(other.CompareTag("Player"))
        {
            sprite.sortingOrder = (int)(-transform.position.y*10);
            sprite.sortingLayerName = "BehindPlayer";
        }
    }
}
