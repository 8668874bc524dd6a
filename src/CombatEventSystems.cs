/// <summary>
/// Bundles the combat event systems into one feature; they run in the order they are added.
/// </summary>
public sealed class CombatEventSystems : Feature {

    public CombatEventSystems(Contexts contexts) {
        Add(new AnyUpdatedManaEventEventSystem(contexts));
        Add(new CombatDestroyedEventSystem(contexts));
    }
}
