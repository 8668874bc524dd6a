/// <summary>
/// Groups the view event systems; the constructor adds one MapCameraZoomEventSystem, built from the
/// shared contexts.
/// </summary>
public sealed class ViewEventSystems : Feature {

    public ViewEventSystems(Contexts contexts) {
        Add(new MapCameraZoomEventSystem(contexts));
    }
}
