using UnityEngine;

/// <summary>
/// Spout of a refinery that fills an empty held bucket with the refined batch.
/// </summary>
public class RefineryBucket : Liquid
{
    private Refinery refinery;

    protected override void Awake()
    {
        base.Awake();
        // The Refinery must be the second child of the shared parent.
        refinery = transform.parent.GetChild(1).GetComponent<Refinery>();
    }

    public override void Action()
    {
        Bucket heldBucket = inventory.held?.GetComponent<Bucket>();
        // Unlike the base Liquid, this object stays active, so it can fill a bucket after every
        // batch.
        if(heldBucket && !heldBucket.content && !refinery.refining && refinery.full){
            PlayAudioClip();
            heldBucket.Fill(this);
            refinery.Empty();
        }else if(!heldBucket){
            player.Think("I need something to hold liquid in!", 2);
        }else if(heldBucket.content){
            player.Think("My Bucket is already full!", 2);
        }else if (refinery.refining){
            player.Think("It's in the middle of refining.", 2);
        }else if (!refinery.full){
            player.Think("There's nothing to bucket!", 2);
        }
    }
}
