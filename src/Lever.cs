/*
 * One-use switch that disables a target's collider and swaps the target's sprite.
 */
using UnityEngine;

public class Lever : SelectableObject
{
    public GameObject target;
    public Sprite targetSpriteSwitch;
    public AudioSource audioSource;

    private bool flipped = false;

    void Start()
    {
        
    }

    public override void Action(){
        if(!flipped){
            flipped = true;

            // GetComponentInChildren takes the first collider found on the target or its children,
            // so only that one is turned off.
            target.GetComponentInChildren<Collider>().enabled = false;
            target.GetComponentInChildren<SpriteRenderer>().sprite = targetSpriteSwitch;

            GetComponentInChildren<SpriteRenderer>().flipX = true;
            audioSource.Play();
        }else{
            player.Think("I have already flipped this", 2f);
        }
        
    }
}
