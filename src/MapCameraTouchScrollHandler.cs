/*
 * Scrolls the map camera from mouse or touch drags. Filter admits only mouse-input UI commands,
 * and only while the map camera exists, is enabled and active, the scene is the overworld (or has
 * no scene controller value), and the map panel has focus. A non-repeating
 * MapCamTrackSelectionChange command starts a drag: it records the pointer position and switches
 * the interaction mode to Touch. Repeating commands then turn the pointer delta since the last
 * step into a heading and speed on the map camera movement component. Cleanup sets the mode back
 * to None when a mouse command is released, which lets the controller systems run again.
 */
using DG.Tweening;
using Entitas;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using static UIContextExtensions;


public class MapCameraTouchScrollHandler : ReactiveSystem<GUIEntity>, ICleanupSystem
{
    /// <summary>
    /// Pointer position in screen pixels from the previous drag step. It is updated after each
    /// repeating command, so every step measures only the latest delta.
    /// </summary>
    private Vector2 touchStart;

    public MapCameraTouchScrollHandler(Contexts contexts) : base(contexts.gUI)
    {

    }

    public void Cleanup()
    {
        GUIEntity mouseCommandEntity = Contexts.sharedInstance.gUI.uICommandOwnerEntity;
        if (mouseCommandEntity != null && mouseCommandEntity.hasUICommandReleased && mouseCommandEntity.uICommandReleased.isMouseInput)
        {
            Contexts.sharedInstance.gUI.ReplaceMapInteractionMode(MapInteractionMode.None);
        }
    }

    protected override void Execute(List<GUIEntity> entities)
    {
        MapConfig mapConfig = AddressableSingletonScriptableObject<GameConfig>.Instance.mapConfig;
        MapCameraMovementComponent mapCamMovement = Contexts.sharedInstance.view.mapCameraEntity.mapCameraMovement;

        foreach (GUIEntity entity in entities)
        {
            if (entity.uICommand.inputTypeID == (int)UIInputType.MapCamTrackSelectionChange)
            {
                if (!entity.uICommand.repeating)
                {
                    // A drag starts only inside the focus zone's touch area. A press elsewhere
                    // leaves the mode unchanged, so the repeats that follow are ignored.
                    if (Contexts.sharedInstance.gUI.isMapPanelInteractableFocusZoneTouchActive)
                    {
                        touchStart = Input.mousePosition;
                        Contexts.sharedInstance.gUI.ReplaceMapInteractionMode(MapInteractionMode.Touch);
                    }
                }
                else if (Contexts.sharedInstance.gUI.mapInteractionMode.value == MapInteractionMode.Touch)
                {
                    float mapMoveSpeed = mapConfig.GetMapZoomTierInfo().touchMoveSpeed;
                    // The delta is negated so the map follows the pointer: moving the pointer
                    // right moves the camera left. Dividing by screen size and scaling by 10000
                    // makes speed independent of resolution. For example, a 19.2 px move on a 1920
                    // px wide screen gives x = -100.
                    Vector2 moveDir = -1.0f * ((Vector2)Input.mousePosition - touchStart);
                    moveDir.x /= Screen.width;
                    moveDir.y /= Screen.height;
                    moveDir *= 10000.0f;

                    mapCamMovement.dir = new Vector3(moveDir.x, 0.0f, moveDir.y);
                    // Magnitude is read before normalizing, so speed carries the drag size and dir
                    // holds only the heading. A zero drag leaves dir at zero and speed at 0.
                    float scalar = mapCamMovement.dir.magnitude;
                    mapCamMovement.dir.Normalize();
                    mapCamMovement.speed = scalar * mapMoveSpeed; 

                    touchStart = Input.mousePosition;
                }
            }
        }
    }

    private bool IsCameraInOriginalConfineBounds()
    {
        if (!Contexts.sharedInstance.world.hasMapUIWorldSceneController)
        {
            return false;
        }

        Vector3[] mapCamFrustumCorners = MapHelper.GetMapCameraAdjustedFrustum();

        foreach(Vector3 cornerPt in mapCamFrustumCorners)
        {
            if (!IsPointInConfineBoundsXZ(cornerPt))
            {
                return false;
            }
        }

        return true;
    }

    private bool IsPointInConfineBoundsXZ(Vector3 queryPt)
    {
        MapUIWorldSceneController sceneController = Contexts.sharedInstance.world.mapUIWorldSceneController.value;
        Vector3 maxBounds = sceneController.originalConfineBoundsMaxExtendWorld;
        Vector3 minBounds = sceneController.originalConfineBoundsMinExtendWorld;

        if (queryPt.x <= maxBounds.x && queryPt.z <= maxBounds.z
            && queryPt.x >= minBounds.x && queryPt.z >= minBounds.z)
        {
            return true;
        }

        return false;
    }

    protected override bool Filter(GUIEntity entity)
    {
        if (!Contexts.sharedInstance.view.hasMapCamera)
        {
            return false;
        }

        if (!entity.uICommand.isMouseInput)
        {
            return false;
        }

        if (Contexts.sharedInstance.world.sceneControllerEntity == null)
        {
            return false;
        }

        // A scene controller entity whose value is null passes this check; only a loaded
        // non-overworld scene is rejected.
        if (Contexts.sharedInstance.world.sceneController.value != null && !Contexts.sharedInstance.world.sceneController.value.sceneData.isOverworld)
        {
            return false;
        }

        var mapCamera =
            Contexts.sharedInstance.view.mapCameraEntity.camera.value;

        return mapCamera.enabled && mapCamera.gameObject.activeInHierarchy
            && Contexts.sharedInstance.gUI.mapPanel.value.inFocus;
    }

    protected override ICollector<GUIEntity> GetTrigger(IContext<GUIEntity> context)
    {
        // Collects every entity that gains or replaces UICommand; Filter narrows these to mouse
        // input.
        return context.CreateCollector(GUIMatcher.AnyOf(GUIMatcher.UICommand));
    }
}
