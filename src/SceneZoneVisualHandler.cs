/*
 * Applies a scene zone's visual and audio settings whenever a change command entity appears in the
 * world context. Initialize seeds an empty replacement data object and binds the configured skybox
 * textures, in order, to the shared skybox material and to a static list. Execute hands each
 * command's data to ChangeVisualSettingsHelper, which applies an optional one-shot duration
 * override, fans out to the Blend* methods, and then records the data as the current zone visual.
 * Camera changes go onto the fov, offset and rotation stacks, and the entries pushed are
 * remembered on currentCameraInfo so the next zone change can pass them back as the previous
 * entries. All shared state lives in Contexts.sharedInstance, the config singletons and the static
 * skybox list.
 */
using DG.Tweening;
using UnityEngine;
using System.Collections.Generic;
using System;
using Entitas;
using UnityEngine.Rendering.Universal;

public class SceneZoneVisualHandler : IInitializeSystem, ISystem, IExecuteSystem, ITearDownSystem
{
    /// <summary>
    /// Holds every world entity that has a ChangeSceneZoneVisualCommand component; Execute drains
    /// it each frame.
    /// </summary>
    private readonly IGroup<WorldEntity> commandEntities;
    
    /// <summary>
    /// Skybox textures in config order, so that list index i matches shader slot i bound in
    /// Initialize. It is static so the static blend methods can hand it to SetSkyBox and
    /// ResetSkybox.
    /// </summary>
    static List<Texture> skyboxTableInfo = new List<Texture>();
    
    public SceneZoneVisualHandler(Contexts contexts)
    {
        commandEntities = contexts.world.GetGroup(WorldMatcher.ChangeSceneZoneVisualCommand);
    }

    public void Initialize()
    {
        // Starts the world with an empty, freshly created SceneZoneVisualsData as the replacement
        // data.
        Contexts.sharedInstance.world.ReplaceSceneZoneVisualReplacementData(ScriptableObject.CreateInstance<SceneZoneVisualsData>());
        var sharedSkyMat = AddressableSingletonScriptableObject<GameConfig>.Instance.globalVisualConfig.skyBoxMaterial;
        for (int i = 0; i< AddressableSingletonScriptableObject<GameConfig>.Instance.globalVisualConfig.skyboxTextures.Count; i++)
        {            
            Texture skyboxTexture = AddressableSingletonScriptableObject<GameConfig>.Instance.globalVisualConfig.skyboxTextures[i];
            skyboxTableInfo.Add(skyboxTexture);
            // Texture i is bound to the skybox attribute ID for slot i, so the material holds
            // every configured texture before any zone picks among them.
            sharedSkyMat.SetTexture(AddressableSingletonScriptableObject<ShaderPropertyIDTable>.Instance.GetSkyBoxTexAttributeID(i), skyboxTexture);
        }

        //seems like the tweens that consume the most capacity is actually those initialized in the editor
        //since we're also initializing some tweens in runtime, this would add to our total and might go over the default capacity limits (200)
        //set this to dictate how many tweens should be allocated (200 + other tweens initialized in the editor)
        PrimeTween.PrimeTweenConfig.SetTweensCapacity(400);
    }

    public void Execute()
    {
        foreach(WorldEntity commandEntity in commandEntities)
        {
            SceneZoneVisualsData replacement = commandEntity.changeSceneZoneVisualCommand.replacement;

            // Unity's bool conversion is false for a null or destroyed asset, so a command without
            // usable data applies nothing.
            if (replacement)
            {
                ChangeVisualSettingsHelper(replacement, commandEntity.changeSceneZoneVisualCommand.blendDuration);
                
                UpdateSideScrollingSettings(replacement);
            }

            // The command is flagged destroyed whether or not its data was applied.
            commandEntity.isDestroyed = true;
        }
    }

    public static void AddMaterialToAdjustedList(Material material)
    {
    }

    public static void AddMaterialsToAdjustedList(List<Material> materials)
    {
    }

    public void TearDown()
    {
        // Switches off every renderer feature in the database table so none stays enabled after
        // the systems are torn down.
        foreach (var rendererFeature in AddressableSingletonScriptableObject<SceneZoneVisualDatabase>.Instance.rendererFeatureTable)
        {
            rendererFeature.SetActive(false);
        }
    }

    public static void UpdateSideScrollingSettings(SceneZoneVisualsData newVisualData)
    {
        // Side-scrolling mode follows the zone flag directly, with no blending.
        Contexts.sharedInstance.game.isSideScrollingMode = newVisualData.isSideScrollingZone;
    }

    /// <summary>
    /// Read live from config on each access, so it always equals the number of textures bound in
    /// Initialize.
    /// </summary>
    public static int maxSkyboxTex { get => AddressableSingletonScriptableObject<GameConfig>.Instance.globalVisualConfig.skyboxTextures.Count; }

    /// <summary>
    /// Shared entry point for zone changes, callable without a command entity. ignoreAudioBlend
    /// skips both the listening-radius update and the music blend.
    /// </summary>
    public static void ChangeVisualSettingsHelper(SceneZoneVisualsData newVisualData, float blendDuration, bool ignoreAudioBlend = false)
    {
        WorldContext world_context = Contexts.sharedInstance.world;

        // Replaces the particle system command with a copy of the zone's particle keys as an
        // array.
        Contexts.sharedInstance.framework.ReplaceParticleSystemCommand(newVisualData.targetParticles.ToArray());

        // A world-level override duration wins over the caller's value and is consumed here: its
        // entity is flagged destroyed right after the value is read.
        if (world_context.hasOverrideSceneZoneVisualBlendDuration)
        {
            blendDuration = world_context.overrideSceneZoneVisualBlendDuration.duration;
            world_context.overrideSceneZoneVisualBlendDurationEntity.isDestroyed = true;
        }

        BlendVisualData(newVisualData, blendDuration, ignoreAudioBlend);

        // BlendParticles, called from BlendVisualData above, reads
        // world.currentSceneZoneVisual.data as the zone being left, so this step comes after the
        // blend.
        world_context.PopulateCurrentSceneZoneVisual(newVisualData);
    }

    static void BlendVisualData(SceneZoneVisualsData newVisualData, float blendDuration, bool ignoreAudioBlend)
    {
        if (newVisualData == null)
        {
            return;
        }

        // Each blend step gets the same duration; a duration of 0 makes the tweens and the skybox
        // change at once.
        BlendCamera(newVisualData, blendDuration);
        BlendMaterials(newVisualData, blendDuration);
        BlendParticles(newVisualData, blendDuration);
        BlendSkyBox(newVisualData, blendDuration);
        BlendMapDrawDistance(newVisualData, blendDuration);
        BlendMapOverrideColor(newVisualData, blendDuration);
        
        //renderer features, used for modifiying cam post processing effects basically
        foreach (var rendererFeature in AddressableSingletonScriptableObject<SceneZoneVisualDatabase>.Instance.rendererFeatureTable)
        {
            // Every known feature is turned off first, then only those the zone lists are turned
            // back on, so features from the previous zone do not stay active.
            rendererFeature.SetActive(false);
        }
        if(newVisualData.customRendererFeatures != null)
        {
            foreach (SceneZoneVisualsData.ScriptableRendererFeatureInfo entry in newVisualData.customRendererFeatures)
            {
                // Features are matched by name against the database table, not by reference. An
                // entry whose name is not in the table is skipped silently.
                var foundRendererFeature = AddressableSingletonScriptableObject<SceneZoneVisualDatabase>.Instance.rendererFeatureTable.Find((item) => string.Equals(item.name, entry.rendererFeature.name));
                if (foundRendererFeature != null)
                {
                    foundRendererFeature.SetActive(true);
                    // Full-screen pass features also take the zone entry's material as their pass
                    // material.
                    if(foundRendererFeature is FullScreenPassRendererFeature fullscreenRenderPass)
                    {
                        fullscreenRenderPass.passMaterial = entry.material;
                    }
                }
            }
        }

        UniversalAdditionalCameraData universalCamData;
        // If the main camera has no URP additional camera data component, the post-processing flag
        // is left as it was.
        if (Contexts.sharedInstance.view.cameraRoot.value.mainCam.TryGetComponent(out universalCamData))
        {
            universalCamData.renderPostProcessing = newVisualData.enableCameraPostProcessing;
        }

        if (!ignoreAudioBlend)
        {
            AudioContext audioContext = Contexts.sharedInstance.audio;
            // A zone can fix its own listening radius; otherwise the radius depends on whether the
            // active scene is the main overworld.
            if (newVisualData.overrideListeningRadius)
            {
                audioContext.ReplaceAudioListeningRadius(newVisualData.zoneAudioListeningRadiusOverride);
            }
            else
            {
                DetermineListeningRadiusBasedOnScene();
            }

            // Zone music is only blended in while the current audio priority is Normal or lower.
            if (audioContext.audioPriority.value <= AudioPriority.Normal)
            {
                BlendAudio(newVisualData, blendDuration);
            }
        }

        // Runs on every blend, including instant ones with zero duration.
        RefreshRenderScale();
    }

    /// <summary>
    /// Applies the render scale from CameraHelper straight to the active pipeline asset, with no
    /// tween. The asset is cast to the URP asset type because only that type exposes renderScale.
    /// </summary>
    public static void RefreshRenderScale()
    {
        //render scale
        float renderScaleVal = CameraHelper.GetCurrentRenderScale();
        UniversalRenderPipelineAsset urpAsset = UnityEngine.Rendering.GraphicsSettings.currentRenderPipeline as UniversalRenderPipelineAsset;
        urpAsset.renderScale = renderScaleVal;
        Debug.Log("[BlendVisualData] === Current Graphics Settings Renderer Pipeline Render Scale : " + urpAsset.renderScale.ToString());
    }

    static void BlendSkyBox(SceneZoneVisualsData newVisualData, float blendDuration)
    {             
        // Only an exact 0 takes the instant reset path. Any other value, including a negative one,
        // goes through SetSkyBox with that duration.
        if (blendDuration == 0)
        {
            newVisualData.ResetSkybox(skyboxTableInfo);
        }
        else
        {
            newVisualData.SetSkyBox(blendDuration, skyboxTableInfo);
        }
    }

    static void BlendParticles(SceneZoneVisualsData newVisualData, float blendDuration)
    {
        // With duration 0, every particle is disabled first and the new set is played choosing by
        // highest precedence. With a positive duration, existing particles keep running while the
        // new ones start.
        bool shouldFade = blendDuration > 0f;
        SceneZoneVisualsData currentSceneVisualsData = Contexts.sharedInstance.world.currentSceneZoneVisual.data;
        if (Contexts.sharedInstance.framework.hasParticleSystem)
        {
            ParticleSystemBehaviour particleSystemBehaviour = Contexts.sharedInstance.framework.particleSystem.particleSystemBehaviour;
            if (particleSystemBehaviour)
            {
                if (!shouldFade)
                {
                    particleSystemBehaviour.DisableAllParticles();
                }
                bool shouldPickHighestPrecedence = !shouldFade;
                particleSystemBehaviour.PlayParticles(newVisualData.targetParticles, shouldPickHighestPrecedence);

                //turn off particles that are absent on target particles
                List<ParticleSystemKey> unsharedParticleTypes = new List<ParticleSystemKey>();
                // Collects keys of the zone being left that the new zone lacks. For example,
                // leaving {A, B} for {B, C} stops only A, while B keeps playing.
                foreach (ParticleSystemKey key in currentSceneVisualsData.targetParticles)
                {
                    if (!newVisualData.targetParticles.Contains(key))
                    {
                        unsharedParticleTypes.Add(key);
                    }
                }
                particleSystemBehaviour.StopParticles(unsharedParticleTypes);
            }  
        }
    }

    /// <summary>
    /// Kills the DOTween tweens on the foreground image and the main camera, so new colour tweens
    /// do not run alongside older ones still in flight.
    /// </summary>
    public static void ShutdownBlendCamera()
    {
        var cameraRootBehaviour = Contexts.sharedInstance.view.cameraRoot.value;
        cameraRootBehaviour.foregroundImage.DOKill();
        cameraRootBehaviour.mainCam.DOKill();
    }

    /// <summary>
    /// In override-camera-effect mode only the foreground and background colours blend. Otherwise
    /// the zone's FOV, follow offset and rotation are also pushed onto the camera stacks, the
    /// projection mode is set, and the ship camera entries are rebuilt.
    /// </summary>
    public static void BlendCamera(SceneZoneVisualsData newVisualData, float blendDuration)
    {
        CameraRootBehaviour cameraRootBehaviour = Contexts.sharedInstance.view.cameraRoot.value;

        if (Contexts.sharedInstance.view.isOverrideCameraEffect)
        {
            ShutdownBlendCamera();
            cameraRootBehaviour.foregroundImage.DOColor(newVisualData.foregroundColor, blendDuration);
            cameraRootBehaviour.mainCam.DOColor(newVisualData.backgroundColor, blendDuration);
        }
        else
        {
            var virtualCam = cameraRootBehaviour.virtualCam;
            var transposer = cameraRootBehaviour.transposer;

            //revert to default
            ShutdownBlendCamera();
            cameraRootBehaviour.foregroundImage.DOColor(newVisualData.foregroundColor, blendDuration);
            cameraRootBehaviour.mainCam.DOColor(newVisualData.backgroundColor, blendDuration);

            float defaultFOV = AddressableSingletonScriptableObject<GameConfig>.Instance.globalVisualConfig.defaultCameraSettings.FOV;
            
            // Only FOV falls back to the configured default when adjustCameraSettings is off.
            // Follow offset and rotation are always taken from the zone data.
            float newFOV = newVisualData.adjustCameraSettings ? newVisualData.fovValue : defaultFOV;

            Vector3 newFollowOffset = new Vector3(newVisualData.FollowOffsetX, newVisualData.FollowOffsetY, newVisualData.FollowOffsetZ);

            float newCamRotX = newVisualData.RotX;
            float newCamRotY = newVisualData.RotY;

            var fovStack = Contexts.sharedInstance.view.cameraStacks.fovStack;
            var offsetStack = Contexts.sharedInstance.view.cameraStacks.offsetStack;
            var rotationStack = Contexts.sharedInstance.view.cameraStacks.rotationStack;
            var currentCameraInfoComponent = Contexts.sharedInstance.view.currentCameraInfo;
            CameraFovStackInfo oldZoneFovInfo = null;
            CameraOffsetStackInfo oldZoneOffsetInfo = null;
            CameraRotationStackInfo oldZoneRotationInfo = null;
            if (currentCameraInfoComponent.zoneFovInfo != null)
            {
                oldZoneFovInfo = currentCameraInfoComponent.zoneFovInfo;
            }
            if (currentCameraInfoComponent.zoneOffsetInfo != null)
            {
                oldZoneOffsetInfo = currentCameraInfoComponent.zoneOffsetInfo;
            }
            if (currentCameraInfoComponent.zoneRotationInfo != null)
            {
                oldZoneRotationInfo = currentCameraInfoComponent.zoneRotationInfo;
            }
            // FOV is pushed as a multiplier of the default. For example, a default of 60 and a
            // zone FOV of 45 give 45 × (1/60) = 0.75, and a zone without adjustment gives exactly
            // 1.
            float fovToCorrectRatio = 1 / defaultFOV;
            CameraFovStackInfo cameraFovStackInfo = new CameraFovStackInfo(newFOV * fovToCorrectRatio, CameraStackInfoType.REGULAR, true);
            CameraOffsetStackInfo cameraOffsetStackInfo = new CameraOffsetStackInfo(newFollowOffset, CameraStackInfoType.REGULAR, true);
            // Rotation is pushed as OVERRIDE while FOV and offset are REGULAR, and Z rotation is
            // always 0.
            CameraRotationStackInfo cameraRotationStackInfo = new CameraRotationStackInfo(new Vector3(newCamRotX, newCamRotY, 0), CameraStackInfoType.OVERRIDE, true);

            // The orthographic flag switches instantly; it is not blended.
            cameraRootBehaviour.mainCam.orthographic = newVisualData.IsOrthographicCam;

            // Each stack receives the new entry together with the entry recorded for the previous
            // zone, which is null when none was recorded, using the configured zone ease.
            fovStack.PushOrSwap(cameraFovStackInfo, oldZoneFovInfo,
                    blendDuration, AddressableSingletonScriptableObject<GameConfig>.Instance.globalVisualConfig.cameraZoneBlendEaseType);
            offsetStack.PushOrSwap(cameraOffsetStackInfo, oldZoneOffsetInfo,
                blendDuration, AddressableSingletonScriptableObject<GameConfig>.Instance.globalVisualConfig.cameraZoneBlendEaseType);
            rotationStack.PushOrSwap(cameraRotationStackInfo, oldZoneRotationInfo,
                blendDuration, AddressableSingletonScriptableObject<GameConfig>.Instance.globalVisualConfig.cameraZoneBlendEaseType);

            // These new entries are stored so the next zone change passes them as the previous
            // entries.
            currentCameraInfoComponent.zoneFovInfo = cameraFovStackInfo;
            currentCameraInfoComponent.zoneOffsetInfo = cameraOffsetStackInfo;
            currentCameraInfoComponent.zoneRotationInfo = cameraRotationStackInfo;

            // Ship entries are rebuilt after the zone entries, using the same blend duration.
            UpdateShipCameraStack(blendDuration);
        }
    }

    /// <summary>
    /// Rebuilds the player ship's camera entries. It starts from the enter-ship camera effect
    /// defaults and replaces only the axes the location settings at the ship's position mark for
    /// adjustment. Nothing happens when there is no player ship.
    /// </summary>
    static void UpdateShipCameraStack(float blendDuration)
    {
        if (GameplayHelper.IsPlayerShipEmpty())
        {
            return;
        }

        // Existing ship entries are popped before new ones are computed, so ship entries from
        // earlier calls do not pile up on the stacks.
        CameraHelper.PopShipCameraStackInfos();

        SceneZoneCameraSettings locationCameraSettings = SceneZoneHelper.QueryLocationCameraSettings(Contexts.sharedInstance.game.playerShipEntity.transform.value.position);

        AddressableSingletonScriptableObject<GameConfig>.Instance.player.shipConfig.enterShipCamEffect.ExtractStackInfo(
            out CameraOffsetStackInfo cameraOffsetStackInfo,
            out CameraFovStackInfo cameraFovStackInfo,
            out CameraRotationStackInfo cameraRotationStackInfo);

        float newFOVMultiplier = cameraFovStackInfo.fovMultiplier;
        Vector3 newFollowOffset = cameraOffsetStackInfo.offset;
        Vector3 newRotation = cameraRotationStackInfo.rotation;

        //replace only the values that are toggled "adjust" in the location camera settings, otherwise keep the ship camera effect defaults

        CameraAdjustInfo cameraAdjustInfo = locationCameraSettings.shipCameraAdjust;
        // Each value is replaced only if its own adjust flag is set. For example, a default offset
        // of (0, 5, -10) with only adjustFollowOffsetY set to 8 becomes (0, 8, -10).
        if (cameraAdjustInfo.adjustFOV)
        {
            newFOVMultiplier = cameraAdjustInfo.FOV;
        }
        if (cameraAdjustInfo.adjustRotX)
        {
            newRotation.x = cameraAdjustInfo.rotX;
        }
        if (cameraAdjustInfo.adjustRotY)
        {
            newRotation.y = cameraAdjustInfo.rotY;
        }
        if (cameraAdjustInfo.adjustFollowOffsetX)
        {
            newFollowOffset.x = cameraAdjustInfo.followOffsetX;
        }
        if (cameraAdjustInfo.adjustFollowOffsetY)
        {
            newFollowOffset.y = cameraAdjustInfo.followOffsetY;
        }
        if (cameraAdjustInfo.adjustFollowOffsetZ)
        {
            newFollowOffset.z = cameraAdjustInfo.followOffsetZ;
        }        

        // All three ship entries are OVERRIDE, including the FOV multiplier.
        CameraFovStackInfo newCameraFovStackInfo = new CameraFovStackInfo(newFOVMultiplier, CameraStackInfoType.OVERRIDE, true);
        CameraOffsetStackInfo newCameraOffsetStackInfo = new CameraOffsetStackInfo(newFollowOffset, CameraStackInfoType.OVERRIDE, true);
        CameraRotationStackInfo newCameraRotationStackInfo = new CameraRotationStackInfo(newRotation, CameraStackInfoType.OVERRIDE, true);

        var fovStack = Contexts.sharedInstance.view.cameraStacks.fovStack;
        var offsetStack = Contexts.sharedInstance.view.cameraStacks.offsetStack;
        var rotationStack = Contexts.sharedInstance.view.cameraStacks.rotationStack;

        // The "old" entries passed here are the defaults just extracted from the ship effect, not
        // the entries recorded on currentCameraInfo.
        fovStack.PushOrSwap(newCameraFovStackInfo, cameraFovStackInfo,
                blendDuration, AddressableSingletonScriptableObject<GameConfig>.Instance.globalVisualConfig.cameraZoneBlendEaseType);
        offsetStack.PushOrSwap(newCameraOffsetStackInfo, cameraOffsetStackInfo,
            blendDuration, AddressableSingletonScriptableObject<GameConfig>.Instance.globalVisualConfig.cameraZoneBlendEaseType);
        rotationStack.PushOrSwap(newCameraRotationStackInfo, cameraRotationStackInfo,
            blendDuration, AddressableSingletonScriptableObject<GameConfig>.Instance.globalVisualConfig.cameraZoneBlendEaseType);

        // Recorded the same way as the zone entries.
        var currentCameraInfoComponent = Contexts.sharedInstance.view.currentCameraInfo;
        currentCameraInfoComponent.shipFovInfo = newCameraFovStackInfo;
        currentCameraInfoComponent.shipOffsetInfo = newCameraOffsetStackInfo;
        currentCameraInfoComponent.shipRotationInfo = newCameraRotationStackInfo;
    }

    static void BlendMaterials(SceneZoneVisualsData newVisualData, float blendDuration)
    {
        // The material blending itself is done inside the zone data object.
        newVisualData.SetMaterials(blendDuration);
    }

    /// <summary>
    /// Tweens the map text draw distance on each listed material, but only when the zone enables
    /// adjustMapText. Null materials, and materials whose shader lacks the draw-distance property,
    /// are skipped.
    /// </summary>
    static void BlendMapDrawDistance(SceneZoneVisualsData newVisualData, float blendDuration)
    {
        if (newVisualData.adjustMapText)
        {
            foreach(Material material in newVisualData.mapTextMaterialTable)
            {
                if(material != null)
                {
                    if (material.HasProperty(AddressableSingletonScriptableObject<ShaderPropertyIDTable>.Instance.mapTextDrawDistanceShaderAttributeID))
                    {
                        AddMaterialToAdjustedList(material);
                        // Kills any earlier tween on the material so two draw-distance tweens
                        // cannot run on it at once.
                        material.DOKill();
                        material.DOFloat(newVisualData.mapTextDrawDistance, AddressableSingletonScriptableObject<ShaderPropertyIDTable>.Instance.mapTextDrawDistanceShaderAttributeID, blendDuration);
                    }
                }
            }
        }
    }

    /// <summary>
    /// Tweens two global shader values together: the map text override colour and a 0–1 flag that
    /// enables it. When adjustMapTextColor is off, they head to transparent black and 0.
    /// </summary>
    static void BlendMapOverrideColor(SceneZoneVisualsData newVisualData, float blendDuration)
    {
        if (newVisualData != null)
        {
            Color overrideTextColor = newVisualData.adjustMapTextColor ? 
                newVisualData.mapTextOverrideColor : new Color(0,0,0,0);
            float overrideFlag = newVisualData.adjustMapTextColor ? 1 : 0;            

            // Running tweens are killed by id, and the new tweens start from the current global
            // values, so a fast zone change blends on from wherever the last one stopped.
            DOTween.Kill("SceneZoneMapTextColorBlendTween");
            DOTween.Kill("SceneZoneMapAdjustColorFlagTween");

            DOTween.To
            (
                () => Shader.GetGlobalColor(AddressableSingletonScriptableObject<ShaderPropertyIDTable>.Instance.mapTextOverrideColorShaderAttributeID),
                x => { Shader.SetGlobalColor(AddressableSingletonScriptableObject<ShaderPropertyIDTable>.Instance.mapTextOverrideColorShaderAttributeID, x); },
                overrideTextColor,
                blendDuration
            ).SetId("SceneZoneMapTextColorBlendTween");
            DOTween.To
            (
                () => Shader.GetGlobalFloat(AddressableSingletonScriptableObject<ShaderPropertyIDTable>.Instance.mapTextAdjustColorFlagShaderAttributeID),
                x => { Shader.SetGlobalFloat(AddressableSingletonScriptableObject<ShaderPropertyIDTable>.Instance.mapTextAdjustColorFlagShaderAttributeID, x); },
                overrideFlag,
                blendDuration
            ).SetId("SceneZoneMapAdjustColorFlagTween");
        }
    }

    static void BlendAudio(SceneZoneVisualsData newVisualData, float blendDuration)
    {
        AudioContext audioContext = Contexts.sharedInstance.audio;
        // Old music fades out over half the blend time, and the new music always fades in over 0.5
        // seconds. For example, a 4 second blend gives a 2 second fade-out.
        float fadeOutDuration = blendDuration * 0.5f;
        float newAudioFadeInDuration = 0.5f;

        // The sequence sets the blend-audio component at its start and holds it for the fade-out
        // time. When the sequence is killed, which includes finishing if it is auto-killed, the
        // component is removed.
        DOTween.Sequence().AppendCallback(() =>
        {
            audioContext.ReplaceBlendAudio(fadeOutDuration);
        }).AppendInterval(fadeOutDuration).
        OnKill(() =>
        {
            if (audioContext.hasBlendAudio)
            {
                audioContext.RemoveBlendAudio();
            }
        })
        .Play();
        // The zone music is requested right away; the fade-out length is passed along with the
        // fixed fade-in.
        audioContext.PlayAudio(AudioCommand.Set, AudioType.Music, newVisualData.zoneAudioSettings, fadeOutDuration, newAudioFadeInDuration);
        audioContext.UpdateCurrentAudioStatus(AudioType.Music, fadeOutDuration);
    }

    static void DetermineListeningRadiusBasedOnScene()
    {
        WorldContext worldContext = Contexts.sharedInstance.world;
        AudioConfig audioConfig = AddressableSingletonScriptableObject<GameConfig>.Instance.audioConfig;
        float listeningRadius;
        if(worldContext.hasSceneController && worldContext.hasMainOverworld)
        {
            // The full listener radius applies only when the scene controller is the main
            // overworld. Every other case, including a missing controller or overworld, uses the
            // interior radius.
            listeningRadius = worldContext.sceneController.value == worldContext.mainOverworld.value ? audioConfig.listenerRadius : audioConfig.interiorListenerRadius;
        }
        else
        {
            listeningRadius = audioConfig.interiorListenerRadius;
        }       
        Contexts.sharedInstance.audio.ReplaceAudioListeningRadius(listeningRadius);
    }


    public static void InitStaticFields()
    {
    }
    
    public static Dictionary<Material, Material> adjustedMaterials = new Dictionary<Material, Material>();
}
