/*
 * At cleanup, removes the UICommandReleased component from every GUI entity in its group, so the
 * component lasts at most one cycle, while the entities themselves stay alive.
 */
using System.Collections.Generic;
using Entitas;

public sealed class RemoveUICommandReleasedGUISystem : ICleanupSystem {
    readonly IGroup<GUIEntity> _group;
    readonly List<GUIEntity> _buffer = new List<GUIEntity>();

    public RemoveUICommandReleasedGUISystem(Contexts contexts) {
        _group = contexts.gUI.GetGroup(GUIMatcher.UICommandReleased);
    }

    public void Cleanup() {
        foreach (var e in _group.GetEntities(_buffer)) {
            e.RemoveUICommandReleased();
        }
    }
}
