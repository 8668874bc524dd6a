/*
 * Turns controller stick input from players focused on the map panel into map camera motion and
 * zoom-tier changes each frame. Execute does nothing while touch mode is active, when there is no
 * input-axis entity with key 0, or when the map camera movement component is absent. Otherwise it
 * runs direction, speed and zoom updates in that order for each active map camera. Direction and
 * speed go into the shared map camera movement component, which MapCameraTransformUpdate reads to
 * move the follow target and to decay speed. Zoom changes go through ReplaceMapCameraZoom, which
 * triggers MapCameraZoomTierHandler to animate the new tier.
 */
using DG.Tweening;
using Entitas;
using UnityEngine;
using UnityEngine.UI;

public class MapCameraInputHandler : IExecuteSystem
{
    private IGroup<ViewEntity> mapCameraEntities;
    private IGroup<InputEntity> mapCameraInputAxisEntities;
    /// <summary>
    /// Latch so a held zoom axis changes the tier only once. It is cleared after a tier change and
    /// set again only when the summed zoom input falls back to zero magnitude.
    /// </summary>
    private bool allowZoom = true;

    public MapCameraInputHandler(Contexts contexts)
    {
        this.mapCameraEntities = contexts.view.GetGroup(ViewMatcher.AllOf(ViewMatcher.MapCamera).NoneOf(ViewMatcher.Inactive));
        this.mapCameraInputAxisEntities = contexts.input.GetGroup(InputMatcher.MapUIInputAxis);
    }

    public void Execute()
    {
        // While the mode is Touch, MapCameraTouchScrollHandler drives the camera, so controller
        // input is ignored.
        if (Contexts.sharedInstance.gUI.hasMapInteractionMode && Contexts.sharedInstance.gUI.mapInteractionMode.value == MapInteractionMode.Touch)
        {
            return;
        }

        foreach (ViewEntity entity in this.mapCameraEntities)
        {
            // These checks return from Execute rather than skipping one entity, so a failed check
            // stops every remaining map camera for this frame.
            if (Contexts.sharedInstance.input.GetEntityWithInputAxis(0) == null)
            {
                return;
            }

            if (!Contexts.sharedInstance.view.hasMapCameraMovement)
            {
                return;
            }

            UpdateMoveDir();
            UpdateMoveSpeed();
            UpdateZoom();
        }
    }

    /// <summary>
    /// Sums the axes of every player focused on the map panel and then normalizes the result, so
    /// opposite pushes cancel out. For example, (1,0) plus (0,1) gives (0.707,0.707). With zero
    /// total input the mode falls back to None and dir keeps its previous value, so the camera
    /// coasts that way while speed decays.
    /// </summary>
    private void UpdateMoveDir()
    {
        Vector2 curMoveAxis = new Vector2(0.0f, 0.0f);

        foreach (InputEntity entity in this.mapCameraInputAxisEntities)
        {
            if (MapHelper.IsPlayerFocusedOnMapPanel(entity.mapUIInputAxis.playerId))
            {
                curMoveAxis.x += entity.mapUIInputAxis.x;
                curMoveAxis.y += entity.mapUIInputAxis.y; 
            }
        }

        if (curMoveAxis.x == 0.0f  && curMoveAxis.y == 0.0f)
        {
            Contexts.sharedInstance.gUI.ReplaceMapInteractionMode(MapInteractionMode.None);
            return;
        }

        // Any nonzero stick input marks a controller as present, and MapIconSelectionSnapHandler
        // requires that flag before it snaps.
        Contexts.sharedInstance.gUI.isMapInteractionControllerDetected = true;
        Contexts.sharedInstance.gUI.ReplaceMapInteractionMode(MapInteractionMode.Controller);
        curMoveAxis.Normalize();

        // Stick y maps onto world z because the map lies on the XZ plane.
        Contexts.sharedInstance.view.mapCameraMovement.dir =  new Vector3(curMoveAxis.x, 0.0f, curMoveAxis.y);
    }

    /// <summary>
    /// Adds speed only while axis movement input is detected; on frames without it,
    /// MapCameraTransformUpdate decays the speed instead.
    /// </summary>
    private void UpdateMoveSpeed()
    {
        if (!Contexts.sharedInstance.view.IsMapCameraAxisMovementInputDetected())
        {
            return;
        }

        MapConfig mapConfig = AddressableSingletonScriptableObject<GameConfig>.Instance.mapConfig;

        float curSpeed = Contexts.sharedInstance.view.mapCameraMovement.speed;
        float curZoomFactor = Contexts.sharedInstance.view.GetMapUICurrZoomFactor();
        float acceleration = mapConfig.GetMapZoomTierInfo().moveAcceleration;
        float topSpeed = mapConfig.GetMapZoomTierInfo().moveTopSpeed;

        // Speed uses the single strongest stick among focused players rather than their sum,
        // clamped to length 1, and acceleration scales linearly with that length. For example, a
        // stick at (0.3,0.4) has magnitude 0.5, which halves acceleration. Speed is then clamped
        // to [0, topSpeed].
        Vector2 mergedUnclippedMoveAxis = Vector2.zero;
        GameEntity[] playerEntityGroup = Contexts.sharedInstance.game.GetEntities(GameMatcher.PlayerId);
        foreach (GameEntity playerEntity in playerEntityGroup)
        {
            int playerTId = playerEntity.playerId.value;
            InputEntity inputEntity = Contexts.sharedInstance.input.GetEntityWithMapUIInputAxis(playerTId);

            if (MapHelper.IsPlayerFocusedOnMapPanel(playerTId))
            {
                MapUIInputAxisComponent inputAxis = inputEntity.mapUIInputAxis;
                Vector2 inputVector = new Vector2(inputAxis.x, inputAxis.y);
                if (inputVector.sqrMagnitude > mergedUnclippedMoveAxis.sqrMagnitude)
                {
                    mergedUnclippedMoveAxis = inputVector;
                }
            }
        }
        mergedUnclippedMoveAxis = Vector2.ClampMagnitude(mergedUnclippedMoveAxis, 1.0f);
        acceleration *= Mathf.Lerp(0.0f, 1.0f, mergedUnclippedMoveAxis.magnitude);

        // Unscaled delta time keeps the map moving even when Time.timeScale is 0.
        curSpeed += acceleration * Time.unscaledDeltaTime;
        curSpeed = Mathf.Clamp(curSpeed, 0.0f, topSpeed);
        Contexts.sharedInstance.view.mapCameraMovement.speed = curSpeed;
    }

    /// <summary>
    /// Sums the zoom axis over focused players. When its magnitude reaches the config threshold,
    /// the tier index moves one step against the sign (positive input lowers the index), and the
    /// result is clamped to the tier table range.
    /// </summary>
    private void UpdateZoom()
    {
        ViewEntity mapCamEntity = Contexts.sharedInstance.view.mapCameraEntity;
        MapConfig mapConfig = AddressableSingletonScriptableObject<GameConfig>.Instance.mapConfig;
        float zoomAxisInput = 0.0f;

        foreach (GameEntity inputSourceEntity in Contexts.sharedInstance.game.GetGroup(GameMatcher.PlayerId))
        {
            if (MapHelper.IsPlayerFocusedOnMapPanel(inputSourceEntity.playerId.value))
            {
                zoomAxisInput += Contexts.sharedInstance.input.GetEntityWithMapUIInputZoomAxis(inputSourceEntity.playerId.value).mapUIInputZoomAxis.value;
            }
        }

        float inputMagnitude = Mathf.Abs(zoomAxisInput);
        float inputSign = Mathf.Sign(zoomAxisInput);

        if (!allowZoom)
        {
            // Zoom is re-armed only once the combined input is back at about zero, so the stick
            // must be released between tier steps.
            allowZoom = inputMagnitude <= Mathf.Epsilon;
        }

        int zoomTierIndex = mapCamEntity.mapCameraZoom.zoomTierIndex;

        if (inputMagnitude >= AddressableSingletonScriptableObject<GameConfig>.Instance.mapConfig.zoomControllerAxixInputDetectionThreshold)
        {
            zoomTierIndex -= (int)inputSign;   
        }

        zoomTierIndex = Mathf.Clamp(zoomTierIndex, 0, mapConfig.mapZoomTierInfoTable.Count - 1);

        // The change is applied only when zoom is armed and the clamped index differs from the
        // current one. Pushing past either end of the table therefore does nothing and leaves the
        // latch armed.
        if (allowZoom && zoomTierIndex != mapCamEntity.mapCameraZoom.zoomTierIndex)
        {
            int desiredZoom = mapConfig.mapZoomTierInfoTable[zoomTierIndex].zoom;
            mapCamEntity.ReplaceMapCameraZoom(desiredZoom, zoomTierIndex);
            allowZoom = false;
        }
    }
}
