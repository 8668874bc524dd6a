/*
 * Each cleanup pass destroys every framework entity that the group built from the Destroyed
 * matcher currently holds.
 */
using Entitas;
using System.Collections.Generic;

public sealed class DestroyDestroyedFrameworkSystem : ICleanupSystem {

    readonly IGroup<FrameworkEntity> _group;
    readonly List<FrameworkEntity> _buffer = new List<FrameworkEntity>();

    public DestroyDestroyedFrameworkSystem(Contexts contexts) {
        _group = contexts.framework.GetGroup(FrameworkMatcher.Destroyed);
    }

    public void Cleanup() {
        // The matches are copied into the reused buffer first, so destroying entities, which
        // removes them from the group, does not change the list being iterated.
        foreach (var e in _group.GetEntities(_buffer)) {
            e.Destroy();
        }
    }
}
