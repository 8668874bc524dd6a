/*
 * Sends gun ammo updates to listeners on game entities: when an UpdatedGunAmmo component is added,
 * each listener receives the previous value, the new value and the maximum.
 */
using System.Collections.Generic;
using Entitas;

public sealed class UpdatedGunAmmoEventSystem : ReactiveSystem<GameEntity> {

    private readonly List<IUpdatedGunAmmoListener> _listenerBuffer;

    public UpdatedGunAmmoEventSystem(Contexts contexts) : base(contexts.game) {
        _listenerBuffer = new List<IUpdatedGunAmmoListener>();
    }

    protected override ICollector<GameEntity> GetTrigger(IContext<GameEntity> context) {
        return context.CreateCollector(GameMatcher.UpdatedGunAmmo.Added());
    }

    protected override bool Filter(GameEntity entity) {
        // An entity that no longer holds the ammo update, or has no listener list, by execution
        // time gets no callback.
        return entity.hasUpdatedGunAmmo && entity.hasUpdatedGunAmmoListener;
    }

    protected override void Execute(List<GameEntity> entities) {
        foreach (var e in entities) {
            var component = e.updatedGunAmmo;
            _listenerBuffer.Clear();
            // Iterating a copy lets a listener remove itself from the entity while handling the
            // update; with listeners [A, B], B is still called if A unsubscribes.
            _listenerBuffer.AddRange(e.updatedGunAmmoListener.value);
            foreach (var listener in _listenerBuffer) {
                listener.OnUpdatedGunAmmo(e, component.prevValue, component.newValue, component.maxValue);
            }
        }
    }
}
