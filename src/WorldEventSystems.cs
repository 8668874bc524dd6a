/// <summary>
/// Groups the world event systems; the constructor adds one WorldDestroyedEventSystem, built from
/// the shared contexts.
/// </summary>
public sealed class WorldEventSystems : Feature {

    public WorldEventSystems(Contexts contexts) {
        Add(new WorldDestroyedEventSystem(contexts));
    }
}
