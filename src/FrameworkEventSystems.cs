public sealed class FrameworkEventSystems : Feature {

    public FrameworkEventSystems(Contexts contexts) {
        // Systems run in the order added, so destroyed events run before scene change events.
        Add(new FrameworkDestroyedEventSystem(contexts));
        Add(new SceneChangeStatusEventSystem(contexts));
    }
}
