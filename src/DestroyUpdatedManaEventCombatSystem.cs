public sealed class DestroyUpdatedManaEventCombatSystem : Entitas.ICleanupSystem {

    readonly Entitas.IGroup<CombatEntity> _group;
    readonly System.Collections.Generic.List<CombatEntity> _buffer = new System.Collections.Generic.List<CombatEntity>();

    public DestroyUpdatedManaEventCombatSystem(Contexts contexts) {
        _group = contexts.combat.GetGroup(CombatMatcher.UpdatedManaEvent);
    }

    public void Cleanup() {
        // The buffer keeps enumeration stable while entities leave the group as they are
        // destroyed.
        foreach (var entity in _group.GetEntities(_buffer)) {
            entity.Destroy();
        }
    }
}
