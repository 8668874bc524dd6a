public sealed class InputEventSystems : Feature {

    /// <summary>
    /// Runs the input event systems in the order they are added.
    /// </summary>
    public InputEventSystems(Contexts contexts) {
        Add(new AnyInputSystemTypeEventSystem(contexts));
        Add(new InputDestroyedEventSystem(contexts));
        Add(new InputStackEventSystem(contexts));
    }
}
