/*
 * Static helpers for the map panel and its camera, all working through Contexts.sharedInstance.
 * They read focus and button-selection state from the GUI context and drive the map's Cinemachine
 * virtual camera and follow target in the view context. They also move explored-map positions
 * between the world context's HashSet and the current save slot. Some camera helpers return early
 * when no map camera or crosshair exists. ResetMapUICamToOverworld positions through
 * SetMapCameraPosition and refreshes the zoom tier handler last. The refocus helpers clear
 * per-player button selections before handing focus to the map panel and stopping map camera
 * movement.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using UnityEngine.EventSystems;
using Gardaro;
using Rewired;
using Steamworks;
using DG.Tweening;
using Cinemachine;
using TMPro;

public static class MapHelper
{
    /// <summary>
    /// Reads mapPanel.value with no has-check, so a map panel must already exist when this is
    /// called.
    /// </summary>
    public static bool IsPlayerFocusedOnMapPanel(int playerID)
    {
        return Contexts.sharedInstance.gUI.mapPanel.value.IsPlayerFocused(playerID);
    }
    // returns corners of map camera's frustum, but those corners will be scaled out by a certain amount based on map camera config parameters, to account for differences in aspect ratio across devices
    public static Vector3[] GetMapCameraAdjustedFrustum()
    {
        // Without a map camera the caller still gets a four-element array, left as zero vectors.
        Vector3[] frustumCorners = new Vector3[4];
        if (Contexts.sharedInstance.view.hasMapCamera == false)
        {
            return frustumCorners;
        }
        Camera mapCamera = Contexts.sharedInstance.view.mapCamera.value.mapMainCam;
        float sizeFactor = AddressableSingletonScriptableObject<GameConfig>.Instance.mapConfig.mapCameraFrustumCornersSizeFactor;
        // Unity fills the four corners of the full viewport at the far clip plane in the camera's
        // local space; the loop converts each one to world space.
        mapCamera.CalculateFrustumCorners(new Rect(0f, 0f, 1f, 1f), mapCamera.farClipPlane, Camera.MonoOrStereoscopicEye.Mono, frustumCorners);
        for (int i = 0; i < frustumCorners.Length; i++)
        {
            Vector3 frustumCorner = frustumCorners[i];

            // Each corner is pushed along the ray from the camera position by sizeFactor. For
            // example, a corner 100 units away with a factor of 1.2 ends up 120 units away in the
            // same direction.
            Vector3 toTarget = mapCamera.transform.TransformPoint(frustumCorner) - mapCamera.transform.position;
            float distanceToTarget = toTarget.magnitude * sizeFactor;

            Vector3 newPosition = mapCamera.transform.position + toTarget.normalized * distanceToTarget;

            frustumCorners[i] = newPosition;
        }
        return frustumCorners;
    }
    public static void ResetMapUICamToOverworld()
    {
        if (Contexts.sharedInstance.view.hasMapCamera == false)
        {
            return;
        }

        ViewEntity mapViewEntity = Contexts.sharedInstance.view.mapCameraEntity;
        CinemachineVirtualCamera cinemachineCam = Contexts.sharedInstance.view.mapCamera.value.virtualCam;
        // Stops any running map camera motion before the zoom and position below are written, so
        // none of it carries on after the reset.
        Contexts.sharedInstance.view.StopAllMapCameraMovements();
        mapViewEntity.mapCameraZoom.value = AddressableSingletonScriptableObject<GameConfig>.Instance.mapConfig.GetDefaultZoom();
        // The zoom value and tier index both come from the map config, so the value and the tier
        // stay consistent.
        mapViewEntity.mapCameraZoom.zoomTierIndex = AddressableSingletonScriptableObject<GameConfig>.Instance.mapConfig.defaultZoomTierIndex; // the zoom should refresh to this index
        // Applies the zoom to the lens right away instead of waiting for any later update.
        cinemachineCam.m_Lens.OrthographicSize = mapViewEntity.mapCameraZoom.value;
        
        // The default target is the camera root's target group position in the overworld view.
        SetMapCameraPosition(Contexts.sharedInstance.view.cameraRoot.value.targetGroup.transform.position);   // set camera in map ui to camera root
        mapViewEntity.isMapCameraSnapping = false;

        if (Contexts.sharedInstance.world.hasSceneController)
        {
            SceneController controller = Contexts.sharedInstance.world.sceneController.value;

            // Outside the overworld, once a last portal location has been recorded, this second
            // call overrides the camera-root position set above. A destroyed controller fails
            // Unity's bool check and skips this.
            if (controller && !controller.sceneData.isOverworld && Contexts.sharedInstance.gameState.hasLastOverworldPortalLocation)
            {
                SetMapCameraPosition(Contexts.sharedInstance.gameState.lastOverworldPortalLocation.value);    // if coming from beyond crest, then instead snap to the last overworld portal that we recorded
            }
        }
        if (Contexts.sharedInstance.world.hasMapUIWorldSceneController)
        {
            MapUIWorldSceneControllerComponent mapUIWorldSceneControllerComp = Contexts.sharedInstance.world.mapUIWorldSceneController;
            // Both the component and its value are checked because either may be missing when this
            // runs.
            if (mapUIWorldSceneControllerComp != null && mapUIWorldSceneControllerComp.value != null)
            {
                // force-enable in case it's temporarily disabled. it GETS disabled on interact when we want to save and quit
                mapUIWorldSceneControllerComp.value.mapUIGraphicRaycaster.enabled = true;
            }
        }
        // Runs after zoomTierIndex has been set above, so the handler refreshes from the default
        // tier.
        MapCameraZoomTierHandler.RefreshZoomTierHandler(false);
    }
    public static void SetMapCameraPosition(Vector3 pos)
    {
        Contexts.sharedInstance.view.StopAllMapCameraMovements();
        // Only the follow target move depends on a camera root existing; the virtual camera below
        // is always moved.
        Transform tempTransform = Contexts.sharedInstance.view.mapCamera.value.followTarget.transform;
        if (Contexts.sharedInstance.view != null && Contexts.sharedInstance.view.hasCameraRoot)
        {
            tempTransform.position = pos;
        }

        CinemachineVirtualCamera cinemachineCam = Contexts.sharedInstance.view.mapCamera.value.virtualCam;
        cinemachineCam.transform.position = pos;
        // ForceCameraPosition snaps the virtual camera to the new pose instead of letting damping
        // blend from the old one.
        cinemachineCam.ForceCameraPosition(cinemachineCam.transform.position, cinemachineCam.transform.rotation);
    }
    // moves map crosshair to center of map panel, and moves map camera to the world position that the crosshair is above
    public static void CenterMapCrosshairAndMapCamera()
    {
        if (Contexts.sharedInstance.gUI.hasMapUICenterCrosshair == false)
        {
            return;
        }

        // Zeroes the crosshair's anchored position before the screen center is projected below.
        Contexts.sharedInstance.gUI.mapUICenterCrosshair.value.GetComponent<RectTransform>().anchoredPosition = new Vector3(0, 0, 0);
        Transform mapCamTransform = Contexts.sharedInstance.view.mapCamera.value.followTarget;
        MapCameraBehaviour mapCam = Contexts.sharedInstance.view.mapCamera.value;
        // Projects the screen's center pixel through the map's main camera and places the follow
        // target at that world point.
        mapCamTransform.position = mapCam.mapMainCam.ScreenToWorldPoint(new Vector2(Screen.width / 2f, Screen.height / 2f));
    }
    public static void RefocusAllPlayersOnMapPanelImmediate()
    {
        CustomUINavigationTracker tracker = Contexts.sharedInstance.gUI.inventoryPanel.value.navigationTracker;
        // Runs once per entity in the PlayerId group, so every joined player is reset.
        foreach (GameEntity gameEntity in Contexts.sharedInstance.game.GetGroup(GameMatcher.PlayerId))
        {
            int playerId = gameEntity.playerId.value;
            // deselect the tab or category button anyway (so that when we later re-select it, it will trigger the transitionIn animations on button hovers and hand icon movements)
            GUIEntity uiButtonSelectionEntity = Contexts.sharedInstance.gUI.GetEntityWithPlayerUIButtonSelection(playerId);
            if (uiButtonSelectionEntity != null)
            {
                UIButton uiButton = uiButtonSelectionEntity.playerUIButtonSelection.button;
                if (uiButton != null)
                {
                    // A tab button is deselected only when its tabLink is not the default
                    // GenericTabType. Any other button is always deselected.
                    if (uiButton.TryGetComponent(out UITabBtn tabBtn))
                    {
                        if (tabBtn.tabLink != default(GenericTabType))
                        {
                            uiButton.Deselect();
                        }
                    }
                    else
                    {
                        uiButton.Deselect();
                    }
                }
            }

            // Refreshes the tracker with no button for this player, passed as non-mouse input.
            tracker.RefreshSelection(null, playerId, isMouseInput: false);
        }


        UITabBtn mapTab = Contexts.sharedInstance.gUI.inventoryPanel.value.mapTab;

        // this is so that when you leave pause screen, then select map pause panel -> the map panel has same state as when you left it (and not re-select the map tab)
        foreach (GUIEntity gUIEntity in Contexts.sharedInstance.gUI.GetGroup(GUIMatcher.PlayerUIButtonSelection))
        {
            // Clears the stored button on every selection entity only after all deselects have
            // run, so the loop above still sees each player's button.
            gUIEntity.playerUIButtonSelection.button = null;
        }

        // resets all hand icons to center of screen, hidden by default.
        // hand icons are enabled again during panelOpenShared stuff (so saying, they are only visible when inventory panel is open)
        tracker.MoveHandIconsToScreenCenterAndHideImmediate();

        // Focus is given only after selections are cleared and hand icons hidden.
        Contexts.sharedInstance.gUI.mapPanel.value.SetFocusAllPlayers();    // do at end


        Contexts.sharedInstance.view.StopAllMapCameraMovements();
    }
    /// <summary>
    /// Single-player version of the refocus. The stored button is cleared and deselected whatever
    /// its tab type, and only this player's hand icon is moved and hidden.
    /// </summary>
    public static void RefocusOnMapPanel(int playerID)
    {
        GUIEntity uiButtonSelectionEntity = Contexts.sharedInstance.gUI.GetEntityWithPlayerUIButtonSelection(playerID);
        if (uiButtonSelectionEntity != null)
        {
            UIButton uiButton = uiButtonSelectionEntity.playerUIButtonSelection.button;
            if (uiButton != null)
            {
                uiButtonSelectionEntity.playerUIButtonSelection.button = null;
                uiButton.Deselect();
            }
        }

        CustomUINavigationTracker tracker = Contexts.sharedInstance.gUI.inventoryPanel.value.navigationTracker;
        tracker.RefreshSelection(null, playerID, isMouseInput: false);
        tracker.MoveHandIconToScreenCenterAndHide(playerID);

        Contexts.sharedInstance.gUI.mapPanel.value.SetFocus(playerID);

        Contexts.sharedInstance.view.StopAllMapCameraMovements();
    }
    /// <summary>
    /// Returns true only while the map panel exists, is in focus, and the UI command owner holds a
    /// command that is both mouse input and repeating.
    /// </summary>
    public static bool IsMapTouchScrollingActive()
    {
        if (Contexts.sharedInstance.gUI.hasMapPanel == false)
        {
            return false;
        }
        if (Contexts.sharedInstance.gUI.mapPanel.value.inFocus)
        {
            GUIEntity uiCommandOwnerEntity = Contexts.sharedInstance.gUI.uICommandOwnerEntity;
            if (uiCommandOwnerEntity != null && uiCommandOwnerEntity.hasUICommand)
            {
                return uiCommandOwnerEntity.uICommand.isMouseInput && uiCommandOwnerEntity.uICommand.repeating;
            }
        }
        return false;
    }
    /// <summary>
    /// Replaces the table's contents with the saved positions. With no save slot or no saved data,
    /// the table is left as it is. Duplicate positions collapse in the HashSet.
    /// </summary>
    public static void CopyMapExploredDataFromSavedFile()
    {
        SaveGameData file = SaveGameManager.Instance.currSaveSlot;
        if (file != null && file.savedMapExploredData != null)
        {
            HashSet<Vector3> mapData = Contexts.sharedInstance.world.mapIconWorldExploredTable.value;
            mapData.Clear();
            foreach (Vector3 pos in file.savedMapExploredData)
            {
                mapData.Add(pos);
            }
        }
    }
    /// <summary>
    /// The array is sized to the set's count and filled in the HashSet's enumeration order. A fresh
    /// array is assigned on each call.
    /// </summary>
    public static void CopyMapExploredDataToSavedFile()
    {
        HashSet<Vector3> mapData = Contexts.sharedInstance.world.mapIconWorldExploredTable.value;
        SaveGameData file = SaveGameManager.Instance.currSaveSlot;
        file.savedMapExploredData = new Vector3[mapData.Count];
        int i = 0;
        foreach (Vector3 pos in mapData)
        {
            file.savedMapExploredData[i] = pos;
            i++;
        }
    }
    /// <summary>
    /// Returns true only when the player's selected button is a UITabBtn linked to one of five
    /// equipment categories: body, head, trinket, weapon 1 or weapon 2. Any other button, or no
    /// selection entity, gives false.
    /// </summary>
    public static bool IsPlayerSelectingEquipmentCategoryTabBtns(int playerID)
    {
        GUIEntity uiButtonSelectionEntity = Contexts.sharedInstance.gUI.GetEntityWithPlayerUIButtonSelection(playerID);
        if (uiButtonSelectionEntity != null)
        {
            UITabBtn equipCategoryTab = uiButtonSelectionEntity.playerUIButtonSelection.button as UITabBtn;
            if (equipCategoryTab != null)
            {
                if (equipCategoryTab.tabLink == GenericTabType.CategoryBody ||
                    equipCategoryTab.tabLink == GenericTabType.CategoryHead ||
                    equipCategoryTab.tabLink == GenericTabType.CategoryTrinket ||
                    equipCategoryTab.tabLink == GenericTabType.CategoryWeapon_1 ||
                    equipCategoryTab.tabLink == GenericTabType.CategoryWeapon_2)
                {
                    return true;
                }
                return false;
            }
        }

        return false;
    }
    /// <summary>
    /// Returns true only when the player's selected button is a UITabBtn flagged
    /// isInventoryMainTab.
    /// </summary>
    public static bool IsPlayerSelectingInventoryMainTab(int playerID)
    {
        GUIEntity uiButtonSelectionEntity = Contexts.sharedInstance.gUI.GetEntityWithPlayerUIButtonSelection(playerID);
        if (uiButtonSelectionEntity != null)
        {
            UITabBtn mainTab = uiButtonSelectionEntity.playerUIButtonSelection.button as UITabBtn;
            if (mainTab != null && mainTab.isInventoryMainTab)
            {
                return true;
            }
        }
        return false;
    }
    /// <summary>
    /// Acts only on MeshRenderers under mapTextRoot that also carry a TextMeshPro. Each one is
    /// untagged, gets the config's map text material on both renderer and font, is enabled, and
    /// takes the config's text colour.
    /// </summary>
    public static void AssignMapUIMapTextMaterial(MapUIWorldSceneController mapUIWorldSceneController)
    {
        Debug.Log("[Map UI Tool] --- Assigning Map Text Map UI material");
        if (mapUIWorldSceneController != null)
        {
            MeshRenderer[] meshRenderers = mapUIWorldSceneController.mapTextRoot.GetComponentsInChildren<MeshRenderer>();
            foreach (MeshRenderer meshRenderer in meshRenderers)
            {
                if (meshRenderer.TryGetComponent<TextMeshPro>(out var mapText))
                {
                    meshRenderer.tag = "Untagged";
                    meshRenderer.sharedMaterial = AddressableSingletonScriptableObject<GameConfig>.Instance.mapConfig.mapTextMaterial; // do this so that they will be hidden rendered by camera
                    mapText.enabled = true;
                    mapText.fontSharedMaterial = AddressableSingletonScriptableObject<GameConfig>.Instance.mapConfig.mapTextMaterial; // in case it's null
                    mapText.color = AddressableSingletonScriptableObject<GameConfig>.Instance.mapConfig.mapTextColor;   // in case
                }
            }
        }
    }
    /// <summary>
    /// Builds each rect from localPosition as its minimum corner plus the rect's size, ignoring
    /// pivot and anchors. For example, (0,0,100,50) and (90,40,20,20) overlap, while edges that
    /// only touch do not.
    /// </summary>
    public static bool RectTransformOverlaps(this RectTransform rectTrans1, RectTransform rectTrans2)
    {
        Rect rect1 = new Rect(rectTrans1.localPosition.x, rectTrans1.localPosition.y, rectTrans1.rect.width, rectTrans1.rect.height);
        Rect rect2 = new Rect(rectTrans2.localPosition.x, rectTrans2.localPosition.y, rectTrans2.rect.width, rectTrans2.rect.height);

        return rect1.Overlaps(rect2);
    }
}
