/*
 * Delivers the tab button of a UIInventoryTabLink component to the listeners on the same GUI
 * entity whenever that component is added.
 */
using System.Collections.Generic;
using Entitas;

public sealed class UIInventoryTabLinkEventSystem : ReactiveSystem<GUIEntity> {

    private readonly List<IUIInventoryTabLinkListener> _listenerBuffer;

    public UIInventoryTabLinkEventSystem(Contexts contexts) : base(contexts.gUI) {
        _listenerBuffer = new List<IUIInventoryTabLinkListener>();
    }

    protected override ICollector<GUIEntity> GetTrigger(IContext<GUIEntity> context) {
        return context.CreateCollector(GUIMatcher.UIInventoryTabLink.Added());
    }

    protected override bool Filter(GUIEntity entity) {
        // Entities must still hold both the tab link and a listener list when the system runs,
        // since the collector gathered them earlier.
        return entity.hasUIInventoryTabLink && entity.hasUIInventoryTabLinkListener;
    }

    protected override void Execute(List<GUIEntity> entities) {
        foreach (var e in entities) {
            var component = e.uIInventoryTabLink;
            _listenerBuffer.Clear();
            // Iterating the copied list means a listener may remove itself from the entity during
            // OnUIInventoryTabLink and the remaining listeners still run.
            _listenerBuffer.AddRange(e.uIInventoryTabLinkListener.value);
            foreach (var listener in _listenerBuffer) {
                listener.OnUIInventoryTabLink(e, component.tabBtn);
            }
        }
    }
}
