/*
 * Reports scene change status to listeners in the framework context: whenever a SceneChangeStatus
 * component is added to an entity, each listener on that entity receives the status value.
 */
using System.Collections.Generic;
using Entitas;

public sealed class SceneChangeStatusEventSystem : ReactiveSystem<FrameworkEntity> {

    private readonly List<ISceneChangeStatusListener> _listenerBuffer;

    public SceneChangeStatusEventSystem(Contexts contexts) : base(contexts.framework) {
        _listenerBuffer = new List<ISceneChangeStatusListener>();
    }

    protected override ICollector<FrameworkEntity> GetTrigger(IContext<FrameworkEntity> context) {
        return context.CreateCollector(FrameworkMatcher.SceneChangeStatus.Added());
    }

    protected override bool Filter(FrameworkEntity entity) {
        // An entity that no longer holds the status, or has no listener list, when the system runs
        // is dropped here rather than notified.
        return entity.hasSceneChangeStatus && entity.hasSceneChangeStatusListener;
    }

    protected override void Execute(List<FrameworkEntity> entities) {
        foreach (var e in entities) {
            var component = e.sceneChangeStatus;
            _listenerBuffer.Clear();
            // Listeners are taken from a copy, so one that unsubscribes while handling a status
            // change does not break the iteration or cause another listener to be skipped.
            _listenerBuffer.AddRange(e.sceneChangeStatusListener.value);
            foreach (var listener in _listenerBuffer) {
                listener.OnSceneChangeStatus(e, component.status);
            }
        }
    }
}
