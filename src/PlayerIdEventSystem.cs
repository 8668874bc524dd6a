/*
 * Notifies the listeners attached to a game entity when that entity gains a PlayerId component,
 * passing them the new value.
 */
using System.Collections.Generic;
using Entitas;

public sealed class PlayerIdEventSystem : ReactiveSystem<GameEntity> {

    private readonly List<IPlayerIdListener> _listenerBuffer;

    public PlayerIdEventSystem(Contexts contexts) : base(contexts.game) {
        _listenerBuffer = new List<IPlayerIdListener>();
    }

    protected override ICollector<GameEntity> GetTrigger(IContext<GameEntity> context) {
        return context.CreateCollector(GameMatcher.PlayerId.Added());
    }

    /// <summary>
    /// Entities are collected when the component is added but filtered only when Execute runs, so
    /// one that has lost PlayerId or its listener list by then is skipped.
    /// </summary>
    protected override bool Filter(GameEntity entity) {
        return entity.hasPlayerId && entity.hasPlayerIdListener;
    }

    protected override void Execute(List<GameEntity> entities) {
        foreach (var e in entities) {
            var component = e.playerId;
            _listenerBuffer.Clear();
            // Listeners are copied into the reused buffer so one can remove itself during its
            // callback: with listeners [A, B], if A unsubscribes, B is still called and the loop
            // does not fail.
            _listenerBuffer.AddRange(e.playerIdListener.value);
            foreach (var listener in _listenerBuffer) {
                listener.OnPlayerId(e, component.value);
            }
        }
    }
}
