/*
 * Stores a scene zone's visual settings as an asset and applies parts of them at runtime. Shader
 * values live in string-keyed tables, and their keys are turned into property IDs through
 * ShaderPropertyIDTable, which returns 0 for any key its Populate didn't add. The camera
 * properties give global GameConfig defaults unless adjustCameraSettings is set. OverrideCopy
 * fills this asset from another one, and ResetData empties it. Awake points custom renderer
 * feature entries at the live URP renderer's features. SetMaterials and SetSkyBox apply values
 * either instantly or through tweens.
 */
using DG.Tweening;
using PrimeTween;
using ProjectStar;
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.Rendering;
using UnityEngine.Rendering.Universal;
using UnityEngine.Serialization;
using Tween = PrimeTween.Tween;

// Authoring code for scene zone
[Serializable]
public class SceneZoneVisualsData : ScriptableObject
{
    /// <summary>
    /// Pairs a URP renderer feature with a material; Awake swaps the feature reference for the
    /// renderer's live instance of the same type.
    /// </summary>
    [Serializable]
    public class ScriptableRendererFeatureInfo
    {
        public ScriptableRendererFeature rendererFeature;
        public Material material;
    }

    /// <summary>
    /// String-keyed serializable tables; the keys are shader property names, and BoolTable keys are
    /// also used directly as shader keyword names.
    /// </summary>
    [Serializable]
    public class ColorTable : UnitySerializedDictionary<string, Color> { }
    [Serializable]
    public class FloatTable : UnitySerializedDictionary<string, float> { }
    [Serializable]
    public class Vector4Table : UnitySerializedDictionary<string, Vector4> { }
    [Serializable]
    public class BoolTable : UnitySerializedDictionary<string, bool> { }

    /// <summary>
    /// Per-material colors; an entry here replaces the global colorTable value with the same key,
    /// for this material only.
    /// </summary>
    [Serializable]
    public class OverrideMaterialInfo
    {
        public Material material;
        public ColorTable colorTable = new ColorTable();
    }

    [HeaderAttribute(" [ Generic color attributes ] ")]
    public Color backgroundColor;
    public Color foregroundColor;

    public string[] targetMaterialsFolders;
    public List<OverrideMaterialInfo> overrideMaterialTable = new List<OverrideMaterialInfo>();

    [Tooltip("Any materials that needs to be changed for this visual data")]
    public List<Material> targetMaterials = new List<Material>();

    [HeaderAttribute("[ Global Material Attributes ]")]
    public ColorTable colorTable = new ColorTable();
    public FloatTable floatTable = new FloatTable();
    public Vector4Table vector4Table = new Vector4Table();
    public BoolTable boolKeywordTable = new BoolTable();

    [HeaderAttribute(" [ Particles ] ")]
    [Tooltip("Any particles that needs to be active for this scene")]
    public List<ParticleSystemKey> targetParticles = new List<ParticleSystemKey>();

    [HeaderAttribute(" [ Camera ] ")] 
    public bool adjustCameraSettings;
    
    /// <summary>
    /// These private camera fields are returned by the properties below only while
    /// adjustCameraSettings is true.
    /// </summary>
    [SerializeField]
    bool isOrthographicCam = false;
    
    [SerializeField]
    float FOV;

    [SerializeField]
    float followOffsetX;

    [SerializeField]
    float followOffsetY;

    [SerializeField]
    float followOffsetZ;

    [SerializeField]
    float rotX;

    [SerializeField]
    float rotY;

    [HeaderAttribute(" [ Skybox ] ")]
    public Material skyBoxMaterial;
    public Texture skyBoxTex;

    [HeaderAttribute(" [ Map Text ]")]
    public bool adjustMapText;
    public List<Material> mapTextMaterialTable = new List<Material>();
    public float mapTextDrawDistance;
    public bool adjustMapTextColor;
    public Color mapTextOverrideColor = new Color(0, 0, 0, 0);

    [HeaderAttribute(" [ Audio ] ")]
    public ProjectStar.AudioSettings zoneAudioSettings;

    /// <summary>
    /// When true, zoneAudioListeningRadiusOverride is meant to replace the listening radius;
    /// ResetData restores the same default of 30.
    /// </summary>
    public bool overrideListeningRadius;
    [Tooltip("Listening distance between source and listener for audio. Will affect the amount of spatial blend (more left/right) and volume (softer/louder) according to the distance between them.")]
    public float zoneAudioListeningRadiusOverride = 30;

    [HeaderAttribute(" [ Misc ]")]
    public bool showCatReflection = true;
    [Tooltip("To be turned on when this visual data is applied")]
    public List<ScriptableRendererFeatureInfo> customRendererFeatures = new List<ScriptableRendererFeatureInfo>();

    public bool isSideScrollingZone;

    public bool enableCameraPostProcessing;

    public bool overrideRenderScale;

    public float renderScaleAmount = 1f;

    /// <summary>
    /// The getter falls back to the global visual config when camera adjustment is off. The setter
    /// always writes the local field, so a value set while the flag is off stays hidden until the
    /// flag is turned on.
    /// </summary>
    public bool IsOrthographicCam
    {
        get
        {
            if (!adjustCameraSettings)
            {
                return AddressableSingletonScriptableObject<GameConfig>.Instance.globalVisualConfig.isOrthographicCam;
            }
            
            return isOrthographicCam;
        }
        set
        {
            isOrthographicCam = value;
        }
    }
    
    /// <summary>
    /// Same pattern as IsOrthographicCam: the global default camera settings' FOV is returned
    /// unless adjustCameraSettings is set.
    /// </summary>
    public float fovValue
    {
        get
        {
            if (!adjustCameraSettings)
            {
                return AddressableSingletonScriptableObject<GameConfig>.Instance.globalVisualConfig.defaultCameraSettings.FOV;
            }
            
            return FOV;
        }
        
        set
        {
            FOV = value;
        }

    }

    /// <summary>
    /// Each follow offset axis reads the matching component of the global default followOffSet when
    /// not adjusted.
    /// </summary>
    public float FollowOffsetX
    {
        get
        {
            if (!adjustCameraSettings)
            {
                return AddressableSingletonScriptableObject<GameConfig>.Instance.globalVisualConfig.defaultCameraSettings.followOffSet.x;
            }
            
            return followOffsetX;
        }
        
        set
        {
            followOffsetX = value;
        }
    }

    public float FollowOffsetY
    {
        get
        {
            if (!adjustCameraSettings)
            {
                return AddressableSingletonScriptableObject<GameConfig>.Instance.globalVisualConfig.defaultCameraSettings.followOffSet.y;
            }
            
            return followOffsetY;
        }
        set
        {
            followOffsetY = value;
        }
    }

    public float FollowOffsetZ
    {
        get
        {
            if (!adjustCameraSettings)
            {
                return AddressableSingletonScriptableObject<GameConfig>.Instance.globalVisualConfig.defaultCameraSettings.followOffSet.z;
            }
            
            return followOffsetZ;
        }
        set
        {
            followOffsetZ = value;
        }
    }

    /// <summary>
    /// The rotations follow the same fallback rule as the other camera properties.
    /// </summary>
    public float RotX
    {
        get
        {
            if (!adjustCameraSettings)
            {
                return AddressableSingletonScriptableObject<GameConfig>.Instance.globalVisualConfig.defaultCameraSettings.rotX;
            }
            
            return rotX;
        }
        set
        {
            rotX = value;
        }
    }

    public float RotY
    {
        get
        {
            if (!adjustCameraSettings)
            {
                return AddressableSingletonScriptableObject<GameConfig>.Instance.globalVisualConfig.defaultCameraSettings.rotY;
            }
            
            return rotY;
        }
        set
        {
            rotY = value;
        }
    }

    /// <summary>
    /// Uses renderer 0 of the active pipeline, which must be a URP asset. It reads the renderer's
    /// non-public rendererFeatures property through reflection to reach the live feature instances.
    /// </summary>
    private void Awake()
    {
        ScriptableRenderer renderer = (GraphicsSettings.currentRenderPipeline as UniversalRenderPipelineAsset).GetRenderer(0);
        List<ScriptableRendererFeature> rendererFeatures = typeof(ScriptableRenderer)
            .GetProperty("rendererFeatures", System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Instance)
            .GetValue(renderer) as List<ScriptableRendererFeature>;

        for (var i = 0; i < customRendererFeatures.Count; i++)
        {
            ScriptableRendererFeatureInfo info = customRendererFeatures[i];
            foreach (var rendererFeature in rendererFeatures)
            {
                // Matches by runtime type only; throws if an entry has no rendererFeature
                // assigned. The entry is pointed at the renderer's live feature of that type.
                if (rendererFeature.GetType() == info.rendererFeature.GetType())
                {
                    // The loop doesn't stop at the first match, so if several features share a
                    // type, the entry ends up pointing at the last one.
                    customRendererFeatures[i].rendererFeature = rendererFeature;
                }
            }
        }
    }

    /// <summary>
    /// Returns the asset to its empty state: tables and lists are cleared, colors go to white, and
    /// numeric settings go to their field defaults.
    /// </summary>
    public void ResetData()
    {
        backgroundColor = Color.white;
        foregroundColor = Color.white;
        targetMaterials.Clear();
        overrideMaterialTable.Clear();

        colorTable.Clear();

        floatTable.Clear();

        vector4Table.Clear();

        boolKeywordTable.Clear();
        targetParticles.Clear();

        // The setters write the private fields whatever the flag says, so these zeros are stored.
        // Since adjustCameraSettings is then set false, the getters go back to returning global
        // defaults.
        fovValue = 0;
        FollowOffsetX = 0;
        FollowOffsetY = 0;
        FollowOffsetZ = 0;

        RotX = 0;
        RotY = 0;

        skyBoxMaterial = null;
        skyBoxTex = null;

        adjustMapText = false;

        adjustCameraSettings = false;
        
        mapTextMaterialTable.Clear();
        mapTextDrawDistance = 0;
        adjustMapTextColor = false;
        mapTextOverrideColor = new Color(0, 0, 0, 0);
        zoneAudioSettings = null;
        overrideListeningRadius = false;
        zoneAudioListeningRadiusOverride = 30;
        showCatReflection = true;
        
        IsOrthographicCam = false;
        customRendererFeatures.Clear();
        enableCameraPostProcessing = false;
        renderScaleAmount = 1;
    }

    /// <summary>
    /// Makes this asset match copy. The tables and override entries are rebuilt, so later edits
    /// here don't touch copy's dictionaries. Materials, particle keys, audio settings and renderer
    /// feature info entries are shared references.
    /// </summary>
    public void OverrideCopy(SceneZoneVisualsData copy, bool ignoreAdjustCameraSettingsFlag = false)
    {
        backgroundColor = copy.backgroundColor;
        foregroundColor = copy.foregroundColor;

        // When ignoreAdjustCameraSettingsFlag is true, this asset keeps both its own flag and its
        // own camera values.
        if (!ignoreAdjustCameraSettingsFlag)
        {
            adjustCameraSettings = copy.adjustCameraSettings;
        }

        targetMaterials.Clear();
        foreach (Material material in copy.targetMaterials)
        {
            targetMaterials.Add(material);
        }

        foreach(OverrideMaterialInfo info in overrideMaterialTable)
        {
            info.colorTable.Clear();
        }
        overrideMaterialTable.Clear();

        // Each copied override entry gets its own new ColorTable filled key by key, so the two
        // assets never share a color table instance.
        foreach (OverrideMaterialInfo info in copy.overrideMaterialTable)
        {
            OverrideMaterialInfo newInfo = new OverrideMaterialInfo();
            newInfo.colorTable = new ColorTable();
            newInfo.material = info.material;
            overrideMaterialTable.Add(newInfo);
            foreach(var iter in info.colorTable)
            {
                overrideMaterialTable[overrideMaterialTable.Count - 1].colorTable.Add(iter.Key, iter.Value);
            }
        }

        // The values are read through copy's getters. Because copy.adjustCameraSettings is true
        // here, they are copy's own fields rather than the global defaults.
        if (!ignoreAdjustCameraSettingsFlag && copy.adjustCameraSettings)
        {
            fovValue = copy.fovValue;
            FollowOffsetX = copy.FollowOffsetX;
            FollowOffsetY = copy.FollowOffsetY;
            FollowOffsetZ = copy.FollowOffsetZ;

            RotX = copy.RotX;
            RotY = copy.RotY;
            IsOrthographicCam = copy.IsOrthographicCam;
        }

        colorTable.Clear();
        foreach (var iter in copy.colorTable)
        {
            colorTable.Add(iter.Key, iter.Value);
        }

        floatTable.Clear();
        foreach (var iter in copy.floatTable)
        {
            floatTable.Add(iter.Key, iter.Value);
        }

        vector4Table.Clear();
        foreach (var iter in copy.vector4Table)
        {
            vector4Table.Add(iter.Key, iter.Value);
        }

        boolKeywordTable.Clear();
        foreach (var iter in copy.boolKeywordTable)
        {
            boolKeywordTable.Add(iter.Key, iter.Value);
        }

        targetParticles.Clear();
        targetParticles.AddRange(copy.targetParticles);
        
        skyBoxMaterial = copy.skyBoxMaterial;
        skyBoxTex = copy.skyBoxTex;

        // mapTextDrawDistance is copied only when copy adjusts map text; otherwise this asset
        // keeps its earlier distance while its material list ends up empty.
        adjustMapText = copy.adjustMapText;
        mapTextMaterialTable.Clear();
        if (adjustMapText)
        {
            mapTextMaterialTable.AddRange(copy.mapTextMaterialTable);
            mapTextDrawDistance = copy.mapTextDrawDistance;
        }

        adjustMapTextColor = copy.adjustMapTextColor;
        // The override color likewise changes only when copy enables it; otherwise the previous
        // color stays.
        if (adjustMapTextColor)
        {
            mapTextOverrideColor = copy.mapTextOverrideColor;
        }

        zoneAudioSettings = copy.zoneAudioSettings;
        overrideListeningRadius = copy.overrideListeningRadius;
        zoneAudioListeningRadiusOverride = copy.zoneAudioListeningRadiusOverride;

        showCatReflection = copy.showCatReflection;
        isSideScrollingZone = copy.isSideScrollingZone;

        // A null list on copy leaves this asset's renderer feature entries unchanged instead of
        // clearing them.
        if (copy.customRendererFeatures != null)
        {
            customRendererFeatures.Clear();
            foreach(ScriptableRendererFeatureInfo info in copy.customRendererFeatures)
            {
                customRendererFeatures.Add(info);
            }
        }
        overrideRenderScale = copy.overrideRenderScale;
        renderScaleAmount = copy.renderScaleAmount;
        
        enableCameraPostProcessing = copy.enableCameraPostProcessing;
    }

    /// <summary>
    /// Stops running tweens on the skybox material, then sets factor indices 0 to maxSkyboxTex-1 to
    /// 0 and the current texture's factor to 1 at once. For example, with a table of [A,B,C] and
    /// skyBoxTex B, the index is 1, so SkyboxFactor1 becomes 1 and the rest become 0.
    /// </summary>
    public void ResetSkybox(List<Texture> skyboxTableInfo)
    {
        if (skyBoxMaterial == null || skyBoxTex == null)
        {
            return;
        }

        skyBoxMaterial.DOKill();

        // IndexOf gives -1 when the texture isn't in the table; that key has no lookup entry, so
        // the factor ID returned is 0.
        var skyBoxTexID = skyboxTableInfo.IndexOf(skyBoxTex);

        SceneZoneVisualHandler.AddMaterialToAdjustedList(skyBoxMaterial);
        for (var i = 0; i < SceneZoneVisualHandler.maxSkyboxTex; ++i)
        {
            skyBoxMaterial.SetFloat(AddressableSingletonScriptableObject<ShaderPropertyIDTable>.Instance.GetSkyBoxFactorAttributeID(i), 0);
        }
        skyBoxMaterial.SetFloat(AddressableSingletonScriptableObject<ShaderPropertyIDTable>.Instance.GetSkyBoxFactorAttributeID(skyBoxTexID), 1);
    }

    /// <summary>
    /// Blends over blendDuration instead of setting values. The current texture's factor moves
    /// toward 1 and every other index below skyboxTableInfo.Count moves toward 0. With three
    /// textures and skyBoxTex at index 2, factor 2 rises while factors 0 and 1 fall.
    /// </summary>
    public void SetSkyBox(float blendDuration, List<Texture> skyboxTableInfo)
    {
        if (skyBoxMaterial == null || skyBoxTex == null)
        {
            return;
        }

        SceneZoneVisualHandler.AddMaterialToAdjustedList(skyBoxMaterial);

        var texID = skyboxTableInfo.IndexOf(skyBoxTex);

        // Killing earlier DOTween tweens first stops a blend still in progress from fighting the
        // new targets.
        skyBoxMaterial.DOKill();
        var attributeID = AddressableSingletonScriptableObject<ShaderPropertyIDTable>.Instance.GetSkyBoxFactorAttributeID(texID);
        if (attributeID >= 0)
        {
            skyBoxMaterial.DOFloat(1, attributeID, blendDuration);
        }

        for(var i = 0; i < skyboxTableInfo.Count; ++i)
        {
            if(i == texID)
            {
                continue;
            }

            attributeID = AddressableSingletonScriptableObject<ShaderPropertyIDTable>.Instance.GetSkyBoxFactorAttributeID(i);
            if (attributeID >= 0)
            {
                skyBoxMaterial.DOFloat(0, attributeID, blendDuration);
            }
        }
    }

    /// <summary>
    /// Registers the target materials with the handler, then applies the values instantly for a
    /// zero or negative duration, or tweens them otherwise.
    /// </summary>
    public void SetMaterials(float blendDuration)
    {
        SceneZoneVisualHandler.AddMaterialsToAdjustedList(targetMaterials);
        if (blendDuration <= 0)
        {
            SetMaterialAttributes();
            return;
        }

        BlendMaterialAttributes(blendDuration);
    }
    
    /// <summary>
    /// For each non-null target material, stops its DOTween and PrimeTween tweens, then writes
    /// every color, float and vector from the global tables. A color in the material's override
    /// entry wins over the global one for the same key. Keywords are set last.
    /// </summary>
    void SetMaterialAttributes()
    {
        foreach (var material in targetMaterials)
        {
            OverrideMaterialInfo info = overrideMaterialTable.Find((item) => item.material == material);
            if (material != null)
            {
                // Stops DOTween tweens on the material and PrimeTween tweens started by
                // BlendMaterialAttributes.
                material.DOKill();
                Tween.StopAll(material);

                foreach (var iter in colorTable)
                {
                    Color col = iter.Value;
                    // For example, if colorTable has "_Tint" as white and this material's override
                    // has "_Tint" as red, red is set here while other materials get white.
                    if (info != null && info.colorTable.ContainsKey(iter.Key))
                    {
                        col = info.colorTable[iter.Key];
                    }

                    material.SetColor(AddressableSingletonScriptableObject<ShaderPropertyIDTable>.Instance.GetMaterialAttributeID(iter.Key), col);
                }

                foreach (var iter in floatTable)
                {
                    material.SetFloat(AddressableSingletonScriptableObject<ShaderPropertyIDTable>.Instance.GetMaterialAttributeID(iter.Key), iter.Value);
                }

                foreach (var iter in vector4Table)
                {
                    material.SetVector(AddressableSingletonScriptableObject<ShaderPropertyIDTable>.Instance.GetMaterialAttributeID(iter.Key), iter.Value);
                }

                ToggleKeyword(material);
            }
        }
    }

    /// <summary>
    /// Resolves values the same way as SetMaterialAttributes but starts PrimeTween material tweens
    /// over blendDuration. It tweens only properties the material actually has and whose current
    /// value differs, so unchanged values start no tween. Keywords still switch at once.
    /// </summary>
    void BlendMaterialAttributes(float blendDuration)
    {
        foreach (var material in targetMaterials)
        {
            OverrideMaterialInfo info = overrideMaterialTable.Find((item) => item.material == material);
            if (material != null)
            {
                Tween.StopAll(material);

                foreach (var iter in colorTable)
                {
                    Color col = iter.Value;
                    if (info != null && info.colorTable.ContainsKey(iter.Key))
                    {
                        col = info.colorTable[iter.Key];
                    }

                    int materialID = AddressableSingletonScriptableObject<ShaderPropertyIDTable>.Instance.GetMaterialAttributeID(iter.Key);

                    // If the material has replaced some of the shaders, it is possible that the attribute does not exist
                    // Prevent calling tween for attributes that do not exist

                    if (material.HasProperty(materialID) && material.GetColor(materialID) != col)
                    {
                        // The color is passed as a Vector4 made of its r, g, b and a components.
                        Tween.MaterialProperty(material, AddressableSingletonScriptableObject<ShaderPropertyIDTable>.Instance.GetMaterialAttributeID(iter.Key), (Vector4)col, blendDuration);
                    }
                }

                foreach (var iter in floatTable)
                {
                    int materialID = AddressableSingletonScriptableObject<ShaderPropertyIDTable>.Instance.GetMaterialAttributeID(iter.Key);

                    // If the material has replaced some of the shaders, it is possible that the attribute does not exist
                    // Prevent calling tween for attributes that do not exist

                    if (material.HasProperty(materialID) && material.GetFloat(materialID) != iter.Value)
                    {
                        Tween.MaterialProperty(material, AddressableSingletonScriptableObject<ShaderPropertyIDTable>.Instance.GetMaterialAttributeID(iter.Key), iter.Value, blendDuration);
                    }
                }

                foreach (var iter in vector4Table)
                {
                    int materialID = AddressableSingletonScriptableObject<ShaderPropertyIDTable>.Instance.GetMaterialAttributeID(iter.Key);

                    // If the material has replaced some of the shaders, it is possible that the attribute does not exist
                    // Prevent calling tween for attributes that do not exist

                    if (material.HasProperty(materialID) && material.GetVector(materialID) != iter.Value)
                    {
                        Tween.MaterialProperty(material, AddressableSingletonScriptableObject<ShaderPropertyIDTable>.Instance.GetMaterialAttributeID(iter.Key), iter.Value, blendDuration);
                    }
                }

                ToggleKeyword(material);
            }
        }
    }

    /// <summary>
    /// A true value enables the keyword named by the key, and false disables it. Keywords missing
    /// from the table keep their current state on the material.
    /// </summary>
    void ToggleKeyword(Material material)
    {
        foreach (var iter in boolKeywordTable)
        {
            if (iter.Value)
            {
                material.EnableKeyword(iter.Key);
            }
            else
            {
                material.DisableKeyword(iter.Key);
            }
        }
    }
}
