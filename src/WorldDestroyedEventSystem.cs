/*
 * Notifies an entity's listeners when the Destroyed flag is set on it in the world context; the
 * flag has no data, so each listener gets only the entity.
 */
using System.Collections.Generic;
using Entitas;

public sealed class WorldDestroyedEventSystem : ReactiveSystem<WorldEntity> {

    private readonly List<IWorldDestroyedListener> _listenerBuffer;

    public WorldDestroyedEventSystem(Contexts contexts) : base(contexts.world) {
        _listenerBuffer = new List<IWorldDestroyedListener>();
    }

    protected override ICollector<WorldEntity> GetTrigger(IContext<WorldEntity> context) {
        return context.CreateCollector(WorldMatcher.Destroyed.Added());
    }

    protected override bool Filter(WorldEntity entity) {
        // Destroyed is a flag, so this checks isDestroyed rather than a has property, skipping
        // entities whose flag was cleared before Execute ran.
        return entity.isDestroyed && entity.hasWorldDestroyedListener;
    }

    protected override void Execute(List<WorldEntity> entities) {
        foreach (var e in entities) {
            _listenerBuffer.Clear();
            // Listeners run from a copy, so a listener can unsubscribe while reacting to
            // destruction without breaking the loop.
            _listenerBuffer.AddRange(e.worldDestroyedListener.value);
            foreach (var listener in _listenerBuffer) {
                listener.OnDestroyed(e);
            }
        }
    }
}
