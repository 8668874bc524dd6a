/*
 * Calls OnNotEnoughGunAmmoEvent on the listeners attached to a game entity when the
 * NotEnoughGunAmmoEvent flag is set on it. The flag carries no data, so the entity alone is
 * passed.
 */
using Entitas;
using Entitas.CodeGeneration.Attributes;
using System.Collections.Generic;

public sealed class NotEnoughGunAmmoEventEventSystem : ReactiveSystem<GameEntity> {

    readonly List<INotEnoughGunAmmoEventListener> _listenerBuffer;

    public NotEnoughGunAmmoEventEventSystem(Contexts contexts) : base(contexts.game) {
        _listenerBuffer = new List<INotEnoughGunAmmoEventListener>();
    }

    protected override ICollector<GameEntity> GetTrigger(IContext<GameEntity> context) {
        return context.CreateCollector(GameMatcher.NotEnoughGunAmmoEvent.Added());
    }

    protected override bool Filter(GameEntity entity) {
        // A flag set on an entity without a listener component, or a flag cleared before Execute,
        // produces no call.
        return entity.isNotEnoughGunAmmoEvent && entity.hasNotEnoughGunAmmoEventListener;
    }

    protected override void Execute(List<GameEntity> entities) {
        foreach (var e in entities) {
            _listenerBuffer.Clear();
            _listenerBuffer.AddRange(e.notEnoughGunAmmoEventListener.value);
            foreach (var listener in _listenerBuffer) {
                    listener.OnNotEnoughGunAmmoEvent(e);
            }
        }
    }
}
