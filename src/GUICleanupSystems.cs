/*
 * Bundles the two GUI cleanup systems, adding release removal before the destruction of Destroyed
 * entities.
 */
using Entitas;

public sealed class GUICleanupSystems : Feature {
    public GUICleanupSystems(Contexts contexts) {
        Add(new RemoveUICommandReleasedGUISystem(contexts));
        Add(new DestroyDestroyedGUISystem(contexts));
    }
}
