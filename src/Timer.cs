/*
 * Plays a 16-frame countdown using sprites loaded from the Resources path timersheet, spreading
 * the frames evenly over duration, then destroys its own object.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class Timer : MonoBehaviour
{
    int spriteIndex = 0;
    Sprite[] spriteArray;
    SpriteRenderer sr;

    public void StartTime(float duration) {
        spriteArray = Resources.LoadAll<Sprite>("timersheet");
        sr = GetComponentInChildren<SpriteRenderer>();
        StartCoroutine(TimerCor(duration));
    }
    IEnumerator TimerCor(float duration) {
        while (spriteIndex < 16) {
            sr.sprite = spriteArray[spriteIndex];
            spriteIndex++;
            // With a duration of 8, each frame shows for 0.5 s. The sheet must hold at least 16
            // sprites.
            yield return new WaitForSeconds(duration / 16);
        }
        Destroy(gameObject);
    }
}
