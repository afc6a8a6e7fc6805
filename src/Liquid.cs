/*
 * Source of a liquid that an empty held bucket can scoop up, which uses up the source.
 */
using UnityEngine;

public class Liquid : SelectableObject
{
    public string liquidName;

    public int burnValue;
    public GameObject destroyedPrefab;

    public AudioClip clip;
    public Sprite bucketSprite;

    public override void Action()
    {
        Bucket heldBucket = inventory.held?.GetComponent<Bucket>();
        if(heldBucket && !heldBucket.content){
            PlayAudioClip();
            heldBucket.Fill(this);
            if(destroyedPrefab){
                Instantiate(destroyedPrefab, transform.position + new Vector3(0f, 0f, 0.5f), Quaternion.identity);
            }
            // The object is deactivated rather than destroyed, so the object passed to Fill still
            // exists.
            gameObject.SetActive(false);
        }else if(!heldBucket){
            player.Think("I need something to hold liquid in!", 2);
        }else if(heldBucket.content){
            player.Think("My Bucket is already full!", 2);
        }
    }

    /// <summary>
    /// This is protected so that RefineryBucket can reuse it.
    /// </summary>
    protected void PlayAudioClip()
    {
        if(clip)
        {
            player.PlaySound(clip);
        }
    }
}
