/*
 * Counterpart to the ShipEnterBlocked added event: notifies every global listener when the
 * ShipEnterBlocked flag is removed from a game entity. The collector watches for removal instead
 * of addition. The rest of the flow, a group snapshot followed by a per-listener-entity copy,
 * matches the added case.
 */
using Entitas;
using Entitas.CodeGeneration.Attributes;
using System.Collections.Generic;

public sealed class AnyShipEnterBlockedRemovedEventSystem : ReactiveSystem<GameEntity> {

    readonly IGroup<GameEntity> _listeners;
    readonly List<GameEntity> _entityBuffer;
    readonly List<IAnyShipEnterBlockedRemovedListener> _listenerBuffer;

    public AnyShipEnterBlockedRemovedEventSystem(Contexts contexts) : base(contexts.game) {
        _listeners = contexts.game.GetGroup(GameMatcher.AnyShipEnterBlockedRemovedListener);
        _entityBuffer = new List<GameEntity>();
        _listenerBuffer = new List<IAnyShipEnterBlockedRemovedListener>();
    }

    protected override ICollector<GameEntity> GetTrigger(IContext<GameEntity> context) {
        return context.CreateCollector(GameMatcher.ShipEnterBlocked.Removed());
    }

    protected override bool Filter(GameEntity entity) {
        // Inverted check: if the flag was set again before Execute, the entity is dropped and no
        // removal is reported.
        return !entity.isShipEnterBlocked;
    }

    protected override void Execute(List<GameEntity> entities) {
        foreach (var e in entities) {
            foreach (var listenerEntity in _listeners.GetEntities(_entityBuffer)) {
                _listenerBuffer.Clear();
                _listenerBuffer.AddRange(listenerEntity.anyShipEnterBlockedRemovedListener.value);
                foreach (var listener in _listenerBuffer) {
                    listener.OnAnyShipEnterBlockedRemoved(e);
                }
            }
        }
    }
}
