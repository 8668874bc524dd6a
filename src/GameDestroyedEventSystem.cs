/*
 * Notifies a game entity's own listeners, through OnDestroyed, when that entity gains the
 * Destroyed flag. Listeners on other entities are not called.
 */
using Entitas;
using Entitas.CodeGeneration.Attributes;
using System.Collections.Generic;

public sealed class GameDestroyedEventSystem : ReactiveSystem<GameEntity> {

    readonly List<IGameDestroyedListener> _listenerBuffer;

    public GameDestroyedEventSystem(Contexts contexts) : base(contexts.game) {
        _listenerBuffer = new List<IGameDestroyedListener>();
    }

    protected override ICollector<GameEntity> GetTrigger(IContext<GameEntity> context) {
        return context.CreateCollector(GameMatcher.Destroyed.Added());
    }

    protected override bool Filter(GameEntity entity) {
        return entity.isDestroyed && entity.hasGameDestroyedListener;
    }

    protected override void Execute(List<GameEntity> entities) {
        foreach (var e in entities) {
            _listenerBuffer.Clear();
            // Listener entries are copied into _listenerBuffer, so a listener that removes itself
            // during its callback doesn't alter this iteration.
            _listenerBuffer.AddRange(e.gameDestroyedListener.value);
            foreach (var listener in _listenerBuffer) {
                    listener.OnDestroyed(e);
            }
        }
    }
}
