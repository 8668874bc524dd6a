/*
 * Calls the listeners attached to a combat entity once that entity gains the Destroyed flag,
 * passing the entity itself. Filter rechecks both the flag and the listener component at execution
 * time.
 */
using Entitas;
using Entitas.CodeGeneration.Attributes;
using System.Collections.Generic;

public sealed class CombatDestroyedEventSystem : ReactiveSystem<CombatEntity> {

    readonly List<ICombatDestroyedListener> _listenerBuffer;

    public CombatDestroyedEventSystem(Contexts contexts) : base(contexts.combat) {
        _listenerBuffer = new List<ICombatDestroyedListener>();
    }

    protected override ICollector<CombatEntity> GetTrigger(IContext<CombatEntity> context) {
        return context.CreateCollector(CombatMatcher.Destroyed.Added());
    }

    protected override bool Filter(CombatEntity entity) {
        return entity.isDestroyed && entity.hasCombatDestroyedListener;
    }

    protected override void Execute(List<CombatEntity> entities) {
        foreach (var e in entities) {
            _listenerBuffer.Clear();
            // Copying into the shared buffer means a listener that changes this entity's listener
            // collection during OnDestroyed doesn't affect the running loop.
            _listenerBuffer.AddRange(e.combatDestroyedListener.value);
            foreach (var listener in _listenerBuffer) {
                    listener.OnDestroyed(e);
            }
        }
    }
}
