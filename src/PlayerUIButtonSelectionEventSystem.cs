/*
 * Tells a GUI entity's selection listeners when a PlayerUIButtonSelection component is added,
 * passing the player ID, the selected button and whether the mouse made the selection.
 */
using System.Collections.Generic;
using Entitas;

public sealed class PlayerUIButtonSelectionEventSystem : ReactiveSystem<GUIEntity> {

    private readonly List<IPlayerUIButtonSelectionListener> _listenerBuffer;

    public PlayerUIButtonSelectionEventSystem(Contexts contexts) : base(contexts.gUI) {
        _listenerBuffer = new List<IPlayerUIButtonSelectionListener>();
    }

    protected override ICollector<GUIEntity> GetTrigger(IContext<GUIEntity> context) {
        return context.CreateCollector(GUIMatcher.PlayerUIButtonSelection.Added());
    }

    protected override bool Filter(GUIEntity entity) {
        // Rechecks at execution time, because an entity can lose the selection component or its
        // listener list between being collected and being processed.
        return entity.hasPlayerUIButtonSelection && entity.hasPlayerUIButtonSelectionListener;
    }

    protected override void Execute(List<GUIEntity> entities) {
        foreach (var e in entities) {
            var component = e.playerUIButtonSelection;
            _listenerBuffer.Clear();
            // Copying into the shared buffer keeps the loop independent of changes listeners make
            // to the entity's own list; the buffer is reused between entities and frames.
            _listenerBuffer.AddRange(e.playerUIButtonSelectionListener.value);
            foreach (var listener in _listenerBuffer) {
                listener.OnPlayerUIButtonSelection(e, component.playerID, component.button, component.isMouseInput);
            }
        }
    }
}
