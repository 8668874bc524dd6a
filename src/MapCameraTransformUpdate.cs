/*
 * Moves the map camera's follow target each frame from the shared movement component, then decays
 * its speed. It runs only on the overworld (or with no scene controller value), with an input-axis
 * entity for key 0, and with the map panel in focus. While a snap is in progress the position is
 * left alone, but deceleration still runs. Movement uses unscaled time, or fixed unscaled time
 * while touch scrolling. The result is clamped to confiner bounds on x and z, and y is forced to
 * 0.
 */
using Cinemachine;
using DG.Tweening;
using Entitas;
using UnityEngine;
using static UnityEngine.Rendering.DebugUI;

public class MapCameraTransformUpdate : IExecuteSystem
{
    private IGroup<ViewEntity> mapCameraEntities;

    public MapCameraTransformUpdate(Contexts contexts)
    {
        this.mapCameraEntities = contexts.view.GetGroup(ViewMatcher.AllOf(ViewMatcher.MapCamera).NoneOf(ViewMatcher.Inactive));
    }

    public void Execute()
    {
        foreach (ViewEntity entity in this.mapCameraEntities)
        {
            // Like the other checks, this returns from Execute, so it stops all remaining map
            // cameras for the frame rather than skipping one.
            if (Contexts.sharedInstance.world.sceneController.value != null && !Contexts.sharedInstance.world.sceneController.value.sceneData.isOverworld)
            {
                return;
            }

            MapConfig mapConfig = AddressableSingletonScriptableObject<GameConfig>.Instance.mapConfig;

            if (Contexts.sharedInstance.input.GetEntityWithInputAxis(0) == null)
            {
                return;
            }

            if (!Contexts.sharedInstance.gUI.mapPanel.value.inFocus)
            {
                return;
            }

            CinemachineVirtualCamera mapVCam = Contexts.sharedInstance.view.mapCamera.value.virtualCam;
            MapCameraMovementComponent mapCamMovement = Contexts.sharedInstance.view.mapCameraMovement;
            Transform camFollowTarget = Contexts.sharedInstance.view.mapCamera.value.followTarget.transform;

            if (!entity.isMapCameraSnapping)
            {
                // Displacement is dir times speed times delta. For example, dir (1,0,0) at speed
                // 50 with delta 0.02 moves the target 1 unit along x.
                Vector3 dirVector = mapCamMovement.dir * mapCamMovement.speed;
                float deltaTime = Time.unscaledDeltaTime;
                if (MapHelper.IsMapTouchScrollingActive())
                {
                    deltaTime = Time.fixedUnscaledDeltaTime;
                }
                camFollowTarget.position += dirVector * deltaTime;

                ClampCameraPos();
            }

            DecelerateMapCamera();
        }
    }

    /// <summary>
    /// Decays speed only on frames without axis movement input. It uses the same check as
    /// UpdateMoveSpeed, so acceleration and decay never apply in the same frame. Speed is clamped
    /// to [0, topSpeed] and so stops at 0.
    /// </summary>
    private void DecelerateMapCamera()
    {
        if (Contexts.sharedInstance.view.IsMapCameraAxisMovementInputDetected())
        {
            return;
        }

        MapCameraMovementComponent mapCamMovement = Contexts.sharedInstance.view.mapCameraMovement;
        MapConfig mapConfig = AddressableSingletonScriptableObject<GameConfig>.Instance.mapConfig;

        float curSpeed = Contexts.sharedInstance.view.mapCameraMovement.speed;
        float curZoomFactor = Contexts.sharedInstance.view.GetMapUICurrZoomFactor();
        float deceleration = mapConfig.GetMapZoomTierInfo().moveDeceleration;
        float topSpeed = mapConfig.GetMapZoomTierInfo().moveTopSpeed;

        float deltaTime = Time.unscaledDeltaTime;
        if (MapHelper.IsMapTouchScrollingActive())
        {
            deltaTime = Time.fixedUnscaledDeltaTime;
        }
        
        curSpeed -= deceleration * deltaTime;
        curSpeed = Mathf.Clamp(curSpeed, 0.0f, topSpeed);
        mapCamMovement.speed = curSpeed;
    }

    /// <summary>
    /// While touch scrolling, the Cinemachine confiner collider bounds the target instead of the
    /// follow-target confiner. Only x and z are clamped, and y is pinned to 0 so the target stays
    /// on the map plane.
    /// </summary>
    private void ClampCameraPos()
    {
        Collider boundsCollider = Contexts.sharedInstance.world.mapUIWorldSceneController.value.mapCamFollowTargetConfiner;
        Transform camFollowTarget = Contexts.sharedInstance.view.mapCamera.value.followTarget.transform;

        Vector3 minBound = boundsCollider.bounds.min;
        Vector3 maxBound = boundsCollider.bounds.max;

        if (MapHelper.IsMapTouchScrollingActive())
        {
            Collider camBounds = Contexts.sharedInstance.view.mapCamera.value.cinemachineConfineBounds;
            minBound = camBounds.bounds.min;
            maxBound = camBounds.bounds.max;
        }


        var pos = camFollowTarget.position;
        pos.x = Mathf.Clamp(pos.x, minBound.x, maxBound.x);
        pos.y = 0.0f;
        pos.z = Mathf.Clamp(pos.z, minBound.z, maxBound.z);

        camFollowTarget.position = pos;
    }
}
