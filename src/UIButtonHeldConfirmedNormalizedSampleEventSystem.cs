/*
 * Passes a UIButtonHeldConfirmedNormalizedSample value to the listeners on a GUI entity each time
 * that component is added to the entity.
 */
using System.Collections.Generic;
using Entitas;

public sealed class UIButtonHeldConfirmedNormalizedSampleEventSystem : ReactiveSystem<GUIEntity> {

    private readonly List<IUIButtonHeldConfirmedNormalizedSampleListener> _listenerBuffer;

    public UIButtonHeldConfirmedNormalizedSampleEventSystem(Contexts contexts) : base(contexts.gUI) {
        _listenerBuffer = new List<IUIButtonHeldConfirmedNormalizedSampleListener>();
    }

    protected override ICollector<GUIEntity> GetTrigger(IContext<GUIEntity> context) {
        return context.CreateCollector(GUIMatcher.UIButtonHeldConfirmedNormalizedSample.Added());
    }

    protected override bool Filter(GUIEntity entity) {
        // Entities are gathered when the sample component is added but checked only here, so one
        // that lost the sample or its listener list before Execute is ignored.
        return entity.hasUIButtonHeldConfirmedNormalizedSample && entity.hasUIButtonHeldConfirmedNormalizedSampleListener;
    }

    protected override void Execute(List<GUIEntity> entities) {
        foreach (var e in entities) {
            // Read once, so all listeners of this entity get the value held by the same component
            // object.
            var component = e.uIButtonHeldConfirmedNormalizedSample;
            _listenerBuffer.Clear();
            // Copying the list into the reused buffer lets a listener unsubscribe during
            // OnUIButtonHeldConfirmedNormalizedSample while the others on this entity are still
            // called.
            _listenerBuffer.AddRange(e.uIButtonHeldConfirmedNormalizedSampleListener.value);
            foreach (var listener in _listenerBuffer) {
                listener.OnUIButtonHeldConfirmedNormalizedSample(e, component.value);
            }
        }
    }
}
