/*
 * Static camera utility that reads and writes shared state on Contexts.sharedInstance: the view
 * context's camera root, camera stacks and current camera info, and the world's current scene zone
 * visual. Zone and ship camera changes are expressed as offset, FOV and rotation stack entries,
 * and the entries this helper adds are recorded on the current camera info component so a later
 * call can swap or pop exactly those entries. A cached CameraPreset, picked from platform, aspect
 * ratio and physical screen size, drives the platform FOV multiplier, offset and rotation
 * modifiers and UI canvas scales, so UpdateCameraPreset has to run before any member that reads
 * currentConfig. Other members read pending tween targets, compute a render scale and a loot
 * culling radius from player positions on the tilemap grid.
 */
using DG.Tweening;
using DG.Tweening.Core;
using DG.Tweening.Plugins.Options;
using System.Collections.Generic;
using System.Linq;
using Cinemachine;
using ProjectStar;
using UnityEngine;
using UnityEngine.AddressableAssets;
using static ProjectStar.CameraPreset;

public static class CameraHelper
{
    /// <summary>
    /// Reusable list handed to DOTween.TweensById by GetCameraPos and RefreshCameraOffset, so both
    /// read their tween lookups through this one shared buffer.
    /// </summary>
    private static List<Tween> listBuffer = new();
    
    /// <summary>
    /// Holds whatever the last UpdateCameraPreset call selected; until that call it holds the
    /// type's default value, which the FOV multiplier, modifier and UI scale getters all
    /// dereference.
    /// </summary>
    public static CameraPreset currentConfig { get; private set; } 
    

    /// <summary>
    /// Starts from the configured loot culling radius and widens it to the Manhattan cell distance
    /// between player 0 and player 1 when both exist with transforms and the world has a tilemap
    /// grid. Example: cells (2,3) and (7,-1) give 5 + 4 = 9, so a configured radius of 6 becomes 9,
    /// while a configured 12 stays 12.
    /// </summary>
    public static float GetCameraLootExpireCullingRadius()
    {
        float radius = AddressableSingletonScriptableObject<GameConfig>.Instance.lootDropConfig.lootLifeTimeCameraCullingRadius;

        if (Contexts.sharedInstance.game != null)
        {
            GameEntity p1Entity = Contexts.sharedInstance.game.GetEntityWithPlayerId(0);
            GameEntity p2Entity = Contexts.sharedInstance.game.GetEntityWithPlayerId(1);

            // The property patterns also reject null entities, so a missing second player leaves
            // the configured radius unchanged.
            if (p1Entity is { hasTransform: true } && p2Entity is { hasTransform: true } &&
                Contexts.sharedInstance.world.hasTilemapGrid)
            {
                var tileMapGridComponent = Contexts.sharedInstance.world.tilemapGrid;
                
                if (tileMapGridComponent != null && tileMapGridComponent.value != null)
                {
                    var p1CellPos = tileMapGridComponent.value.WorldToCell(p1Entity.transform.value.position);
                    var p2CellPos = tileMapGridComponent.value.WorldToCell(p2Entity.transform.value.position);

                    // Integer cell distance, summed over the x and y axes only; z is ignored.
                    int culRadius = Mathf.Abs(p1CellPos.x - p2CellPos.x) + Mathf.Abs(p1CellPos.y - p2CellPos.y);
                    radius = Mathf.Max(radius, culRadius, radius);
                }
            }           
        }


        return radius;
    }

    
    /// <summary>
    /// Returns where the camera is headed rather than where it is: if any tween tagged
    /// CameraMovement exists, playing or paused because playingOnly is false, the first one's end
    /// value replaces the virtual camera's current position.
    /// </summary>
    public static Vector3 GetCameraPos()
    {
        Vector3 currentPos = Contexts.sharedInstance.view.cameraRoot.value.virtualCam.transform.position;
        
        DOTween.TweensById("CameraMovement", false, listBuffer);
        
        if (listBuffer.Count > 0)
        {
            // Assumes every tween tagged CameraMovement is a Vector3 tweener of the kind DOMove
            // creates, since endValue is read straight from the cast result.
            currentPos = (listBuffer[0] as TweenerCore<Vector3, Vector3, VectorOptions>).endValue;
        }

        return currentPos;
    }

    public static void SetCameraZoneVisualDataToInteractor(float duration, Ease ease)
    {
        SetCameraZoneVisualData(GameStateHelper.GetInteractor().transform.value.position, duration, ease);
    }

    /// <summary>
    /// Looks up the zone camera settings at the position, builds three persistent stack entries
    /// from them and swaps each against the entry the previous zone call recorded (null on the
    /// first call). Storing the new entries afterwards is what lets the next zone change replace
    /// them instead of stacking on top.
    /// </summary>
    public static void SetCameraZoneVisualData(Vector3 position, float duration, Ease ease)
    {
        SceneZoneCameraSettings settings = SceneZoneHelper.QueryLocationCameraSettings(position);
        
        CurrentCameraInfoComponent currentCameraInfoComponent = Contexts.sharedInstance.view.currentCameraInfo;
        CameraStacksComponent cameraStacksComponent = Contexts.sharedInstance.view.cameraStacks;
        
        CameraFovStackInfo prevFovInfo = null;
        CameraOffsetStackInfo prevOffsetInfo = null;
        CameraRotationStackInfo prevRotationInfo = null;

        if (currentCameraInfoComponent.zoneFovInfo != null)
        {
            prevFovInfo = currentCameraInfoComponent.zoneFovInfo;
        }
        
        if (currentCameraInfoComponent.zoneOffsetInfo != null)
        {
            prevOffsetInfo = currentCameraInfoComponent.zoneOffsetInfo;
        }
        
        if (currentCameraInfoComponent.zoneRotationInfo != null)
        {
            prevRotationInfo = currentCameraInfoComponent.zoneRotationInfo;
        }


        float defaultCamFov = AddressableSingletonScriptableObject<GameConfig>.Instance.globalVisualConfig.defaultCameraSettings.FOV;
        
        CameraOffsetStackInfo currentOffsetInfo = new CameraOffsetStackInfo(settings.followOffSet, CameraStackInfoType.REGULAR, persistent: true);
        // The zone FOV is stored as a ratio of the default FOV, not in degrees: a zone FOV of 45
        // with a default of 60 pushes 0.75.
        CameraFovStackInfo currentFovInfo = new CameraFovStackInfo(settings.FOV * (1/defaultCamFov), CameraStackInfoType.REGULAR, persistent: true);
        // Only the X rotation comes from the zone settings; Y and Z are zero, and this entry uses
        // the OVERRIDE type while offset and FOV use REGULAR.
        CameraRotationStackInfo currentRotationInfo = new CameraRotationStackInfo(new Vector3(settings.rotX, 0, 0), CameraStackInfoType.OVERRIDE, persistent: true);
        
        
        //Perform push or swap
        
        cameraStacksComponent.offsetStack.PushOrSwap(currentOffsetInfo, prevOffsetInfo, duration, ease);
        // Each stack is updated independently with the same duration and ease, so the three
        // properties blend together over one transition.
        cameraStacksComponent.fovStack.PushOrSwap(currentFovInfo, prevFovInfo, duration, ease);
        cameraStacksComponent.rotationStack.PushOrSwap(currentRotationInfo, prevRotationInfo, duration, ease);


        //Update current camera info component
        currentCameraInfoComponent.zoneFovInfo = currentFovInfo;
        currentCameraInfoComponent.zoneOffsetInfo = currentOffsetInfo;
        currentCameraInfoComponent.zoneRotationInfo = currentRotationInfo;

    }

    /// <summary>
    /// Eases the transposer's follow offset toward the offset stack's combined value, but returns
    /// early while any playing tween tagged CameraOffset exists so the two do not fight over
    /// m_FollowOffset.
    /// </summary>
    public static void RefreshCameraOffset()
    {
        DOTween.TweensById("CameraOffset", true, listBuffer);
        if (listBuffer.Count > 0)
        {
            return;
        }
      
        CinemachineTransposer transposer = Contexts.sharedInstance.view.cameraRoot.value.transposer;
        Vector3 currentCameraOffset = Contexts.sharedInstance.view.cameraStacks.offsetStack.GetOffset();
        
        // Lerp factor is 2 × deltaTime: at 0.016 s per frame each call closes 3.2% of the
        // remaining gap, and Vector3.Lerp clamps the factor at 1 for deltaTime of 0.5 s or more.
        transposer.m_FollowOffset = Vector3.Lerp(transposer.m_FollowOffset, currentCameraOffset, 2f * Time.deltaTime);
    }
    
    /// <summary>
    /// Recovers the followed point by subtracting the follow offset from the camera position, then
    /// flattens it. Example: camera at (10, 12, -5) with offset (0, 12, -8) gives (10, 0, 3).
    /// </summary>
    public static Vector3 GetCamLookAtTargetPos()
    {
        CameraRootBehaviour cameraRootBehaviour = Contexts.sharedInstance.view.cameraRoot.value;
        // The camera position as is, might not be correct since all the little offsets happen during the camera tracking pass.
        Vector3 currentPos = cameraRootBehaviour.virtualCam.transform.position - cameraRootBehaviour.transposer.m_FollowOffset;

        // The lookAt target is expected to be on the same plane, so we just return a new, plane-aligned Vector with the camera's current XZ position
        currentPos.y = 0;

        return currentPos;
    }

    /// <summary>
    /// Specifically gets the current camera position without waiting for the next UpdateAll call of CameraTrackingSystem.
    /// </summary>
    public static Vector3 GetCamTargetGroupTargetPosImmediate()
    {
        CinemachineTargetGroup group = Contexts.sharedInstance.view.cameraRoot.value.targetGroup;
        // Forces the target group to recompute its transform from its members now, so the position
        // read next reflects current members rather than the last tracking pass.
        group.DoUpdate();

        Vector3 currentPos = group.transform.position;

        // The lookAt target is expected to be on the same plane, so we just return a new, plane-aligned Vector with the camera's current XZ position
        currentPos.y = 0;

        return currentPos;
    }

    /// <summary>
    /// Pops whichever ship entries PlayShipEnterCameraEffect recorded, instantly, then clears all
    /// three references so a second call returns false instead of popping again. Returns false only
    /// when none of the three was recorded.
    /// </summary>
    public static bool PopShipCameraStackInfos()
    {
        CurrentCameraInfoComponent currentCameraInfoComponent = Contexts.sharedInstance.view.currentCameraInfo;
        
        CameraOffsetStackInfo prevOffsetInfo = currentCameraInfoComponent.shipOffsetInfo;
        CameraFovStackInfo prevFovInfo = currentCameraInfoComponent.shipFovInfo;
        CameraRotationStackInfo prevRotationInfo = currentCameraInfoComponent.shipRotationInfo;
        
        if (prevOffsetInfo == null && prevFovInfo == null && prevRotationInfo == null)
        {
            return false;
        }

        if (prevOffsetInfo != null)
        {
            Contexts.sharedInstance.view.cameraStacks.offsetStack.Pop(prevOffsetInfo);
        }
        if (prevFovInfo != null)
        {
            Contexts.sharedInstance.view.cameraStacks.fovStack.Pop(prevFovInfo);
        }
        if (prevRotationInfo != null)
        {
            Contexts.sharedInstance.view.cameraStacks.rotationStack.Pop(prevRotationInfo);
        }
        
        currentCameraInfoComponent.shipOffsetInfo = null;
        currentCameraInfoComponent.shipFovInfo = null;
        currentCameraInfoComponent.shipRotationInfo = null;
        
        return true;
    }

    /// <summary>
    /// Same bookkeeping as the instant overload, but each pop blends out over the given duration
    /// and ease, with null passed as the fourth Pop argument.
    /// </summary>
    public static bool PopShipCameraStackInfos(float duration, Ease ease = Ease.Linear)
    {
        CurrentCameraInfoComponent currentCameraInfoComponent = Contexts.sharedInstance.view.currentCameraInfo;
        
        CameraOffsetStackInfo prevOffsetInfo = currentCameraInfoComponent.shipOffsetInfo;
        CameraFovStackInfo prevFovInfo = currentCameraInfoComponent.shipFovInfo;
        CameraRotationStackInfo prevRotationInfo = currentCameraInfoComponent.shipRotationInfo;
        
        if (prevOffsetInfo == null && prevFovInfo == null && prevRotationInfo == null)
        {
            return false;
        }

        if (prevOffsetInfo != null)
        {
            Contexts.sharedInstance.view.cameraStacks.offsetStack.Pop(prevOffsetInfo, duration, ease, null);
        }
        if (prevFovInfo != null)
        {
            Contexts.sharedInstance.view.cameraStacks.fovStack.Pop(prevFovInfo, duration, ease, null);
        }
        if (prevRotationInfo != null)
        {
            Contexts.sharedInstance.view.cameraStacks.rotationStack.Pop(prevRotationInfo, duration, ease, null);
        }
        
        currentCameraInfoComponent.shipOffsetInfo = null;
        currentCameraInfoComponent.shipFovInfo = null;
        currentCameraInfoComponent.shipRotationInfo = null;

        return true;
    }
    
    //Level transition zoom test start
    
    /// <summary>
    /// Don't use this if you're going to be moving the camera root elsewhere at a later time. The follow target is removed.
    /// </summary>
    public static void MoveToPosition(Vector3 targetPosition, float zoom, Vector3 camOffset, float duration, Ease ease, TweenCallback OnComplete)
    {
        // Discards the pushed FOV entry, so callers of this overload have no handle to pop that
        // zoom later.
        MoveToPosition(targetPosition, zoom, camOffset, duration, ease, OnComplete, out _);
    }
    
    /// <summary>
    /// Don't use this if you're going to be moving the camera root elsewhere at a later time. The follow target is removed.
    /// </summary>
    public static void MoveToPosition(Vector3 targetPosition, float zoom, Vector3 camOffset, float duration, Ease ease, TweenCallback OnComplete, out CameraFovStackInfo fovInfo)
    {
        CameraRootBehaviour cameraRootBehaviour = Contexts.sharedInstance.view.cameraRoot.value;
        CinemachineVirtualCamera virtualCam = cameraRootBehaviour.virtualCam;
        CinemachineTransposer transposer = cameraRootBehaviour.transposer;

        SceneZoneVisualsData sceneZoneVisualData = Contexts.sharedInstance.world.currentSceneZoneVisual.data;

        // Clearing Follow stops the transposer from repositioning the virtual camera, which would
        // otherwise override the DOMove below.
        virtualCam.Follow = null;

        // The zoom is pushed as a non-persistent OVERRIDE FOV entry; the out parameter is the
        // caller's only reference for removing it.
        fovInfo = new CameraFovStackInfo(zoom, CameraStackInfoType.OVERRIDE, false);
        
        Contexts.sharedInstance.view.cameraStacks.fovStack.Push(fovInfo, duration, ease, null);
        
        // The camera moves to targetPosition plus camOffset; this tween is given no id, so
        // GetCameraPos's CameraMovement lookup does not see it.
        Tween MoveTween = virtualCam.transform.DOMove(targetPosition + camOffset, duration).SetEase(ease); 
        if (OnComplete != null)
        {
            MoveTween.OnComplete(()=>OnComplete());
        }
    }
    
    /// <summary>
    /// Recomputes the cached preset from current screen and platform values; call it again after a
    /// resolution change for the getters below to follow.
    /// </summary>
    public static void UpdateCameraPreset()
    {
        currentConfig = SelectCameraPreset();
    }

    //Level transition zoom test end
    public static float GetCurrentRenderScale()
    {
        // Defaults to 1.0 and only changes when the current zone visual asks to override render
        // scale, in which case the override is clamped for low resolutions.
        float adjustedRenderScale = 1.0f;

        // Check for zone visual override
        if (Contexts.sharedInstance.world.hasCurrentSceneZoneVisual)
        {
            var visualData = Contexts.sharedInstance.world.currentSceneZoneVisual.data;
            if (visualData && visualData.overrideRenderScale)
            {
                adjustedRenderScale = visualData.renderScaleAmount;
                ClampRenderScaleBasedOnScreenResolution(ref adjustedRenderScale);
                Debug.Log("Render Scale Override by visual data" + adjustedRenderScale);
            }
        }

        // The multiplier is fixed at 1, so the returned value always equals adjustedRenderScale.
        const float targetFOVMultiplier = 1f;
        float targetRenderScale = adjustedRenderScale * targetFOVMultiplier;

        Debug.Log("Final Render Scale : " + targetRenderScale);
        return targetRenderScale;
    }

    /// <summary>
    /// Raises the render scale to at least the configured floor when the screen's pixel count is at
    /// or below the threshold width × height; it never lowers it. Example: 1280×720 = 921,600
    /// pixels against a 1920×1080 threshold of 2,073,600 lifts 0.5 to a floor of 0.75.
    /// </summary>
    private static void ClampRenderScaleBasedOnScreenResolution(ref float adjustedRenderScale)
    {
        // Check if render scales should be clamp based on screen resolution
        int screenWidth = Screen.width;
        int screenHeight = Screen.height;
        
        int screenResolution = screenWidth * screenHeight;
        int thresholdResolution = AddressableSingletonScriptableObject<GameConfig>.Instance.globalVisualConfig.renderScaleResolutionThresholdMinScreenWidth 
                                    * AddressableSingletonScriptableObject<GameConfig>.Instance.globalVisualConfig.renderScaleResolutionThresholdMinScreenHeight;
        if (screenResolution <= thresholdResolution)
        {
            adjustedRenderScale = Mathf.Max(adjustedRenderScale, AddressableSingletonScriptableObject<GameConfig>.Instance.globalVisualConfig.renderScaleResolutionThresholdValue);
        }
    }

    /// <summary>
    /// Reads the zone visual without a has-check, so unlike GetCurrentRenderScale it requires a
    /// current scene zone visual to be set.
    /// </summary>
    public static float GetCurrentZoneFOV()
    {
        return Contexts.sharedInstance.world.currentSceneZoneVisual.data.fovValue;
    }

    /// <summary>
    /// Zone FOV relative to the default camera FOV, e.g. 54 / 60 = 0.9.
    /// </summary>
    public static float GetCurrentZoneFOVMultiplier()
    {
        return GetCurrentZoneFOV() / AddressableSingletonScriptableObject<GameConfig>.Instance.globalVisualConfig.defaultCameraSettings.FOV;
    }

    /// <summary>
    /// Default FOV scaled by the preset's platform multiplier, e.g. a preset fieldOfView of 10
    /// gives 1.1 × 60 = 66.
    /// </summary>
    public static float GetBaseFOV()
    {
        return GetCurrentPlatformFOVMultiplier() * AddressableSingletonScriptableObject<GameConfig>.Instance.globalVisualConfig.defaultCameraSettings.FOV;
    }
    
    /// <summary>
    /// Mobile checks run in order: very wide aspect first, then physical size; non-mobile only
    /// distinguishes ultrawide from default. Aspect is width / height, so portrait screens fall
    /// below both wide thresholds.
    /// </summary>
    private static CameraPreset SelectCameraPreset()
    {
        //Subjected to tuning below
        float screenAspectRatio = (float)Screen.width / (float)Screen.height; //e.g. 20:9 
        bool isMobilePlatform = Application.isMobilePlatform;
        if (isMobilePlatform) //If it is mobile screen
        {
            //IPhoneX has very special aspect ratio cuz punch out hole, in this case it is 19.5:9
            const float iPhoneXAspectRatio = 2.1f;
            // Checked before size, so any mobile screen at 2.1 or wider gets this preset
            // regardless of diagonal: 2436×1125 gives about 2.17.
            if (screenAspectRatio >= iPhoneXAspectRatio)
            {
                return AddressableSingletonScriptableObject<GameConfig>.Instance.cameraPresets.iPhoneXCameraPreset;
            }

            // Physical diagonal in inches, rounded to one decimal. Example: 2048×1536 gives a
            // pixel diagonal of 2560, and at 264 dpi that is 9.7, so the large preset wins. If
            // Screen.dpi reports 0, the float division yields infinity and the large preset is
            // chosen.
            float physicalDiagonalSize = Mathf.Sqrt(Screen.width * Screen.width + Screen.height * Screen.height) / Screen.dpi;
            physicalDiagonalSize = Mathf.Round(physicalDiagonalSize * 10.0f) / 10.0f;
            
            const float largeMobileDevicePhysicalDiagonalSize = 7.9f; //Ideally is 7.4, but if some mobile device is being weird and has slightly different DPI, set it to 7.9f to be safe
            

            //If it is a large mobile device, use large mobile camera preset, else use small mobile camera preset
            if(physicalDiagonalSize >= largeMobileDevicePhysicalDiagonalSize)
            {
                return AddressableSingletonScriptableObject<GameConfig>.Instance.cameraPresets.largeMobileCameraPreset;
            }
            else
            {
                return AddressableSingletonScriptableObject<GameConfig>.Instance.cameraPresets.smallMobileCameraPreset;
            }
        }
        else //PC or Console
        {
            //Assume it is some sort of ultrawide screen
            const float ultrawidePreseetAspectRatio = 2.3f; //e.g. 21:9 or better
            // 3440×1440 (about 2.39) and 2560×1080 (about 2.37) select ultrawide; 1920×1080 (about
            // 1.78) falls through to the default preset.
            if (screenAspectRatio >= ultrawidePreseetAspectRatio)
            {
                return AddressableSingletonScriptableObject<GameConfig>.Instance.cameraPresets.ultraWideCameraPreset;
            }
            
            //Return default camera preset
            return AddressableSingletonScriptableObject<GameConfig>.Instance.cameraPresets.defaultCameraPreset;
        }
    }
    
    public static void PlayShipEnterCameraEffect()
    {
        // Uses the duration configured on the enter-ship camera effect asset.
        PlayShipEnterCameraEffect(AddressableSingletonScriptableObject<GameConfig>.Instance.player.shipConfig.enterShipCamEffect.GetDuration());
    }
    
    public static void PlayShipEnterCameraEffect(float effectDuration)
    {
        // Does nothing during a cutscene, so neither the runtime effect nor the recorded ship
        // entries change.
        if(Contexts.sharedInstance.game.isInCutscene)
        {
            return;
        }
        GenericCamFocus sourceScreenEffect = AddressableSingletonScriptableObject<GameConfig>.Instance.player.shipConfig.enterShipCamEffect;
        GenericCamFocus targetInstancedEffect = Contexts.sharedInstance.game.shipEnterCamFocusRuntimeScreenEffect.ScreenEffect;
        // Configures the runtime effect instance from the config asset, then plays the instance
        // rather than the asset.
        targetInstancedEffect.CopyBasicCameraValues(sourceScreenEffect);
        
        // Removes any previously recorded ship entries first, so entering again does not leave the
        // old entries on the stacks.
        PopShipCameraStackInfos();
        
        // Ship camera adjustments come from the zone settings at the player ship's position,
        // applied on top of the copied base values.
        var settings = SceneZoneHelper.QueryLocationCameraSettings(Contexts.sharedInstance.game.playerShipEntity.transform.value.position);
        
        targetInstancedEffect.ApplyCameraAdjustInfo(settings.shipCameraAdjust);
        
        // Play hands back the three stack entries; recording them below is what lets
        // PopShipCameraStackInfos remove exactly these later.
        targetInstancedEffect.Play(effectDuration, out CameraOffsetStackInfo offsetInfo, out CameraFovStackInfo fovInfo, out CameraRotationStackInfo rotationInfo);
        
        Contexts.sharedInstance.view.currentCameraInfo.shipFovInfo = fovInfo;
        Contexts.sharedInstance.view.currentCameraInfo.shipOffsetInfo = offsetInfo;
        Contexts.sharedInstance.view.currentCameraInfo.shipRotationInfo = rotationInfo;
    }
    
    /// <summary>
    /// Plays the enter effect only when a ship entity exists and its player reference lists at
    /// least one player; a missing player reference makes the lifted comparison false, so nothing
    /// happens.
    /// </summary>
    public static void PlayShipEnterCameraEffectIfShipOccupied(float effectDuration)
    {
        GameEntity shipEntity = Contexts.sharedInstance.game.playerShipEntity;
		
        if (shipEntity == null)
        {
            return;
        }
		
        List<GameEntity> shipOccupants = shipEntity.playerReference?.players;
        if (shipOccupants?.Count > 0)
        {
            PlayShipEnterCameraEffect(effectDuration);
        }
    }

    /// <summary>
    /// Sets the exit position on the config asset's exit effect and plays that asset directly;
    /// nothing is recorded in the current camera info.
    /// </summary>
    public static void PlayShipExitCameraEffect(Vector3 position)
    {
        ShipExitCamEffect instancedShipExitCamEffect = AddressableSingletonScriptableObject<GameConfig>.Instance.player.shipConfig.exitShipCamEffect;

        instancedShipExitCamEffect.SetExitPos(position);
        instancedShipExitCamEffect.Play(null);
    }

    /// <summary>
    /// Writes the lens FOV directly as zone FOV × platform multiplier, bypassing the FOV stack;
    /// e.g. 50 × 1.1 = 55.
    /// </summary>
    public static void SetNewPlatformFOV()
    {
        CinemachineVirtualCamera virtualCam = Contexts.sharedInstance.view.cameraRoot.value.virtualCam;
        SceneZoneVisualsData sceneZoneVisualData = Contexts.sharedInstance.world.currentSceneZoneVisual.data;
        
        float fovValue = GetCurrentZoneFOV() * GetCurrentPlatformFOVMultiplier();
        virtualCam.m_Lens.FieldOfView = fovValue;
    }

    /// <summary>
    /// The preset's fieldOfView is a percentage adjustment: 10 gives 1.1, -20 gives 0.8.
    /// </summary>
    public static float GetCurrentPlatformFOVMultiplier()
    {
        return 1 + (currentConfig.fieldOfView * 0.01f);
    }

    public static UIScaleMultiplier GetUIScaleMultiplier()
    {
        return currentConfig.uiScaleMultiplierTable;
    }

    public static Vector3 GetCurrentCameraRotationModifier()
    {
        return currentConfig.rotationOffsetFromOriginal;
    }

    public static Vector3 GetCurrentCameraOffsetModifier()
    {
        return currentConfig.followOffsetFromOriginal;
    }

    /// <summary>
    /// Scales each known GUI entity by its entry in the preset's multiplier table. System messages
    /// share the message panel value, gold and crystal share the collectible value, and the world
    /// dialogue canvas goes through UpdateWorldDialoguePanelScale for its extra FOV factor.
    /// Entities that do not exist are skipped by the helper's null check.
    /// </summary>
    public static void UpdateCameraPresetUICanvases()
    {
        UIScaleMultiplier multiplierTable = currentConfig.uiScaleMultiplierTable;

        GUIContext guiContext = Contexts.sharedInstance.gUI;
        
        SetCanvasEntityScaleHelper(guiContext.messagePanelEntity, multiplierTable.messagePanel);
        SetCanvasEntityScaleHelper(guiContext.systemMessagePanelEntity, multiplierTable.messagePanel);
        SetCanvasEntityScaleHelper(guiContext.tutorialPanelEntity, multiplierTable.tutorialPanel);
        UpdateWorldDialoguePanelScale();
        SetCanvasEntityScaleHelper(guiContext.screenDialogueCanvasEntity, multiplierTable.worldDialogueFocusPanel);
        SetCanvasEntityScaleHelper(guiContext.equipmentAwardPanelEntity, multiplierTable.equipmentAwardPanel);
        SetCanvasEntityScaleHelper(guiContext.questItemAwardPanelEntity, multiplierTable.questItemAwardPanel);
        SetCanvasEntityScaleHelper(guiContext.gameOverPanelEntity, multiplierTable.gameOverPanel);
        SetCanvasEntityScaleHelper(guiContext.inventoryPickupUIControllerEntity, multiplierTable.fastLootPanel);
        SetCanvasEntityScaleHelper(guiContext.saveNotifierHUDEntity, multiplierTable.gameSavingIcon);

        foreach (var hudEntity in Contexts.sharedInstance.gUI.GetGroup(GUIMatcher.PlayerHealthHUD))
        {
            SetCanvasEntityScaleHelper(hudEntity, multiplierTable.playerHealthHUD);
        }

        SetCanvasEntityScaleHelper(guiContext.playerPromptHUDEntity, multiplierTable.playerPromptHUD);
        
        SetCanvasEntityScaleHelper(guiContext.goldUIEntity, multiplierTable.collectibleUI);
        SetCanvasEntityScaleHelper(guiContext.crystalUIEntity, multiplierTable.collectibleUI);
    }

    /// <summary>
    /// Combines the preset's world dialogue multiplier with the UI info config's FOV adjustment,
    /// e.g. 0.9 × 1.2 = 1.08.
    /// </summary>
    public static void UpdateWorldDialoguePanelScale()
    {
        UIScaleMultiplier multiplierTable = currentConfig.uiScaleMultiplierTable;

        GUIContext guiContext = Contexts.sharedInstance.gUI;
        
        float newScale = multiplierTable.worldDialoguePanel 
                         * AddressableSingletonScriptableObject<GameConfig>.Instance.UIInfoConfig.GetUIPanelFOVAdjustmentMultiplier();
        
        SetCanvasEntityScaleHelper(guiContext.worldDialogueCanvasEntity, newScale);
    }
    
    /// <summary>
    /// Scales from the cached base scale rather than the current one, so repeated calls do not
    /// compound: a cache of (1,1,1) with value 0.8 always gives 0.8. A camera preset display root
    /// takes priority over the canvas transform, and entities without a scale cache are left
    /// untouched.
    /// </summary>
    private static void SetCanvasEntityScaleHelper(GUIEntity GUIEntity, float value)
    {
        if (GUIEntity != null)
        {
            if (GUIEntity.hasCameraPresetScaleDisplayRoot
                && GUIEntity.hasScaleCache)
            {
                GUIEntity.cameraPresetScaleDisplayRoot.value.localScale = GUIEntity.scaleCache.value * value;
            }
            else if (GUIEntity.hasCanvas
                     && GUIEntity.hasScaleCache)
            {
                GUIEntity.canvas.value.transform.localScale = GUIEntity.scaleCache.value * value;
            }
        }
    }
    
    public static void InitStaticFields()
    {
        
    }

}
