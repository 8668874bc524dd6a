/*
 * A scene-zone adjuster that replaces the skybox material and texture in the visual data being
 * built, writing null when its fields are unset.
 */
using UnityEngine;

public class SkyBoxAdjust : AdjustBase
{
    // --- [ PUBLIC VARIABLES ] --- //
    public Material skyBoxMaterial;
    public Texture skyBoxTex;


    // ---[ PUBLIC METHODS ]--- //
    public override void ApplyAdjustment(ref SceneZoneVisualsData inputVisualData)
    {
        inputVisualData.skyBoxMaterial = skyBoxMaterial;
        inputVisualData.skyBoxTex = skyBoxTex;
    }
}
