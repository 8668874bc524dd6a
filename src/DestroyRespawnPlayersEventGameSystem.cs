/*
 * Each cleanup pass destroys every game entity holding RespawnPlayersEvent, iterating a buffered
 * snapshot because destroying an entity also removes it from the group.
 */
using System.Collections.Generic;
using Entitas;

public sealed class DestroyRespawnPlayersEventGameSystem : ICleanupSystem {
    readonly IGroup<GameEntity> _group;
    readonly List<GameEntity> _buffer = new List<GameEntity>();
    public DestroyRespawnPlayersEventGameSystem(Contexts contexts) {
        _group = contexts.game.GetGroup(GameMatcher.RespawnPlayersEvent);
    }
    public void Cleanup() {
        foreach (var e in _group.GetEntities(_buffer)) {
            e.Destroy();
        }
    }
}
