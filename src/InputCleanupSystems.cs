/// <summary>
/// Runs two cleanup systems in order: InputStateCommand destruction first, then Destroyed.
/// </summary>
public sealed class InputCleanupSystems : Feature {

    public InputCleanupSystems(Contexts contexts) {
        Add(new DestroyInputStateCommandInputSystem(contexts));
        Add(new DestroyDestroyedInputSystem(contexts));
    }
}
