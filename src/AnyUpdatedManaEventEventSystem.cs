/*
 * Reports mana changes on combat entities to every global listener, passing the event entity with
 * the previous and new values stored in its UpdatedManaEvent component. An event fires each time
 * the component is added, and each listener entity in the AnyUpdatedManaEventListener group
 * receives every event entity in the batch.
 */
using Entitas;
using Entitas.CodeGeneration.Attributes;
using System.Collections.Generic;

public sealed class AnyUpdatedManaEventEventSystem : ReactiveSystem<CombatEntity> {

    readonly IGroup<CombatEntity> _listeners;
    readonly List<CombatEntity> _entityBuffer;
    readonly List<IAnyUpdatedManaEventListener> _listenerBuffer;

    public AnyUpdatedManaEventEventSystem(Contexts contexts) : base(contexts.combat) {
        _listeners = contexts.combat.GetGroup(CombatMatcher.AnyUpdatedManaEventListener);
        _entityBuffer = new List<CombatEntity>();
        _listenerBuffer = new List<IAnyUpdatedManaEventListener>();
    }

    protected override ICollector<CombatEntity> GetTrigger(IContext<CombatEntity> context) {
        return context.CreateCollector(CombatMatcher.UpdatedManaEvent.Added());
    }

    protected override bool Filter(CombatEntity entity) {
        return entity.hasUpdatedManaEvent;
    }

    protected override void Execute(List<CombatEntity> entities) {
        foreach (var e in entities) {
            // The component is read once per event entity, and the same prevValue and newValue go
            // to every listener.
            var component = e.updatedManaEvent;
            foreach (var listenerEntity in _listeners.GetEntities(_entityBuffer)) {
                _listenerBuffer.Clear();
                _listenerBuffer.AddRange(listenerEntity.anyUpdatedManaEventListener.value);
                foreach (var listener in _listenerBuffer) {
                    listener.OnAnyUpdatedManaEvent(e, component.prevValue, component.newValue);
                }
            }
        }
    }
}
