/*
 * Singleton asset that caches shader property IDs. Populate fills it by collecting every key from
 * every zone's four visual data tables in the database. It also adds skybox texture and factor IDs
 * for indices 0 to maxSkyboxTex-1, plus the three map text IDs. Lookups use TryGetValue, so a key
 * that isn't there returns 0 instead of throwing.
 */
using System.Collections.Generic;
using UnityEngine;

public class ShaderPropertyIDTable : AddressableSingletonScriptableObject<ShaderPropertyIDTable>
{
    public Dictionary<string, int> materialAttributeIDTable = new Dictionary<string, int>();

    public const string skyBoxTexAttributeNamePrefix = "SkyTex";
    public const string skyBoxFactorAttributeNamePrefix = "SkyboxFactor";

    public const string mapTextDrawDistanceShaderAttribute = "_DrawDistance";
    public const string mapTextOverrideColorShaderAttribute = "_OverrideColor";
    public const string mapTextAdjustColorFlagShaderAttribute = "_AdjustMapTextColor";

    /// <summary>
    /// Both skybox lookups are keyed by texture index and filled only by Populate.
    /// </summary>
    private Dictionary<int, int> skyBoxShaderTexAttributeLookup = new Dictionary<int, int>();
    private Dictionary<int, int> skyBoxShaderFactorAttributeLookup = new Dictionary<int, int>();

    public int mapTextDrawDistanceShaderAttributeID;
    public int mapTextOverrideColorShaderAttributeID;
    public int mapTextAdjustColorFlagShaderAttributeID;

    public int GetSkyBoxTexAttributeID(int key)
    {
        skyBoxShaderTexAttributeLookup.TryGetValue(key, out var attributeID);
        return attributeID;
    }

    public int GetSkyBoxFactorAttributeID(int key)
    {
        skyBoxShaderFactorAttributeLookup.TryGetValue(key, out var attributeID);
        return attributeID;
    }

    /// <summary>
    /// Keys come from the visual data tables; a name no zone uses resolves to 0.
    /// </summary>
    public int GetMaterialAttributeID(string key)
    {
        materialAttributeIDTable.TryGetValue(key, out var attributeID);
        return attributeID;
    }

    /// <summary>
    /// Material keys are added only once, so a name shared by several zones or tables keeps one ID.
    /// The skybox dictionaries use Add with no check, so a second Populate on the same instance
    /// throws ArgumentException.
    /// </summary>
    public void Populate()
    {
        // Generic lighting 
        foreach (var iter in AddressableSingletonScriptableObject<SceneZoneVisualDatabase>.Instance.contentTable)
        {
            SceneZoneVisualsData data = iter.Value;
            foreach(var iter0 in data.colorTable)
            {
                if(!materialAttributeIDTable.ContainsKey(iter0.Key))
                {
                    materialAttributeIDTable.Add(iter0.Key, Shader.PropertyToID(iter0.Key));
                }
            }

            foreach (var iter0 in data.floatTable)
            {
                if (!materialAttributeIDTable.ContainsKey(iter0.Key))
                {
                    materialAttributeIDTable.Add(iter0.Key, Shader.PropertyToID(iter0.Key));
                }
            }

            foreach (var iter0 in data.vector4Table)
            {
                if (!materialAttributeIDTable.ContainsKey(iter0.Key))
                {
                    materialAttributeIDTable.Add(iter0.Key, Shader.PropertyToID(iter0.Key));
                }
            }

            // Keyword names get IDs as well, although ToggleKeyword applies keywords by name.
            foreach (var iter0 in data.boolKeywordTable)
            {
                if (!materialAttributeIDTable.ContainsKey(iter0.Key))
                {
                    materialAttributeIDTable.Add(iter0.Key, Shader.PropertyToID(iter0.Key));
                }
            }
        }

        // Skybox

        for (int i = 0; i < SceneZoneVisualHandler.maxSkyboxTex; ++i)
        {
            // For example, i = 2 registers "SkyTex2" and "SkyboxFactor2".
            skyBoxShaderTexAttributeLookup.Add(i, Shader.PropertyToID(skyBoxTexAttributeNamePrefix + i.ToString()));
            skyBoxShaderFactorAttributeLookup.Add(i, Shader.PropertyToID(skyBoxFactorAttributeNamePrefix + i.ToString()));
        }

        mapTextDrawDistanceShaderAttributeID = Shader.PropertyToID(mapTextDrawDistanceShaderAttribute);
        mapTextOverrideColorShaderAttributeID = Shader.PropertyToID(mapTextOverrideColorShaderAttribute);
        mapTextAdjustColorFlagShaderAttributeID = Shader.PropertyToID(mapTextAdjustColorFlagShaderAttribute);
    }
}
