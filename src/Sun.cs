/*
 * bossMode gives every light in lights the fightColor and sets each to lightIntensity.
 */
using UnityEngine;

public class Sun : MonoBehaviour
{
    public float lightIntensity = 0.7f;
    public Light[] lights;
    public Color fightColor;

    public void bossMode() {
        foreach(Light l in lights) {
            l.color = fightColor;
            l.intensity = lightIntensity;
        }
    }
}
