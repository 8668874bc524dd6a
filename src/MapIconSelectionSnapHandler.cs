/*
 * Snaps the map camera onto a nearby map icon for controller users and keeps the center crosshair
 * in step. Execute runs only outside touch mode, while the crosshair is shown (or absent), after a
 * controller has been detected, and with the map panel focused. If no snap is in progress and
 * touch scrolling is off, it resolves the snap candidate set held on the map camera entity, then
 * clears that set. A snap sets isMapCameraSnapping, which pauses follow-target movement in
 * MapCameraTransformUpdate until a short damping tween completes. Finally, if no controller
 * selection rests on a map icon, the crosshair is defocused.
 */
using Cinemachine;
using DG.Tweening;
using Entitas;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using static UIButton;
using static UIContextExtensions;

public class MapIconSelectionSnapHandler : IExecuteSystem
{
    private IGroup<ViewEntity> mapCameraEntities;
    private IGroup<GUIEntity> playerSelectionEntities;

    public MapIconSelectionSnapHandler(Contexts contexts)
    {
        this.mapCameraEntities = contexts.view.GetGroup(ViewMatcher.AllOf(ViewMatcher.MapCamera).NoneOf(ViewMatcher.Inactive));
        this.playerSelectionEntities = contexts.gUI.GetGroup(GUIMatcher.PlayerUIButtonSelection);
    }

    public void Execute()
    {
        if (Contexts.sharedInstance.gUI.hasMapInteractionMode && Contexts.sharedInstance.gUI.mapInteractionMode.value == MapInteractionMode.Touch)
        {
            return;
        }

        if (Contexts.sharedInstance.gUI.hasMapUICenterCrosshair && !Contexts.sharedInstance.gUI.mapUICenterCrosshair.value.displayStatus)
        {
            return;
        }

        if (!Contexts.sharedInstance.gUI.isMapInteractionControllerDetected)
        {
            return;
        }

        foreach (ViewEntity entity in this.mapCameraEntities)
        {
            MapConfig mapConfig = AddressableSingletonScriptableObject<GameConfig>.Instance.mapConfig;

            if (Contexts.sharedInstance.input.GetEntityWithInputAxis(0) == null)
            {
                return;
            }

            if (!Contexts.sharedInstance.gUI.mapPanel.value.inFocus)
            {
                return;
            }

            if (!entity.isMapCameraSnapping && !MapHelper.IsMapTouchScrollingActive())
            {
                ResolvePotentialMapIconSnaps();
            }
        }

        // Reached only when the camera loop finishes without returning. A selection counts as a
        // controller selection when it is not mouse input and its button carries a MapIcon.
        bool noControllerPlayersSelected = true;
        foreach (GUIEntity buttonSelectionEntity in playerSelectionEntities)
        {
            if (!buttonSelectionEntity.playerUIButtonSelection.isMouseInput && buttonSelectionEntity.playerUIButtonSelection.button && buttonSelectionEntity.playerUIButtonSelection.button.GetComponent<MapIcon>())
            {
                noControllerPlayersSelected = false;
                break;
            }
        }

        if (noControllerPlayersSelected && Contexts.sharedInstance.gUI.hasMapUICenterCrosshair)
        {
            Contexts.sharedInstance.gUI.mapUICenterCrosshair.value.Defocus();
        }
    }

    /// <summary>
    /// Picks the candidate nearest the follow target by squared distance. The first Marker found in
    /// enumeration order ends the search and wins regardless of distance.
    /// </summary>
    private void ResolvePotentialMapIconSnaps()
    {
        float minSnapDistance = float.PositiveInfinity;
        MapIcon closestCandidate = null;
        ViewEntity mapCamEntity = Contexts.sharedInstance.view.mapCameraEntity;
        Transform camFollowTarget = Contexts.sharedInstance.view.mapCamera.value.followTarget.transform;
        HashSet<MapIcon> snapCandidates = mapCamEntity.mapIconSnapCandidates.value;
        float mapCamMoveSpeed = Contexts.sharedInstance.view.mapCameraMovement.speed;

        foreach (MapIcon mapIcon in snapCandidates)
        {
            float distance = Vector3.SqrMagnitude(mapIcon.GetImageCenterPos() - camFollowTarget.position);
            if (distance < minSnapDistance)
            {
                closestCandidate = mapIcon;
                minSnapDistance = distance;
            }

            if (mapIcon.mapIconTypeCache == MapIconType.Marker)
            {
                closestCandidate = mapIcon;
                break;
            }
        }

        // Selections are credited to player 0, or to player 1 when player 0 is not focused on the
        // map panel.
        int defaultControlledByPlayerTId = 0;
        if (!MapHelper.IsPlayerFocusedOnMapPanel(defaultControlledByPlayerTId))
        {
            defaultControlledByPlayerTId = 1;
        }

        // At or below the snap speed threshold, the camera snaps to the icon. It deselects other
        // controller-selected icons, selects this one for that player, and focuses the crosshair
        // on it. Above the threshold, the nearest icon is only selected, so it highlights while
        // the camera keeps moving.
        if (mapCamMoveSpeed <= AddressableSingletonScriptableObject<GameConfig>.Instance.mapConfig.snapToMapIconMoveSpeedThreshold)
        {
            if (closestCandidate != null)
            {
                DeselectAllControllerSelectedMapIconsExcept(closestCandidate);

                if(closestCandidate.buttonState != ButtonState.Selected)
                {
                    closestCandidate.Select(defaultControlledByPlayerTId);
                }

                Contexts.sharedInstance.gUI.UpdatePlayerUIButtonSelections(defaultControlledByPlayerTId, closestCandidate);
                SnapToMapIconPosition(closestCandidate.GetImageCenterPos());
                Contexts.sharedInstance.gUI.mapUICenterCrosshair.value.FocusOnMapIcon(closestCandidate);
            }
        }
        else if(closestCandidate != null)
        {
            if (!(closestCandidate.buttonState.HasFlag(ButtonState.Selected)))
            {
                closestCandidate.Select(defaultControlledByPlayerTId);
            }
        }

        // Clearing makes the set per-resolve: an icon is considered again only if it is added back
        // afterwards.
        snapCandidates.Clear();
    }

    /// <summary>
    /// Icons flagged InteractedByMouse stay selected, so a controller snap does not undo a mouse
    /// selection.
    /// </summary>
    private void DeselectAllControllerSelectedMapIconsExcept(MapIcon targetMapIcon)
    {
        foreach (GUIEntity iconEntity in Contexts.sharedInstance.gUI.GetGroup(GUIMatcher.MapIcon))
        {
            MapIcon mapIcon = iconEntity.mapIcon.value;
            if (!mapIcon.buttonState.HasFlag(ButtonState.InteractedByMouse) && mapIcon != targetMapIcon)
            {
                mapIcon.Deselect();
            }
        }
    }

    /// <summary>
    /// Stops all camera movement, flags snapping, and moves the follow target straight onto the
    /// icon. Transposer damping on every axis is tweened to 0 over 0.05 s, so the camera catches up
    /// almost at once. On completion the damping is restored from originalDampValues and the
    /// snapping flag is cleared, which lets normal movement resume.
    /// </summary>
    private void SnapToMapIconPosition(Vector3 mapIconPos)
    {
        MapCameraBehaviour mapCamBehaviour = Contexts.sharedInstance.view.mapCamera.value;
        CinemachineVirtualCamera mapVCam = Contexts.sharedInstance.view.mapCamera.value.virtualCam;
        CinemachineFramingTransposer transposer = mapVCam.GetCinemachineComponent<CinemachineFramingTransposer>();
        Transform targetTransform = Contexts.sharedInstance.view.mapCamera.value.followTarget.transform;
        ViewEntity mapCameraEntity = Contexts.sharedInstance.view.mapCameraEntity;

        Contexts.sharedInstance.view.StopAllMapCameraMovements();
        mapCameraEntity.isMapCameraSnapping = true;

        targetTransform.position = mapIconPos;

        Sequence mapSnapSeq = DOTween.Sequence();
        int vCamInstanceId = mapCameraEntity.mapCamera.value.GetInstanceID();
        // Cancels any earlier snap sequence with this id before the new sequence takes the id
        // over.
        DOTween.Kill(vCamInstanceId);
        mapSnapSeq.SetId(vCamInstanceId);
        mapSnapSeq.SetUpdate(true);
        mapSnapSeq.Join(DOTween.To(() => transposer.m_XDamping, value => transposer.m_XDamping = value, 0.0f, 0.05f));
        mapSnapSeq.Join(DOTween.To(() => transposer.m_YDamping, value => transposer.m_YDamping = value, 0.0f, 0.05f));
        mapSnapSeq.Join(DOTween.To(() => transposer.m_ZDamping, value => transposer.m_ZDamping = value, 0.0f, 0.05f));
        mapSnapSeq.OnComplete(() =>
        {
            targetTransform.position = mapIconPos;
            transposer.m_XDamping = mapCamBehaviour.originalDampValues.x;
            transposer.m_YDamping = mapCamBehaviour.originalDampValues.y;
            transposer.m_ZDamping = mapCamBehaviour.originalDampValues.z;
            mapCameraEntity.isMapCameraSnapping = false;
        });
    }
}
