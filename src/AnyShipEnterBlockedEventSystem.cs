/*
 * Calls every global ShipEnterBlocked listener when the ShipEnterBlocked flag is set on a game
 * entity, passing only that entity because the flag carries no data. Listener entities come from a
 * group fetched once in the constructor and are copied into _entityBuffer on each pass.
 */
using Entitas;
using Entitas.CodeGeneration.Attributes;
using System.Collections.Generic;

public sealed class AnyShipEnterBlockedEventSystem : ReactiveSystem<GameEntity> {

    readonly IGroup<GameEntity> _listeners;
    readonly List<GameEntity> _entityBuffer;
    readonly List<IAnyShipEnterBlockedListener> _listenerBuffer;

    public AnyShipEnterBlockedEventSystem(Contexts contexts) : base(contexts.game) {
        _listeners = contexts.game.GetGroup(GameMatcher.AnyShipEnterBlockedListener);
        _entityBuffer = new List<GameEntity>();
        _listenerBuffer = new List<IAnyShipEnterBlockedListener>();
    }

    protected override ICollector<GameEntity> GetTrigger(IContext<GameEntity> context) {
        return context.CreateCollector(GameMatcher.ShipEnterBlocked.Added());
    }

    protected override bool Filter(GameEntity entity) {
        // The flag may have been cleared after the entity was collected, so only entities still
        // marked ShipEnterBlocked are reported.
        return entity.isShipEnterBlocked;
    }

    protected override void Execute(List<GameEntity> entities) {
        foreach (var e in entities) {
            foreach (var listenerEntity in _listeners.GetEntities(_entityBuffer)) {
                _listenerBuffer.Clear();
                _listenerBuffer.AddRange(listenerEntity.anyShipEnterBlockedListener.value);
                foreach (var listener in _listenerBuffer) {
                    listener.OnAnyShipEnterBlocked(e);
                }
            }
        }
    }
}
