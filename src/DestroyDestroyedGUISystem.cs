/*
 * At cleanup, destroys every GUI entity in the Destroyed group, looping over entities copied into
 * a reused list rather than over the live group.
 */
using System.Collections.Generic;
using Entitas;

public sealed class DestroyDestroyedGUISystem : ICleanupSystem {
    readonly IGroup<GUIEntity> _group;
    readonly List<GUIEntity> _buffer = new List<GUIEntity>();

    public DestroyDestroyedGUISystem(Contexts contexts) {
        _group = contexts.gUI.GetGroup(GUIMatcher.Destroyed);
    }

    public void Cleanup() {
        foreach (var e in _group.GetEntities(_buffer)) {
            e.Destroy();
        }
    }
}
