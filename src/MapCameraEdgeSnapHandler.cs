/*
 * Reshapes the map camera's confiner each frame from UI commands. A mouse release animates the box
 * back to the current zoom tier, and in touch mode the box is grown to include the follow target.
 */
using Entitas;
using UnityEngine;

public class MapCameraEdgeSnapHandler : IExecuteSystem
{
    Entitas.IGroup<GUIEntity> UICommandEntities;

    public MapCameraEdgeSnapHandler(Contexts contexts)
    {
        UICommandEntities = contexts.gUI.GetGroup(GUIMatcher.UICommand);
    }
    public void Execute()
    {
        if (!Contexts.sharedInstance.view.hasMapCamera)
        {
            return;
        }
        MapCameraBehaviour mapCamBeh = Contexts.sharedInstance.view.mapCamera.value;

        // Acts once per UI command entity, so with several entities the same call repeats within
        // one frame.
        foreach (var e in UICommandEntities)
        {
            if (e.hasUICommandReleased && e.uICommandReleased.isMouseInput)
            {
                mapCamBeh.RefreshCinemachineConfinerBoundsCollider(true);
            }
            else if (Contexts.sharedInstance.gUI.mapInteractionMode.value == MapInteractionMode.Touch)
            {
                mapCamBeh.ExpandConfinerBoundsColliderForCameraFollowTarget();
            }
        }
    }
}
