/*
 * Notifies a GUI entity's listeners when a UICommandReleased component is added to it, passing the
 * input type ID, the player and whether the release came from mouse input.
 */
using System.Collections.Generic;
using Entitas;

public sealed class UICommandReleasedEventSystem : ReactiveSystem<GUIEntity> {

    private readonly List<IUICommandReleasedListener> _listenerBuffer;

    public UICommandReleasedEventSystem(Contexts contexts) : base(contexts.gUI) {
        _listenerBuffer = new List<IUICommandReleasedListener>();
    }

    protected override ICollector<GUIEntity> GetTrigger(IContext<GUIEntity> context) {
        return context.CreateCollector(GUIMatcher.UICommandReleased.Added());
    }

    protected override bool Filter(GUIEntity entity) {
        // Entities whose released component or listener list is gone by the time Execute runs are
        // dropped rather than notified with stale data.
        return entity.hasUICommandReleased && entity.hasUICommandReleasedListener;
    }

    protected override void Execute(List<GUIEntity> entities) {
        foreach (var e in entities) {
            var component = e.uICommandReleased;
            _listenerBuffer.Clear();
            // The buffer is cleared and refilled for each entity, so each listener list is walked
            // from its own copy and never mixed with a previous entity's list.
            _listenerBuffer.AddRange(e.uICommandReleasedListener.value);
            foreach (var listener in _listenerBuffer) {
                listener.OnUICommandReleased(e, component.inputTypeID, component.player, component.isMouseInput);
            }
        }
    }
}
