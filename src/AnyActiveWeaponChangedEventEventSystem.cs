/*
 * Notifies every registered global listener whenever an ActiveWeaponChangedEvent component is
 * added to a game entity, passing the event entity along with the component's owner and weapon.
 * The base reactive system gathers entities through GetTrigger, drops those that fail Filter, and
 * hands the rest to Execute.
 */
using Entitas;
using Entitas.CodeGeneration.Attributes;
using System.Collections.Generic;

public sealed class AnyActiveWeaponChangedEventEventSystem : ReactiveSystem<GameEntity> {

    readonly IGroup<GameEntity> _listeners;
    readonly List<GameEntity> _entityBuffer;
    readonly List<IAnyActiveWeaponChangedEventListener> _listenerBuffer;

    public AnyActiveWeaponChangedEventEventSystem(Contexts contexts) : base(contexts.game) {
        _listeners = contexts.game.GetGroup(GameMatcher.AnyActiveWeaponChangedEventListener);
        _entityBuffer = new List<GameEntity>();
        _listenerBuffer = new List<IAnyActiveWeaponChangedEventListener>();
    }

    protected override ICollector<GameEntity> GetTrigger(IContext<GameEntity> context) {
        return context.CreateCollector(GameMatcher.ActiveWeaponChangedEvent.Added());
    }

    protected override bool Filter(GameEntity entity) {
        return entity.hasActiveWeaponChangedEvent;
    }

    protected override void Execute(List<GameEntity> entities) {
        foreach (var e in entities) {
            var component = e.activeWeaponChangedEvent;
            // Each event entity goes to every listener entity in the group. With 2 event entities
            // and 3 listener entities holding 2 listeners each, Execute makes 12 calls.
            foreach (var listenerEntity in _listeners.GetEntities(_entityBuffer)) {
                _listenerBuffer.Clear();
                _listenerBuffer.AddRange(listenerEntity.anyActiveWeaponChangedEventListener.value);
                foreach (var listener in _listenerBuffer) {
                    listener.OnAnyActiveWeaponChangedEvent(e, component.owner, component.weapon);
                }
            }
        }
    }
}
