using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class MusicController : MonoBehaviour
{
    public AudioSource audioSource;
    public AudioSource bossFight;
    public AudioClip[] musicClips;

    AudioClip lastClip;
    // Start is called before the first frame update
    void Start()
    {
        StartCoroutine(PlayMusic());
    }

    public void BossFight()
    {
        audioSource.Stop();
        audioSource.enabled = false;
        // The boss music starts four seconds later, giving the main track time to stop first.
        bossFight.PlayDelayed(4f);
    }

    IEnumerator PlayMusic(){
        while(true){
            // Random.Range with int arguments excludes the upper bound, so every clip index is
            // valid.
            AudioClip clip = musicClips[Random.Range(0, musicClips.Length)];
            audioSource.PlayOneShot(clip);
            // Picks a new clip every three minutes regardless of clip length, so tracks can
            // overlap or leave gaps; lastClip is never set.
            yield return new WaitForSeconds(180);
        }
    }
}
