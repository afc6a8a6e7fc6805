/*
 * Fades the core UI in after FadeInUI is called, and runs three tutorial sequences one after
 * another after StartUITutorial is called. Each tutorial array holds a main panel at index 0
 * followed by step panels. Each step fades in over tutFadeDuration, fades out, and then advances.
 * Both fades share fadeTime and t. handleWin turns off the boss music object and shows the win
 * text.
 */
using UnityEngine;
using UnityEngine.UI;

public class UIController : MonoBehaviour
{
    public CanvasRenderer[] coreUI, tut1, tut2, tut3;
    public float fadeDuration, tutFadeDuration;
    public GameObject winText;
	public GameObject bossFightMusic;

    int tutorial = -1;
    int step;
    float fadeTime = -1;
    bool fadeStart;
    bool fadeDone;
    bool fadeBack;
    float t = -1;

    CanvasRenderer[][] tuts;

    // Start is called before the first frame update
    void Start()
    {
        // All three tutorial arrays must be assigned, and their main panels start invisible.
        tuts = new CanvasRenderer[][] {tut1, tut2, tut3};
        foreach (CanvasRenderer cr in coreUI) {
            cr.SetAlpha(0);
        }
        tuts[0][0].SetAlpha(0);
        tuts[1][0].SetAlpha(0);
        tuts[2][0].SetAlpha(0);
    }

    // Update is called once per frame
    void Update()
    {
        // fadeTime starts at -1, so nothing fades until FadeInUI sets it.
        if (fadeStart && !fadeDone && fadeTime > 0f) {
            if (t < 1f) {
                t = (Time.time - fadeTime) / fadeDuration;
                foreach (CanvasRenderer cr in coreUI) {
                    float amt = Mathf.SmoothStep(0f, 1f, t);
                    cr.SetAlpha(amt);
                }
            } else {
                fadeDone = true;
            }
        }
        if (tutorial >= 0 && tutorial < tuts.Length) {
            t = (Time.time - fadeTime) / tutFadeDuration;
            float fadeInt1 = Mathf.SmoothStep(0f, 1f, t);
            float fadeInt2 = Mathf.SmoothStep(1f, 0f, t);

            if (tuts[tutorial][0].GetAlpha() < 1 & !fadeBack) {
                tuts[tutorial][0].gameObject.SetActive(true);
                tuts[tutorial][0].SetAlpha(fadeInt1);
            }

            // On the last step panel, the main panel fades out together with it.
            if (fadeBack && step == tuts[tutorial].Length - 2) {
                // fade out main inventory
                tuts[tutorial][0].SetAlpha(fadeInt2);
            }

            if (t < 1f) {
                tuts[tutorial][step + 1].gameObject.SetActive(true);
                tuts[tutorial][step + 1].SetAlpha(fadeBack ? fadeInt2 : fadeInt1);
            } else if (!fadeBack) {
                fadeBack = true;
                t = 0f;
                fadeTime = Time.time;
            } else {
                t = 0f;
                fadeTime = Time.time;
                fadeBack = false;
                step++;
                if (step >= tuts[tutorial].Length - 1) {
                    step = 0;
                    tutorial++;
                    fadeTime = Time.time;
                }
            }
        }
    }

    public void FadeInUI() {
        fadeTime = Time.time;
        fadeStart = true;
    }

    public void StartUITutorial() {
        fadeTime = Time.time;
        tutorial = 0;
    }

    public void handleWin() {
        bossFightMusic.SetActive(false);
        winText.SetActive(true);
    }
}
