/*
 * Blends scene materials between a day and a night preset by t every frame. Ambient, fog and rim
 * colors are lerped onto the referenced material assets, and t drives the skybox blend. At start
 * it copies each of the five materials and loads the skybox's source textures from the day preset
 * and its destination textures from the night preset. On disable, each copy is written back over
 * its original, undoing these changes.
 */
using System.Collections.Generic;
using UnityEngine;

public class TimeOfDayBehaviour : ExperimentalMonoBehaviour
{
    [System.Serializable]
    public class TimeOfDayPreset
    {
        public Color ambientColor;
        public Color fogColor;
        public Color rimColor;
        public SkyboxTexturePreset skybox;
    }

    [System.Serializable]
    public class SkyboxTexturePreset
    {
        public Texture fb;
        public Texture lr;
        public Texture u;
        public Texture d;
    }

    public enum TimeOfDay
    {
        Day, Night
    }


    /// <summary>
    /// 0 is full day and 1 full night; 0.25 gives colors a quarter of the way from the day value to
    /// the night value.
    /// </summary>
    [Range(0, 1)]
    public float t;

    [Header("[ Material References ]")]
    public Material world2DMat;
    public Material world3DMat;
    public Material skyboxMat;
    public Material waterFoamMat;
    public Material terrainMat;

    [Header("[ Presets ]")]
    public TimeOfDayPreset dayPreset;
    public TimeOfDayPreset nightPreset;

    /// <summary>
    /// Keys are the original materials and values the copies taken in Start. Dictionary.Add throws
    /// if two material fields reference the same material.
    /// </summary>
    Dictionary<Material, Material> cachedMaterials = new Dictionary<Material, Material>();

    void Start()
    {
        cachedMaterials.Add(world2DMat, new Material(world2DMat));
        cachedMaterials.Add(world3DMat, new Material(world3DMat));
        cachedMaterials.Add(skyboxMat, new Material(skyboxMat));
        cachedMaterials.Add(waterFoamMat, new Material(waterFoamMat));
        cachedMaterials.Add(terrainMat, new Material(terrainMat));

        // These run after the copies are taken, so the textures set here are also reverted on
        // disable.
        SetSourceTexture(skyboxMat, dayPreset.skybox.fb, dayPreset.skybox.lr, dayPreset.skybox.u, dayPreset.skybox.d);
        SetDestinationTexture(skyboxMat, nightPreset.skybox.fb, nightPreset.skybox.lr, nightPreset.skybox.u, nightPreset.skybox.d);
    }

    void Update()
    {
        Color finalColor = Color.Lerp(dayPreset.ambientColor, nightPreset.ambientColor, t);
        world2DMat.SetColor("_Color", finalColor);
        world3DMat.SetColor("_Color", finalColor);
        waterFoamMat.SetColor("_Color", finalColor);

        terrainMat.SetColor("_Color", finalColor);

        Color finalFogColor = Color.Lerp(dayPreset.fogColor, nightPreset.fogColor, t);
        // Fog color reaches three materials and rim color only the 2D world material; water foam
        // receives the ambient color alone.
        world2DMat.SetColor("FogColor", finalFogColor);
        world3DMat.SetColor("FogColor", finalFogColor);
        terrainMat.SetColor("FogColor", finalFogColor);

        Color finalRimColor = Color.Lerp(dayPreset.rimColor, nightPreset.rimColor, t);
        world2DMat.SetColor("RimColor", finalRimColor);

        // The blend is t itself, between the day textures Start loaded as source and the night
        // textures loaded as destination.
        skyboxMat.SetFloat("_Blend", t);
    }

    void OnDisable()
    {
        foreach (var pair in cachedMaterials)
        {
            // Copies every property of the stored copy back onto the original, restoring the
            // colors, blend and textures from before Start.
            pair.Key.CopyPropertiesFromMaterial(pair.Value);
        }
    }

    void SetSourceTexture(Material material, Texture fb, Texture lr, Texture u, Texture d)
    {
        material.SetTexture("SrcTexFB", fb);
        material.SetTexture("SrcTexLR", lr);
        material.SetTexture("SrcTexU", u);
        material.SetTexture("SrcTexD", d);
    }

    void SetDestinationTexture(Material material, Texture fb, Texture lr, Texture u, Texture d)
    {
        material.SetTexture("DstTexFB", fb);
        material.SetTexture("DstTexLR", lr);
        material.SetTexture("DstTexU", u);
        material.SetTexture("DstTexD", d);
    }
}
