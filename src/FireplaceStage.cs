/*
 * Clickable part of the fire: a held match lights it, and once it is lit, held burnable items are
 * fed in as fuel.
 */
using UnityEngine;

public class FireplaceStage : SelectableObject
{
    private Fireplace fireplace;
    protected override void Awake()
    {   
        base.Awake();
        // The Fireplace is found on this object or on one of its ancestors.
        fireplace = GetComponentInParent<Fireplace>();
        
    }

    public override void Action(){
        if(fireplace.fireStarted){
            Burnable itemBurnable = inventory.held?.GetComponent<Burnable>();
            if(itemBurnable && itemBurnable.getFuel > 0){
                int itemFuel = itemBurnable.getFuel;
                fireplace.Burn(itemFuel);
                // BurnItem returning true means the item is used up, so the hand is emptied.
                if(itemBurnable.BurnItem()){
                    inventory.DropHeldItem();
                }
                fireplace.PlayFireAudio(itemFuel);
                // Stop and then Play restarts the burst even if one is still playing.
                fireplace.fireBurst.Stop();
                fireplace.fireBurst.Play();
            }
        }else if(inventory.held?.name == "Match"){
            fireplace.StartFire();
            // Destroy takes effect at the end of the frame, so inventory.held is still valid for
            // DropHeldItem.
            Destroy(inventory.held.gameObject);
            inventory.DropHeldItem();
            fireplace.PlayFireAudio(0);
            fireplace.fireBurst.Play();
        }
    }
}
