/*
 * Keeps a copy of Unity's global RenderSettings values (fog, ambient light, halo, flare and
 * skybox) on a component so they can be applied again later. Save reads the live scene settings
 * into the public fields. Load writes the fields back, and Awake calls Load, so the stored values
 * replace the live ones as soon as the object wakes.
 */
using UnityEngine;

[System.Serializable]
public class AM_Environment : MonoBehaviour
{
    public bool fog;
    public FogMode fogMode;
    public Color fogColor;
    public float fogDensity;
    public float fogStartDistance;
    public float fogEndDistance;
    public Color ambientLight;
    public float haloStrength;
    public float flareStrength;
    public Material skybox;
    /// <summary>
    /// Reads the same ten settings that Load writes, so Save followed by Load leaves the scene
    /// unchanged. The skybox field holds a reference to the same material, not a copy of it.
    /// </summary>
    public void Save()
    {
        fog = RenderSettings.fog;
        fogMode = RenderSettings.fogMode;
        fogColor = RenderSettings.fogColor;
        fogDensity = RenderSettings.fogDensity;
        fogStartDistance = RenderSettings.fogStartDistance;
        fogEndDistance = RenderSettings.fogEndDistance;
        ambientLight = RenderSettings.ambientLight;
        haloStrength = RenderSettings.haloStrength;
        flareStrength = RenderSettings.flareStrength;
        skybox = RenderSettings.skybox;
    }

    public void Load()
    {
        RenderSettings.fog = fog;
        RenderSettings.fogMode = fogMode;
        RenderSettings.fogColor = fogColor;
        RenderSettings.fogDensity = fogDensity;
        RenderSettings.fogStartDistance = fogStartDistance;
        RenderSettings.fogEndDistance = fogEndDistance;
        RenderSettings.ambientLight = ambientLight;
        RenderSettings.haloStrength = haloStrength;
        RenderSettings.flareStrength = flareStrength;
        RenderSettings.skybox = skybox;
    }

    /// <summary>
    /// Applies the stored values on wake and overwrites whatever RenderSettings held. Fields that
    /// were never saved keep their serialized or default values.
    /// </summary>
    public void Awake()
    {
        Load();
    }
}
