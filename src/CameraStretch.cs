/*
 * Scales the camera's vertical projection by 1/cos(angle), so 60 degrees doubles it. Resetting the
 * projection first each frame keeps the scaling from compounding.
 */
using UnityEngine;

[ExecuteInEditMode]
public class CameraStretch : MonoBehaviour
{
    private Camera cam;
    public float angle = 0;

    void Awake()
    {
        cam = GetComponent<Camera>();
    }

    // Update is called once per frame
    void Update()
    {
        cam.ResetProjectionMatrix();
        Matrix4x4 mat = cam.projectionMatrix;

        mat.m11 *= (1 / Mathf.Cos(angle * Mathf.Deg2Rad));
        mat.m00 *= 1.0f;
        cam.projectionMatrix = mat;
    }
}
