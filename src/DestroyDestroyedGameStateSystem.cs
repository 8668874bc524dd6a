public sealed class DestroyDestroyedGameStateSystem : Entitas.ICleanupSystem {

    readonly Entitas.IGroup<GameStateEntity> _group;
    readonly System.Collections.Generic.List<GameStateEntity> _buffer = new System.Collections.Generic.List<GameStateEntity>();

    public DestroyDestroyedGameStateSystem(Contexts contexts) {
        _group = contexts.gameState.GetGroup(GameStateMatcher.Destroyed);
    }

    public void Cleanup() {
        // Iterates a buffered snapshot, because destroying an entity removes it from the group
        // being enumerated.
        foreach (var entity in _group.GetEntities(_buffer)) {
            entity.Destroy();
        }
    }
}
