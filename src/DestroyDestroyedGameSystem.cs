/*
 * Each cleanup pass destroys every game entity flagged Destroyed, first copying the group into a
 * reused buffer so destruction cannot disturb the loop.
 */
using System.Collections.Generic;
using Entitas;

public sealed class DestroyDestroyedGameSystem : ICleanupSystem {
    readonly IGroup<GameEntity> _group;
    readonly List<GameEntity> _buffer = new List<GameEntity>();
    public DestroyDestroyedGameSystem(Contexts contexts) {
        _group = contexts.game.GetGroup(GameMatcher.Destroyed);
    }
    public void Cleanup() {
        foreach (var e in _group.GetEntities(_buffer)) {
            e.Destroy();
        }
    }
}
