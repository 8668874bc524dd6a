/*
 * Extension helpers on the view context for the map camera and camera effects. They detect map pan
 * input, stop map camera motion, and turn orthographic sizes into a zoom factor scaled between the
 * configured min and max zoom. They also toggle the override camera flag and queue camera shakes
 * as new entities.
 */
using Gardaro;
using Entitas.Unity;
using UnityEngine;

public static class ViewContextExtensions
{
    /// <summary>
    /// Sums axis input only from players focused on the map panel, so opposite inputs cancel: (1,
    /// 0) plus (-1, 0) reports no movement.
    /// </summary>
    public static bool IsMapCameraAxisMovementInputDetected(this ViewContext context)
    {
        Vector2 totalAxis = new Vector2(0f, 0f);

        foreach (InputEntity entity in Contexts.sharedInstance.input.GetGroup(InputMatcher.MapUIInputAxis))
        {
            if (MapHelper.IsPlayerFocusedOnMapPanel(entity.mapUIInputAxis.playerId) == false)
                continue;

            totalAxis.x += entity.mapUIInputAxis.x;
            totalAxis.y += entity.mapUIInputAxis.y;
        }

        if (totalAxis.x == 0f && totalAxis.y == 0f)
            return false;

        return true;
    }

    public static void StopAllMapCameraMovements(this ViewContext context)
    {
        context.mapCameraMovement.speed = 0f;
        context.mapCameraMovement.dir = new Vector3(0, 0);
    }

    /// <summary>
    /// Maps the current zoom tier's size into the min-max range, so min 10, max 50 and size 20 give
    /// 0.25. Sizes outside the range give values below 0 or above 1.
    /// </summary>
    public static float GetMapUITargetZoomFactor(this ViewContext context)
    {
        var mapConfig = AddressableSingletonScriptableObject<GameConfig>.Instance.mapConfig;

        var targetOrthographicSize = mapConfig.GetMapZoomTierInfo().zoom;
        var minOrthographicSize = mapConfig.GetMinZoom();
        var maxOrthographicSize = mapConfig.GetMaxZoom();

        return (targetOrthographicSize - minOrthographicSize) / (maxOrthographicSize - minOrthographicSize);
    }

    /// <summary>
    /// Applies the same mapping to the map camera's current orthographic size, which requires the
    /// map camera entity to exist.
    /// </summary>
    public static float GetMapUICurrZoomFactor(this ViewContext context)
    {
        var mapConfig = AddressableSingletonScriptableObject<GameConfig>.Instance.mapConfig;

        var targetOrthographicSize = Contexts.sharedInstance.view.mapCameraEntity.camera.value.orthographicSize;
        var minOrthographicSize = mapConfig.GetMinZoom();
        var maxOrthographicSize = mapConfig.GetMaxZoom();

        return (targetOrthographicSize - minOrthographicSize) / (maxOrthographicSize - minOrthographicSize);
    }

    /// <summary>
    /// Applies the same mapping to a size the caller passes in; equal min and max zoom make the
    /// divisor zero.
    /// </summary>
    public static float GetMapUISpecificZoomFactor(this ViewContext context, float targetZoomOrthographicCamSize)
    {
        var mapConfig = AddressableSingletonScriptableObject<GameConfig>.Instance.mapConfig;

        var minOrthographicSize = mapConfig.GetMinZoom();
        var maxOrthographicSize = mapConfig.GetMaxZoom();

        return (targetZoomOrthographicCamSize - minOrthographicSize) / (maxOrthographicSize - minOrthographicSize);
    }

    public static void EnableOverrideCamera(this ViewContext context)
    {
        Contexts.sharedInstance.view.isOverrideCameraEffect = true;

        // If the override camera is true override the zone camera blend as well
        SceneZoneVisualHandler.ShutdownBlendCamera();
    }

    /// <summary>
    /// Only clears the flag; the blend camera shut down on enable is not restarted here.
    /// </summary>
    public static void DisableOverrideCamera(this ViewContext context)
    {
        Contexts.sharedInstance.view.isOverrideCameraEffect = false;
    }

    /// <summary>
    /// Creates a new entity carrying the shake settings and a random unit-length 2D direction.
    /// </summary>
    public static void CreateCameraShakeEvent(this ViewContext context, CameraShakeConfig config)
    {
        var entity = context.CreateEntity();

        var vector2 = Random.insideUnitCircle.normalized;        

        entity.AddCameraShake(
            config.amplitudeGain,
            config.frequencyGain,
            vector2,
            config.attackTime,
            config.sustainTime,
            config.decayTime);
    }
}
