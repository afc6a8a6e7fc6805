using UnityEngine;

public class DevMaterial : MonoBehaviour
{
    private Material mat;

    void Awake()
    {
        mat = GetComponent<Renderer>().material;
        // Only this object's material instance has "_Enabled" turned off.
        mat.SetInt("_Enabled", 0);
 
    }

    // Update is called once per frame
    void Update()
    {

    }
}
