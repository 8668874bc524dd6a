/*
 * Notifies an entity's PlayerIdRemoved listeners when its PlayerId component is removed from a
 * game entity; the callback gets only the entity, since the value no longer exists.
 */
using System.Collections.Generic;
using Entitas;

public sealed class PlayerIdRemovedEventSystem : ReactiveSystem<GameEntity> {

    private readonly List<IPlayerIdRemovedListener> _listenerBuffer;

    public PlayerIdRemovedEventSystem(Contexts contexts) : base(contexts.game) {
        _listenerBuffer = new List<IPlayerIdRemovedListener>();
    }

    protected override ICollector<GameEntity> GetTrigger(IContext<GameEntity> context) {
        return context.CreateCollector(GameMatcher.PlayerId.Removed());
    }

    protected override bool Filter(GameEntity entity) {
        // Requiring PlayerId to be absent skips an entity that got the component back between its
        // removal and this run, so listeners never hear of a removal that has already been undone.
        return !entity.hasPlayerId && entity.hasPlayerIdRemovedListener;
    }

    protected override void Execute(List<GameEntity> entities) {
        foreach (var e in entities) {
            _listenerBuffer.Clear();
            // Iterating a copy lets listeners subscribe or unsubscribe inside OnPlayerIdRemoved
            // without changing the list being looped over.
            _listenerBuffer.AddRange(e.playerIdRemovedListener.value);
            foreach (var listener in _listenerBuffer) {
                listener.OnPlayerIdRemoved(e);
            }
        }
    }
}
