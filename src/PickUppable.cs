/*
 * Selectable item that hands itself to the player's inventory when used.
 */
using UnityEngine;

public class PickUppable : SelectableObject
{
    public bool isHeavy;

    public override void Action()
    {   
        inventory.TakeItem(this);
    }
}
