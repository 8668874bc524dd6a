/*
 * Holds target values for one material's shader properties, keyed by property name, with one table
 * per value kind, and tweens the material toward them. Blend walks every property the material's
 * shader declares and looks its name up in the table for its type. It starts a DOTween tween for
 * colors, floats, ranges and vectors, while textures are swapped at once. Names absent from the
 * tables, and property types without a case, are left untouched.
 */
using DG.Tweening;
using UnityEngine;
using UnityEngine.Rendering.Universal;

[System.Serializable]
public class MaterialPreset : IVisualData
{
    public SceneZoneVisualsData visualDataOwner;
    public Material targetMaterial;

    /// <summary>
    /// Named non-generic subclasses give Unity's serializer a concrete dictionary type for each
    /// value kind.
    /// </summary>
    [System.Serializable]
    public class FloatDict : UnitySerializedDictionary<string, float>
    {
    }
    public FloatDict floatDataTable = new FloatDict();

    [System.Serializable]
    public class ColorDict : UnitySerializedDictionary<string, Color>
    {
    }
    public ColorDict colorDataTable = new ColorDict();


    [System.Serializable]
    public class TextureDict : UnitySerializedDictionary<string, Texture>
    {
    }
    public TextureDict texturesDataTable = new TextureDict();


    [System.Serializable]
    public class Vector4Dict : UnitySerializedDictionary<string, Vector4>
    {
    }
    public Vector4Dict vector4DataTable = new Vector4Dict();


    public MaterialPreset(SceneZoneVisualsData visualDataOwnerValue, Material material)
    {
        visualDataOwner = visualDataOwnerValue;
        targetMaterial = material;
    }

    public void Blend(float duration)
    {
        // Each call starts a new tween for every matched property, running for the given duration
        // from the material's current value.
        for (int j = 0; j < targetMaterial.shader.GetPropertyCount(); j++)
        {
            var propName = targetMaterial.shader.GetPropertyName(j);
            var propType = targetMaterial.shader.GetPropertyType(j);

            switch (propType)
            {
                case UnityEngine.Rendering.ShaderPropertyType.Color:
                    if (!colorDataTable.TryGetValue(propName, out var newColor)) continue;
                    targetMaterial.DOColor(newColor, propName, duration);
                    break;
                case UnityEngine.Rendering.ShaderPropertyType.Float:
                // Range properties are stored as floats, so they share the float table.
                case UnityEngine.Rendering.ShaderPropertyType.Range:
                    if (!floatDataTable.TryGetValue(propName, out var newFloat)) continue;
                    targetMaterial.DOFloat(newFloat, propName, duration);
                    break;
                case UnityEngine.Rendering.ShaderPropertyType.Vector:
                    if (!vector4DataTable.TryGetValue(propName, out var newVector4)) continue;
                    targetMaterial.DOVector(newVector4, propName, duration);
                    break;
                case UnityEngine.Rendering.ShaderPropertyType.Texture:
                    if (!texturesDataTable.TryGetValue(propName, out var newTexture))
                    {
                        continue;
                    }
                    targetMaterial.SetTexture(propName, newTexture);
                    //no blending, just instant set
                    break;
            }
        }
    }
}
