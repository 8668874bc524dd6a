/*
 * Each cleanup pass clears the NotEnoughGunAmmoEvent flag on every game entity that has it while
 * keeping the entity alive; clearing drops it from the group, hence the buffered snapshot.
 */
using System.Collections.Generic;
using Entitas;

public sealed class RemoveNotEnoughGunAmmoEventGameSystem : ICleanupSystem {
    readonly IGroup<GameEntity> _group;
    readonly List<GameEntity> _buffer = new List<GameEntity>();
    public RemoveNotEnoughGunAmmoEventGameSystem(Contexts contexts) {
        _group = contexts.game.GetGroup(GameMatcher.NotEnoughGunAmmoEvent);
    }
    public void Cleanup() {
        foreach (var e in _group.GetEntities(_buffer)) {
            e.isNotEnoughGunAmmoEvent = false;
        }
    }
}
