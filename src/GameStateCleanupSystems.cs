/// <summary>
/// An Entitas feature that groups one cleanup system, DestroyDestroyedGameStateSystem, built from
/// the given contexts.
/// </summary>
public sealed class GameStateCleanupSystems : Feature {
    public GameStateCleanupSystems (Contexts contexts) {
        Add(new DestroyDestroyedGameStateSystem(contexts));
    }
}
