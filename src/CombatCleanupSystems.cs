/*
 * Groups the combat cleanup systems into one Feature, which runs them in the order they are added.
 */
using Entitas;
public sealed class CombatCleanupSystems : Feature {
    public CombatCleanupSystems(Contexts contexts) {
        Add(new DestroyUpdatedManaEventCombatSystem(contexts));
        Add(new DestroyNotEnoughManaEventCombatSystem(contexts));
        Add(new DestroyDestroyedCombatSystem(contexts));
    }
}
