/*
 * Places the camera relative to the Demon when enabled, and jitters it randomly while
 * shakeDuration counts down, then holds it still. The component removes itself four seconds after
 * being enabled.
 */
using UnityEngine;

public class CameraShake : MonoBehaviour
{
    private Vector3 originalPos;
    public Transform camTransform;


    public float shakeDuration = 0f;
    public float shakeAmount = 0.7f;
    public float decreaseFactor = 1.0f;



    void Awake()
    {
        if (camTransform == null)
        {
            camTransform = GetComponent<Transform>();
        }
    }

    void OnEnable()
    {
        originalPos = GameObject.FindWithTag("Demon").GetComponent<Transform>().localPosition;
        // The rest point takes the demon's x, a fixed height of 10, and a z pulled back by 10.
        originalPos.y = 10f;
        originalPos.z -= 10f;
        Destroy(this, 4.0f);
    }

    void Update()
    {
        if (shakeDuration > 0)
        {
            camTransform.localPosition = originalPos + Random.insideUnitSphere * shakeAmount;
            // With decreaseFactor 1, a shakeDuration of 2 shakes for two seconds.
            shakeDuration -= Time.deltaTime * decreaseFactor;
        }
        else
        {
            shakeDuration = 0f;
            camTransform.localPosition = originalPos;
        }
    }
}
