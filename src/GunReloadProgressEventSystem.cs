/*
 * Reports gun reload progress on a game entity to the listeners attached to that entity whenever a
 * GunReloadProgress component is added. Execute walks each collected entity, copies its listener
 * collection, then passes the entity and component.progress to every listener in turn.
 */
using Entitas;
using Entitas.CodeGeneration.Attributes;
using System.Collections.Generic;

public sealed class GunReloadProgressEventSystem : ReactiveSystem<GameEntity> {

    readonly List<IGunReloadProgressListener> _listenerBuffer;

    public GunReloadProgressEventSystem(Contexts contexts) : base(contexts.game) {
        _listenerBuffer = new List<IGunReloadProgressListener>();
    }

    protected override ICollector<GameEntity> GetTrigger(IContext<GameEntity> context) {
        return context.CreateCollector(GameMatcher.GunReloadProgress.Added());
    }

    protected override bool Filter(GameEntity entity) {
        // Entities that have progress but no listener component are collected yet never reach
        // Execute.
        return entity.hasGunReloadProgress && entity.hasGunReloadProgressListener;
    }

    protected override void Execute(List<GameEntity> entities) {
        foreach (var e in entities) {
                var component = e.gunReloadProgress;
                _listenerBuffer.Clear();
                _listenerBuffer.AddRange(e.gunReloadProgressListener.value);
                foreach (var listener in _listenerBuffer) {
                    listener.OnGunReloadProgress(e, component.progress);
                }
        }
    }
}
