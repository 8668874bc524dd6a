/*
 * Destroys, in the cleanup phase, every combat entity that has the Destroyed component, using a
 * group built from CombatMatcher.Destroyed.
 */
using System.Collections.Generic;
using Entitas;

public sealed class DestroyDestroyedCombatSystem : ICleanupSystem {
    readonly IGroup<CombatEntity> _group;
    readonly List<CombatEntity> _buffer = new List<CombatEntity>();

    public DestroyDestroyedCombatSystem(Contexts contexts) {
        _group = contexts.combat.GetGroup(CombatMatcher.Destroyed);
    }

    public void Cleanup() {
        // Copying the group into the reusable buffer first lets Destroy remove entities from the
        // group without changing the collection being looped over.
        foreach (var e in _group.GetEntities(_buffer)) {
            e.Destroy();
        }
    }
}
