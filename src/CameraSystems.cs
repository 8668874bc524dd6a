/*
 * Groups the camera and map-camera systems into one Entitas feature, which runs them in the order
 * added. Camera stack setup therefore comes first and the map edge-snap handler runs last in each
 * frame.
 */
using Entitas;

public class CameraSystems : Feature
{
    public CameraSystems(Contexts contexts)
    {
        Add(new InitializeCameraStacks(contexts));
        Add(new SetCameraSortMode(contexts));
        Add(new ProcessCameraShakeEvent(contexts));
        Add(new CameraZoneHandler(contexts));
        Add(new MapCameraColliderHandler(contexts));
        Add(new MapCameraTouchScrollHandler(contexts));
        Add(new MapCameraInputHandler(contexts));
        Add(new MapCameraZoomInputToggleHandler(contexts));
        Add(new MapCameraTransformUpdate(contexts));
        Add(new MapIconSelectionSnapHandler(contexts));
        Add(new MapCameraZoomTierHandler(contexts));
        Add(new MapCameraEdgeSnapHandler(contexts));
    }
}
