public sealed class DestroyNotEnoughManaEventCombatSystem : Entitas.ICleanupSystem {

    readonly Entitas.IGroup<CombatEntity> _group;
    readonly System.Collections.Generic.List<CombatEntity> _buffer = new System.Collections.Generic.List<CombatEntity>();

    public DestroyNotEnoughManaEventCombatSystem(Contexts contexts) {
        _group = contexts.combat.GetGroup(CombatMatcher.NotEnoughManaEvent);
    }

    public void Cleanup() {
        // Copies the group into the buffer first, since each Destroy shrinks the group during the
        // loop.
        foreach (var entity in _group.GetEntities(_buffer)) {
            entity.Destroy();
        }
    }
}
