/*
 * Turns raw horizontal and vertical input into a normalized movement vector, plays random footstep
 * clips and directional walk animations, and moves the rigidbody in FixedUpdate. While the
 * tutorial object is active, any step that would end farther than MaxDistance from it is skipped.
 * freezeMovement clears canMove through a coroutine, which zeroes movement until the wait ends.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class PlayerMovement : MonoBehaviour
{
    public GameObject tutorial;
    public float moveSpeed = 5f;
    public float MaxDistance = 10f;
    public AudioClip[] footstepSounds;
    public AudioSource MusicPlayer;
    public AudioSource audioSource;
    public Animator an;

    private Vector3 movement;
    private Rigidbody rb;
    private Collider col;
    private bool hasMoved, canMove = true;
    /// <summary>
    /// Each walk animation maps to an index that sets where Idle starts when the player stops.
    /// </summary>
    Dictionary<string, float> animationStates = new Dictionary<string, float>();
    private string lastAnim;
    private float DistanceToFire;

    void Awake() {
        animationStates.Add("WalkUp", 0f);
        animationStates.Add("WalkRight", 1f);
        animationStates.Add("WalkLeft", 2f);
        animationStates.Add("WalkDown", 3f);

        rb = GetComponent<Rigidbody>();
        col = GetComponent<BoxCollider>();
    }

    void Update() 
    {
        if (canMove) {
            movement.x = Input.GetAxisRaw("Horizontal");
            movement.z = Input.GetAxisRaw("Vertical");

            if(movement.magnitude > 0){
                // Dividing by the magnitude keeps diagonal speed equal to straight speed: (1, 0,
                // 1) has length about 1.414 and becomes about (0.707, 0, 0.707).
                movement /= movement.magnitude;

                if (!audioSource.isPlaying) {
                    audioSource.PlayOneShot(footstepSounds[Random.Range(0, footstepSounds.Length)]);
                }
            }

            if (Input.GetAxisRaw("Horizontal") != 0 || Input.GetAxisRaw("Vertical") != 0) {
                lastAnim = DecideAnim();
                hasMoved = true;
                an.Play(lastAnim);
            }
            if (Input.GetAxisRaw("Horizontal") == 0 && Input.GetAxisRaw("Vertical") == 0 && hasMoved) {
                hasMoved = false;
                // Idle starts at normalized time index/4 + 0.25, for example 0.5 after WalkRight.
                an.Play("Idle", 0, animationStates[lastAnim]/4 + 0.25f);
            }
        } else {
            movement = Vector3.zero;
        }
    }

    void FixedUpdate()
    {
        if(tutorial.activeSelf)
        {
            // The test uses the position after this step, so at the limit the player can still
            // move back toward the tutorial.
            DistanceToFire = Vector3.Distance(tutorial.transform.position, rb.position + movement * moveSpeed * Time.fixedDeltaTime);
            if(DistanceToFire > MaxDistance)
            {
                // cant move if too far from tutorials
            } else 
            {
                rb.MovePosition(rb.position + movement * moveSpeed * Time.fixedDeltaTime);
            }
        } else
        {
            rb.MovePosition(rb.position + movement * moveSpeed * Time.fixedDeltaTime);
        }
    }

    public void freezeMovement(int sec = 5) {
        StartCoroutine(movementFreeze(sec));
    }

    IEnumerator movementFreeze(int sec) {
        canMove = false;
        // A negative sec leaves canMove false with no timer, and nothing in this class sets it
        // back.
        if (sec > -1) {
            yield return new WaitForSeconds(sec);
            canMove = true;
        }
    }

    string DecideAnim() {
        // Vertical input is checked first, so diagonal input plays WalkUp or WalkDown.
        if (Input.GetAxisRaw("Vertical") == 1) {
            return "WalkUp"; // up
        } else if (Input.GetAxisRaw("Vertical") == -1) {
            return "WalkDown"; // down
        } else if (Input.GetAxisRaw("Horizontal") == 1) {
            return "WalkRight"; // right
        } else {
            return "WalkLeft";
        }
    }
}
