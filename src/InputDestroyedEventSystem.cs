/*
 * Calls the OnDestroyed listeners stored on an input entity once it has been flagged Destroyed,
 * passing the entity as the only argument.
 */
using Entitas;
using Entitas.CodeGeneration.Attributes;
using System.Collections.Generic;

public sealed class InputDestroyedEventSystem : ReactiveSystem<InputEntity> {

    readonly List<IInputDestroyedListener> _listenerBuffer;

    public InputDestroyedEventSystem(Contexts contexts) : base(contexts.input) {
        _listenerBuffer = new List<IInputDestroyedListener>();
    }

    protected override ICollector<InputEntity> GetTrigger(IContext<InputEntity> context) {
        return context.CreateCollector(InputMatcher.Destroyed.Added());
    }

    protected override bool Filter(InputEntity entity) {
        return entity.isDestroyed && entity.hasInputDestroyedListener;
    }

    protected override void Execute(List<InputEntity> entities) {
        foreach (var e in entities) {
            _listenerBuffer.Clear();
            // A copy of the listener collection is iterated, so changes made to the collection
            // inside a callback don't affect the current loop.
            _listenerBuffer.AddRange(e.inputDestroyedListener.value);
            foreach (var listener in _listenerBuffer) {
                    listener.OnDestroyed(e);
            }
        }
    }
}
