/*
 * Abstract base for interactable objects that caches the PlayerAction and PlayerInventory of the
 * Player-tagged object. Subclasses implement Action and must call base.Awake if they override
 * Awake.
 */
using UnityEngine;

public abstract class SelectableObject : MonoBehaviour
{
    public string description;
    protected PlayerAction player;
    protected PlayerInventory inventory;

    protected virtual void Awake() {
        player = GameObject.FindGameObjectWithTag("Player").GetComponent<PlayerAction>();
        inventory = GameObject.FindGameObjectWithTag("Player").GetComponent<PlayerInventory>();
    }

    public abstract void Action();
}
