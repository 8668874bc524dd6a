/*
 * Forwards the Destroyed flag on a gameState entity to the listeners kept in that entity's
 * GameStateDestroyedListener component. Collection happens when the flag is added, and
 * notification happens later in Execute, after Filter has rechecked the entity.
 */
using Entitas;
using Entitas.CodeGeneration.Attributes;
using System.Collections.Generic;

public sealed class GameStateDestroyedEventSystem : ReactiveSystem<GameStateEntity> {

    readonly List<IGameStateDestroyedListener> _listenerBuffer;

    public GameStateDestroyedEventSystem(Contexts contexts) : base(contexts.gameState) {
        _listenerBuffer = new List<IGameStateDestroyedListener>();
    }

    protected override ICollector<GameStateEntity> GetTrigger(IContext<GameStateEntity> context) {
        return context.CreateCollector(GameStateMatcher.Destroyed.Added());
    }

    protected override bool Filter(GameStateEntity entity) {
        // Both conditions are required: a destroyed entity with no listener component yields no
        // callback.
        return entity.isDestroyed && entity.hasGameStateDestroyedListener;
    }

    protected override void Execute(List<GameStateEntity> entities) {
        foreach (var e in entities) {
            _listenerBuffer.Clear();
            _listenerBuffer.AddRange(e.gameStateDestroyedListener.value);
            foreach (var listener in _listenerBuffer) {
                    listener.OnDestroyed(e);
            }
        }
    }
}
