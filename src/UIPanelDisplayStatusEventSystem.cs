/*
 * Reports panel visibility on GUI entities: each time a UIPanelDisplayStatus component is added,
 * the entity's listeners receive whether the panel is showing.
 */
using System.Collections.Generic;
using Entitas;

public sealed class UIPanelDisplayStatusEventSystem : ReactiveSystem<GUIEntity> {

    private readonly List<IUIPanelDisplayStatusListener> _listenerBuffer;

    public UIPanelDisplayStatusEventSystem(Contexts contexts) : base(contexts.gUI) {
        _listenerBuffer = new List<IUIPanelDisplayStatusListener>();
    }

    protected override ICollector<GUIEntity> GetTrigger(IContext<GUIEntity> context) {
        return context.CreateCollector(GUIMatcher.UIPanelDisplayStatus.Added());
    }

    protected override bool Filter(GUIEntity entity) {
        // Rechecking here skips an entity that lost its display status or its listener list after
        // being collected.
        return entity.hasUIPanelDisplayStatus && entity.hasUIPanelDisplayStatusListener;
    }

    protected override void Execute(List<GUIEntity> entities) {
        foreach (var e in entities) {
            var component = e.uIPanelDisplayStatus;
            _listenerBuffer.Clear();
            // Listeners are called from a copy of the entity's list, so a listener that subscribes
            // or unsubscribes while the panel shows or hides cannot disturb this loop.
            _listenerBuffer.AddRange(e.uIPanelDisplayStatusListener.value);
            foreach (var listener in _listenerBuffer) {
                listener.OnUIPanelDisplayStatus(e, component.isShowing);
            }
        }
    }
}
