/*
 * Forwards UI commands on GUI entities to their listeners: when a UICommand component is added,
 * each listener receives the negative-input flag, the input type ID, the player, the mouse flag
 * and the repeating flag.
 */
using System.Collections.Generic;
using Entitas;

public sealed class UICommandEventSystem : ReactiveSystem<GUIEntity> {

    private readonly List<IUICommandListener> _listenerBuffer;

    public UICommandEventSystem(Contexts contexts) : base(contexts.gUI) {
        _listenerBuffer = new List<IUICommandListener>();
    }

    protected override ICollector<GUIEntity> GetTrigger(IContext<GUIEntity> context) {
        return context.CreateCollector(GUIMatcher.UICommand.Added());
    }

    protected override bool Filter(GUIEntity entity) {
        // Filtering happens at execution time, so an entity whose command or listener list was
        // removed after collection is passed over.
        return entity.hasUICommand && entity.hasUICommandListener;
    }

    protected override void Execute(List<GUIEntity> entities) {
        foreach (var e in entities) {
            var component = e.uICommand;
            _listenerBuffer.Clear();
            // Listeners run from a copy, so one that changes the entity's listener list during its
            // callback does not alter this loop.
            _listenerBuffer.AddRange(e.uICommandListener.value);
            foreach (var listener in _listenerBuffer) {
                listener.OnUICommand(e, component.negativeInput, component.inputTypeID, component.player, component.isMouseInput, component.repeating);
            }
        }
    }
}
