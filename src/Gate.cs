/*
 * Opens a passage once the NPC guard among its children is dead.
 */
using UnityEngine;

public class Gate : MonoBehaviour
{
    private bool opened = false;
    public Sprite openedSprite;
    NPC guard;

    private void Awake()
    {
        guard = GetComponentInChildren<NPC>();
    }

    private void Update()
    {
        // The collider on the second child is the blocking one.
        if(!opened && guard.dead)
        {
            // The flag makes the opening run once: the blocker is disabled and openedSprite is
            // shown.
            opened = true;
            transform.GetChild(1).GetComponent<Collider>().enabled = false;
            GetComponentInChildren<SpriteRenderer>().sprite = openedSprite;
        }
    }
}
