/*
 * Passes an input entity's InputStack value to the listeners held on that same entity each time
 * the InputStack component is added. Filter drops entities that lack either component by the time
 * Execute runs.
 */
using Entitas;
using Entitas.CodeGeneration.Attributes;
using System.Collections.Generic;

public sealed class InputStackEventSystem : ReactiveSystem<InputEntity> {

    readonly List<IInputStackListener> _listenerBuffer;

    public InputStackEventSystem(Contexts contexts) : base(contexts.input) {
        _listenerBuffer = new List<IInputStackListener>();
    }

    protected override ICollector<InputEntity> GetTrigger(IContext<InputEntity> context) {
        return context.CreateCollector(InputMatcher.InputStack.Added());
    }

    protected override bool Filter(InputEntity entity) {
        return entity.hasInputStack && entity.hasInputStackListener;
    }

    protected override void Execute(List<InputEntity> entities) {
        foreach (var e in entities) {
                var component = e.inputStack;
                _listenerBuffer.Clear();
                // Clearing before AddRange keeps listeners from one entity from leaking into the
                // next entity's loop.
                _listenerBuffer.AddRange(e.inputStackListener.value);
                foreach (var listener in _listenerBuffer) {
                    listener.OnInputStack(e, component.value);
                }
        }
    }
}
