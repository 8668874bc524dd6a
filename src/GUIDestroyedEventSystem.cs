/*
 * Fires OnDestroyed for every listener attached to a GUI entity when that entity is flagged
 * Destroyed.
 */
using Entitas;
using Entitas.CodeGeneration.Attributes;
using System.Collections.Generic;

public sealed class GUIDestroyedEventSystem : ReactiveSystem<GUIEntity> {

    readonly List<IGUIDestroyedListener> _listenerBuffer;

    public GUIDestroyedEventSystem(Contexts contexts) : base(contexts.gUI) {
        _listenerBuffer = new List<IGUIDestroyedListener>();
    }

    protected override ICollector<GUIEntity> GetTrigger(IContext<GUIEntity> context) {
        return context.CreateCollector(GUIMatcher.Destroyed.Added());
    }

    protected override bool Filter(GUIEntity entity) {
        // This is checked at execution time rather than collection time, so an entity whose flag
        // or GUIDestroyedListener component was removed in between is left out.
        return entity.isDestroyed && entity.hasGUIDestroyedListener;
    }

    protected override void Execute(List<GUIEntity> entities) {
        foreach (var e in entities) {
            _listenerBuffer.Clear();
            _listenerBuffer.AddRange(e.gUIDestroyedListener.value);
            foreach (var listener in _listenerBuffer) {
                    listener.OnDestroyed(e);
            }
        }
    }
}
