/*
 * Draws and turns an on-screen arrow that points toward the world map marker with index 0. Execute
 * does nothing. The work runs from a Cinemachine camera-updated listener that the constructor
 * registers, so the arrow is recomputed after each camera update while playing. For each indicator
 * entity, it checks the marker, remembers the last valid world position, and turns that position
 * into a clamped canvas position and an angle with the static helper. It then pushes the position,
 * rotation and visibility state to the view. The arrow shows only when the marker is valid and
 * lies outside the viewport margin.
 */
using DG.Tweening;
using ProjectStar;
using Cinemachine;
using Entitas;
using UnityEngine;
using BehaviorDesigner.Runtime;

public class MapMarkerWorldScreenEdgeIndicatorHandler : IExecuteSystem {
    
    readonly GUIContext gUIContext;
    readonly IGroup<GUIEntity> entities;
    /// <summary>
    /// Written only while ValidateShowState passes. While the marker is invalid, the arrow keeps
    /// using this stored position, which is Vector3.zero before the first valid frame.
    /// </summary>
    Vector3 lastValidMapMarkerWorldPos;
        
    public MapMarkerWorldScreenEdgeIndicatorHandler(Contexts contexts) {
        gUIContext = contexts.gUI;
        entities = gUIContext.GetGroup(GUIMatcher.MapMarkerWorldScreenEdgeIndicator);
        
        // No matching removal of this listener exists in this class.
        CinemachineCore.CameraUpdatedEvent.AddListener(OnCameraUpdated);
    }
    
    /// <summary>
    /// Does nothing. The arrow is updated from OnCameraUpdated instead, after the camera has moved.
    /// </summary>
    public void Execute() {
    }

    void UpdateMapMarkerWorldScreenEdgeIndicatorTransform() {
        foreach (var entity in entities) {
            // The marker is looked up by world index 0 on every pass. If it or its transform is
            // missing, the return ends the whole loop, so no indicator entity is updated this
            // time.
            var mapMarkerEntity = Contexts.sharedInstance.game.GetEntityWithMapMarkerWorldIndex(0);
            if (mapMarkerEntity == null || mapMarkerEntity.transform == null) {
                return;
            }

            var isPositionValid = ValidateShowState(mapMarkerEntity);
            var worldPos = mapMarkerEntity.transform.value.position;
            
            // save last valid target
            if (isPositionValid) {
                lastValidMapMarkerWorldPos = worldPos;
            }
            else {
                worldPos = lastValidMapMarkerWorldPos;
            }
            
            // With 0.96 and 0.91, the viewport window is 0.04–0.96 horizontally and 0.09–0.91
            // vertically. The same values serve for both the out-of-screen test and the clamp, so
            // an out-of-screen arrow sits on the threshold border.
            const float viewPortBufferParamX = 0.96f;
            const float viewPortBufferParamY = 0.91f;
            const float inScreenBufferParamX = 0.96f;
            const float inScreenBufferParamY = 0.91f;

            WorldPosToCanvasSpaceScreenEdgeIndicator(viewPortBufferParamX, viewPortBufferParamY, inScreenBufferParamX, inScreenBufferParamY, worldPos, out bool isOutOfScreen, out float angleDeg, out Vector2 screenPos);
            var mapScreenEdgeView = entity.mapMarkerWorldScreenEdgeIndicator.value;
            
            // update arrow position and rotation according to outOfScreen value
            mapScreenEdgeView.UpdateArrowAnchorPosition(screenPos);
            mapScreenEdgeView.UpdateArrowRotation(angleDeg);
            
            // Inside the margin the arrow is hidden. An invalid marker forces Hidden, even though
            // position and rotation were still updated above.
            ScreenEdgeIndicator.ArrowIndicationState arrowState = isOutOfScreen ? ScreenEdgeIndicator.ArrowIndicationState.OutOfScreen : ScreenEdgeIndicator.ArrowIndicationState.Hidden;
            if (!isPositionValid) {
                arrowState = ScreenEdgeIndicator.ArrowIndicationState.Hidden;
            }
            
            mapScreenEdgeView.UpdateEdgeArrowState(arrowState);
        }
    }

    /// <summary>
    /// Outputs three values: whether the point lies outside the viewport window set by the view
    /// buffer params; an anchor position in canvas space, clamped by the in-screen params; and an
    /// angle in degrees within the camera target group's local XZ plane. It reads the HUD canvas,
    /// the main camera and the camera root from the shared contexts, so all of them must exist.
    /// </summary>
    public static void WorldPosToCanvasSpaceScreenEdgeIndicator(float viewPortBufferParamX, float viewPortBufferParamY, float inScreenBufferParamX, float inScreenBufferParamY, Vector3 worldPos, out bool outOfScreen, out float angleDeg, out Vector2 screenPos) {
        var uiCanvasRectTrans = Contexts.sharedInstance.gUI.playerHUD.value.canvasRectTransform;
        var camMain = Contexts.sharedInstance.view.mainCameraEntity.camera.value;
        
        // do not world pos through camera if the object is behind
        if (worldPos.z < camMain.transform.position.z) {
            // This compares world z values, not depth along the camera's forward axis. A point
            // with smaller z is moved to camera z plus the near clip distance before projecting.
            worldPos.z = camMain.transform.position.z + camMain.nearClipPlane;
        }
        
        // get the out of screen value first
        // the offsets are inverted
        var minPos = new Vector2(1f - viewPortBufferParamX, 1f - viewPortBufferParamY);
        var maxPos = new Vector2(viewPortBufferParamX, viewPortBufferParamY);
        var viewportPos = camMain.WorldToViewportPoint(worldPos); // bottom left is 0
            
        outOfScreen = false;
            
        // The bounds count as outside. For example, a viewport x of exactly 0.96 sets outOfScreen.
        if (viewportPos.x <= minPos.x || viewportPos.x >= maxPos.x 
                                      || viewportPos.y <= minPos.y || viewportPos.y >= maxPos.y) {
            outOfScreen = true;
        }
            
        // clamp target pos to screen
        viewportPos.x = Mathf.Clamp(viewportPos.x, 1f - inScreenBufferParamX, inScreenBufferParamX);
        viewportPos.y = Mathf.Clamp(viewportPos.y, 1f - inScreenBufferParamY, inScreenBufferParamY);
        
        // clamped screenpos for screenedge indicator
        screenPos = new Vector2(viewportPos.x * uiCanvasRectTrans.sizeDelta.x - uiCanvasRectTrans.sizeDelta.x * 0.5f, viewportPos.y * uiCanvasRectTrans.sizeDelta.y - uiCanvasRectTrans.sizeDelta.y * 0.5f);
        
        // The marker is taken into the target group's local space. Atan2(z, x) gives 0° along
        // local +x and 90° along local +z, and the y component plays no part.
        var dir = Contexts.sharedInstance.view.cameraRoot.value.targetGroup.transform.InverseTransformPoint(worldPos);
        var angle = Mathf.Atan2(dir.z, dir.x);
        angleDeg = Mathf.Rad2Deg * angle;
    }
    
    /// <summary>
    /// Returns false when a scene controller exists whose scene data is not overworld, or when the
    /// marker entity is inactive. With no scene controller, only the inactive check applies.
    /// </summary>
    bool ValidateShowState(GameEntity mapMarkerWorldEntity) {
        if (Contexts.sharedInstance.world.hasSceneController && Contexts.sharedInstance.world.sceneController.value != null && !Contexts.sharedInstance.world.sceneController.value.sceneData.isOverworld) {
            return false;
        }
        
        if (mapMarkerWorldEntity.isInactive) {
            return false;
        }

        return true;
    }

    void OnCameraUpdated(CinemachineBrain brain) {
        // Limits the Cinemachine callback to play mode.
        if (Application.isPlaying) {
            UpdateMapMarkerWorldScreenEdgeIndicatorTransform();
        }
    }
}
