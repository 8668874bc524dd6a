/*
 * Broadcasts each newly added InputSystemType value on an input entity to all listeners held by
 * entities in the AnyInputSystemTypeListener group. The collector gathers an entity when the
 * component is added, but Filter runs later at execution time, so an entity whose component was
 * removed in between is skipped.
 */
using Entitas;
using Entitas.CodeGeneration.Attributes;
using System.Collections.Generic;

public sealed class AnyInputSystemTypeEventSystem : ReactiveSystem<InputEntity> {

    readonly IGroup<InputEntity> _listeners;
    readonly List<InputEntity> _entityBuffer;
    readonly List<IAnyInputSystemTypeListener> _listenerBuffer;

    public AnyInputSystemTypeEventSystem(Contexts contexts) : base(contexts.input) {
        _listeners = contexts.input.GetGroup(InputMatcher.AnyInputSystemTypeListener);
        _entityBuffer = new List<InputEntity>();
        _listenerBuffer = new List<IAnyInputSystemTypeListener>();
    }

    protected override ICollector<InputEntity> GetTrigger(IContext<InputEntity> context) {
        return context.CreateCollector(InputMatcher.InputSystemType.Added());
    }

    protected override bool Filter(InputEntity entity) {
        return entity.hasInputSystemType;
    }

    protected override void Execute(List<InputEntity> entities) {
        foreach (var e in entities) {
            var component = e.inputSystemType;
            foreach (var listenerEntity in _listeners.GetEntities(_entityBuffer)) {
                _listenerBuffer.Clear();
                // Listeners are copied into a reused buffer first, so changes to the component's
                // listener collection during a callback don't disturb this loop.
                _listenerBuffer.AddRange(listenerEntity.anyInputSystemTypeListener.value);
                foreach (var listener in _listenerBuffer) {
                    listener.OnAnyInputSystemType(e, component.value);
                }
            }
        }
    }
}
