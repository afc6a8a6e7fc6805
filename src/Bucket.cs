/*
 * A Burnable container whose fuel value comes from the Liquid it holds, and is zero when it is
 * empty. Fill and Empty keep both the bucket's renderer and the icon of the selected inventory
 * slot in step with content. Burning empties the bucket instead of destroying it.
 */
using UnityEngine;

public class Bucket : Burnable
{
    public Liquid content;

    private SpriteRenderer spriteRenderer;
    private PlayerInventory inventory;

    public Sprite defaultSprite;

    public override int getFuel
    {
        get
        {
            return (content)? content.burnValue : 0;
        }
    }

    void Awake()
    {
        spriteRenderer = GetComponentInChildren<SpriteRenderer>();
        inventory = GameObject.FindGameObjectWithTag("Player").GetComponent<PlayerInventory>();
    }
    public void Fill(Liquid liquid)
    {
        spriteRenderer.sprite = liquid.bucketSprite;
        inventory.SetSlotIcon(liquid.bucketSprite, inventory.selectedSlot);
        content = liquid;
        Debug.Log(content);
    }

    public void Empty()
    {
        spriteRenderer.sprite = defaultSprite;
        inventory.SetSlotIcon(defaultSprite, inventory.selectedSlot);
        content = null;
    }

    /// <summary>
    /// Empties the bucket instead of destroying its object, and returns false where the base class
    /// returns true.
    /// </summary>
    public override bool BurnItem()
    {
        Empty();
        return false;
    }
}
