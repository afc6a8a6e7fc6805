/*
 * Runs the central fire. Items burned add to a draining fuel pool and to a running total, and the
 * total crossing stageTresholds[stage] advances through stages held as children 0 to 3. Past the
 * last stage a boss sequence starts and the fire is destroyed. StartFire starts three coroutines.
 * Fuel drains only after StartUITutorial sets canDrain, and only while FocusOnFire is not holding
 * the camera on the fire; the drain gets faster over time. Running out of fuel calls Lose, which
 * fades the current stage's flames and then plays smoke and a sound.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using static Unity.Mathematics.math;
using UnityEngine.UI;

public class Fireplace : MonoBehaviour
{
    public Slider slider;
    public float initialFuel = 10f;
    /// <summary>
    /// Fuel left to burn; it drains every frame, and at 0 or below Lose is called.
    /// </summary>
    public float currentFuel;
    /// <summary>
    /// Total of all fuel ever added; it never drains, and it drives both the slider and the stage
    /// thresholds.
    /// </summary>
    public float accumulatedFuel;
    public float decayRate = 0.1f;
    public float initialDecayGrowth = 0.1f;
    /// <summary>
    /// How fast decayRate grows per second; it is multiplied by 4.5 at each stage and recomputed
    /// from initialDecayGrowth by StartUITutorial.
    /// </summary>
    private float decayGrowth = 0.001f;
    public float timeUntilDecay = 8f;
    public AudioClip[] fireSounds;
    public AudioSource audioSource;
    public ParticleSystem fireBurst;
    public GameObject demon;
    public GameObject tutorial;
    public GameObject player;
    public Camera mainCamera;
    public GameObject sun;

    public ParticleSystem loseSmoke;
    public AudioClip loseSound;

    public GameObject musicController;
    public float[] stageTresholds = new float[4] {100f, 1000f, 5000f, 10000f};
    public GameObject[] rewards;
    public ParticleSystem rewardParticle;
    public Text fuelText;
    public Text decayText;

    [HideInInspector]
    public bool fireStarted = false;

    /// <summary>
    /// Both flags must be true to drain. drainFuel is cleared while FocusOnFire holds the camera
    /// and by FinalStage or Lose; canDrain is set once, 26 seconds after lighting.
    /// </summary>
    private bool drainFuel = false;
    private bool canDrain = false;
    private int stage = 0;
    /// <summary>
    /// Progress from 0 to 1 of the slider's maximum easing from sliderLerpStart to the current
    /// threshold.
    /// </summary>
    private float sliderLerpTime;
    private float sliderLerpStart;
    private UIController ui;
    public GameObject LoseUI;

    void Start()
    {
        slider.maxValue = stageTresholds[0];
        ui = GameObject.FindGameObjectWithTag("Canvas").GetComponent<UIController>();
    }

    public void NextStage(){
        // Growth compounds by 4.5 per stage, so 0.1 becomes 0.45 and then 2.025.
        decayGrowth *= 4.5f;
        // Read before stage++, so the slider eases up from the threshold just reached, for example
        // from 100 to 1000.
        sliderLerpStart = stageTresholds[stage];
        sliderLerpTime = 0f;
        // Hides the outgoing stage's child; at stage 3 nothing replaces it and FinalStage runs
        // instead.
        transform.GetChild(stage).gameObject.SetActive(false);
        if(stage < 3){
            stage++;
            StartCoroutine(FocusOnFire());
            transform.GetChild(stage).gameObject.SetActive(true);
        }else{
            FinalStage();
        }
    }

    void Update()
    {   
        slider.value = accumulatedFuel;
        fuelText.text = currentFuel.ToString("0.0");
        decayText.text = "-" + decayRate.ToString("0.00") + " /s";
        // sliderLerpTime grows by 0.1 per second, so the maximum reaches the new threshold in 10
        // seconds; going from 100 to 1000, it is 550 after 5 seconds.
        if(slider.maxValue < stageTresholds[stage]){
            sliderLerpTime += 0.1f * Time.deltaTime;
            slider.maxValue = lerp(sliderLerpStart, stageTresholds[stage], clamp(sliderLerpTime, 0f, 1f));
        }
        if(drainFuel && canDrain){
            // Decays the fuel each frame
            currentFuel -= decayRate * Time.deltaTime;
            // decayRate rises linearly, so total fuel lost grows quadratically with time.
            decayRate += decayGrowth * Time.deltaTime;
            // Once the fuel runs out
            if(currentFuel <= 0f){
                Lose();
            }
        }
    }

    public void StartFire(){
        fireStarted = true;
        currentFuel = initialFuel;
        accumulatedFuel = initialFuel;
        ui.FadeInUI();
        transform.GetChild(0).GetChild(1).gameObject.SetActive(true);
        transform.GetChild(0).GetChild(2).gameObject.SetActive(true);
        StartCoroutine(DisableTutorial());
        StartCoroutine(FocusOnFire());
        StartCoroutine(StartUITutorial());

        
    }

    public void Burn(float value){
        currentFuel += value;
        accumulatedFuel += value;
        // Only the current threshold is tested, so one large burn advances at most one stage: a
        // total of 2090 at stage 0 moves to stage 1, and 1000 is tested on the next burn.
        if(accumulatedFuel >= stageTresholds[stage]){
            NextStage();
        }
    }

    public void PlayFireAudio(int value){
        audioSource.PlayOneShot(fireSounds[Random.Range(0, fireSounds.Length)]);
    }

    /// <summary>
    /// Stops draining, spawns the demon at the fire, hides the player's fifth child and switches
    /// camera, sun and music to the boss sequence.
    /// </summary>
    void FinalStage(){
        drainFuel = false;
        Instantiate(demon, transform.position, Quaternion.identity);
        player.transform.GetChild(4).gameObject.SetActive(false);
        mainCamera.GetComponent<CameraShake>().enabled = true;
        sun.GetComponent<Animation>().Stop();
        sun.GetComponent<Sun>().bossMode();
        musicController.GetComponent<MusicController>().BossFight();
        // A FocusOnFire still waiting dies with this object, so the camera is handed back here.
        mainCamera.GetComponent<SmoothCameraFollow>().target = player.transform;
        Destroy(this.gameObject);
    }

    IEnumerator FocusOnFire(){
        drainFuel = false;
        // The stage reached when the coroutine starts: 0 on lighting, else the one just grown to.
        int reached = stage;
        var script = mainCamera.GetComponent<SmoothCameraFollow>();
        script.target = transform;
        // The camera stays on the fire 8 seconds, then 2 more after any reward, before drain
        // resumes.
        yield return new WaitForSeconds(8);
        if(reached>0){
            PlayFireAudio(0);
            rewardParticle.Play();
            // reached-1 picks the reward for the completed threshold.
            Instantiate(rewards[reached-1], rewardParticle.transform.position, Quaternion.identity);
            
        }
        yield return new WaitForSeconds(2f);
        script.target = player.transform;
        drainFuel = true;
    }

    IEnumerator DisableTutorial(){
        // Each step adds 0.3 times deltaTime to the material's _Size until it reaches 1, then
        // hides the tutorial.
        Material mat = tutorial.transform.GetChild(0).GetComponent<Renderer>().material;
        float size = mat.GetFloat("_Size");
        while(size < 1){
            size += 0.003f * Time.deltaTime * 100;
            mat.SetFloat("_Size", size);
            yield return new WaitForSeconds(0.01f);
        }
        tutorial.SetActive(false);
    }

    /// <summary>
    /// Drain starts 26 seconds after lighting; decay growth switches to initialDecayGrowth 20
    /// seconds after that, still multiplied for each stage already reached.
    /// </summary>
    IEnumerator StartUITutorial(){
        yield return new WaitForSeconds(10);
        ui.StartUITutorial();
        yield return new WaitForSeconds(16);
        canDrain = true;
        yield return new WaitForSeconds(20);
        // Replaces the compounded value with initialDecayGrowth × 4.5^stage; at stage 1 with 0.1
        // that is 0.45.
        decayGrowth = initialDecayGrowth * pow(4.5f, stage);
    }

    void Lose(){
        drainFuel = false;
        // Freezes the player, shows the lose screen and turns the camera to the fire while the
        // flames fade.
        player.GetComponent<PlayerMovement>().freezeMovement(-1);
        LoseUI.SetActive(true);
        var camScript = mainCamera.GetComponent<SmoothCameraFollow>();
        StartCoroutine(FireFadeOut());
        camScript.target = transform;
    }

    IEnumerator FireFadeOut(){
        // The flames that fade are the second child of the active stage's child.
        ParticleSystem ps = transform.GetChild(stage).transform.GetChild(1).gameObject.GetComponent<ParticleSystem>();
        while(ps.emission.rateOverTime.constant > 0){
            var emission = ps.emission;
            // Emission drops by 500 × deltaTime about every 0.1 seconds until it is no longer
            // positive.
            emission.rateOverTime = new ParticleSystem.MinMaxCurve(emission.rateOverTime.constant  - Time.deltaTime*500);
            yield return new WaitForSeconds(0.1f);
        }
        ps.Stop();
        StartCoroutine(PlayFailSmoke());
    }

    IEnumerator PlayFailSmoke(){
        yield return new WaitForSeconds(0.5f);
        loseSmoke.Play();
        audioSource.PlayOneShot(loseSound);
    }
}
