/*
 * Calls OnKilled on each listener attached to a game entity when that entity gains the Killed
 * flag. The flag carries no data, so the entity is the only argument.
 */
using Entitas;
using Entitas.CodeGeneration.Attributes;
using System.Collections.Generic;

public sealed class KilledEventSystem : ReactiveSystem<GameEntity> {

    readonly List<IKilledListener> _listenerBuffer;

    public KilledEventSystem(Contexts contexts) : base(contexts.game) {
        _listenerBuffer = new List<IKilledListener>();
    }

    protected override ICollector<GameEntity> GetTrigger(IContext<GameEntity> context) {
        return context.CreateCollector(GameMatcher.Killed.Added());
    }

    protected override bool Filter(GameEntity entity) {
        // This is rechecked at execution time, so a Killed flag cleared before Execute produces no
        // callback.
        return entity.isKilled && entity.hasKilledListener;
    }

    protected override void Execute(List<GameEntity> entities) {
        foreach (var e in entities) {
            _listenerBuffer.Clear();
            _listenerBuffer.AddRange(e.killedListener.value);
            foreach (var listener in _listenerBuffer) {
                    listener.OnKilled(e);
            }
        }
    }
}
