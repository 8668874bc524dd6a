/*
 * Runs once per batch of framework entities that gained the Destroyed flag and calls OnDestroyed
 * on each listener stored on the entity itself. The listener buffer is a single field reused
 * across entities and batches, and it is cleared before each entity's listeners are added.
 */
using Entitas;
using Entitas.CodeGeneration.Attributes;
using System.Collections.Generic;

public sealed class FrameworkDestroyedEventSystem : ReactiveSystem<FrameworkEntity> {

    readonly List<IFrameworkDestroyedListener> _listenerBuffer;

    public FrameworkDestroyedEventSystem(Contexts contexts) : base(contexts.framework) {
        _listenerBuffer = new List<IFrameworkDestroyedListener>();
    }

    protected override ICollector<FrameworkEntity> GetTrigger(IContext<FrameworkEntity> context) {
        return context.CreateCollector(FrameworkMatcher.Destroyed.Added());
    }

    protected override bool Filter(FrameworkEntity entity) {
        // Both the flag and the listener component must still be present when Execute runs.
        return entity.isDestroyed && entity.hasFrameworkDestroyedListener;
    }

    protected override void Execute(List<FrameworkEntity> entities) {
        foreach (var e in entities) {
            _listenerBuffer.Clear();
            _listenerBuffer.AddRange(e.frameworkDestroyedListener.value);
            foreach (var listener in _listenerBuffer) {
                    listener.OnDestroyed(e);
            }
        }
    }
}
