/*
 * Forwards each addition of a PlayerUIButtonSelectConfirm component on a GUI entity to that
 * entity's listeners, with the player ID, the button, whether the input came from the mouse and
 * the denied flag.
 */
using System.Collections.Generic;
using Entitas;

public sealed class PlayerUIButtonSelectConfirmEventSystem : ReactiveSystem<GUIEntity> {

    private readonly List<IPlayerUIButtonSelectConfirmListener> _listenerBuffer;

    public PlayerUIButtonSelectConfirmEventSystem(Contexts contexts) : base(contexts.gUI) {
        _listenerBuffer = new List<IPlayerUIButtonSelectConfirmListener>();
    }

    protected override ICollector<GUIEntity> GetTrigger(IContext<GUIEntity> context) {
        return context.CreateCollector(GUIMatcher.PlayerUIButtonSelectConfirm.Added());
    }

    protected override bool Filter(GUIEntity entity) {
        // Collected entities are checked again at execution time, so an entity whose confirm
        // component or listener list was removed in the meantime gets no callback.
        return entity.hasPlayerUIButtonSelectConfirm && entity.hasPlayerUIButtonSelectConfirmListener;
    }

    protected override void Execute(List<GUIEntity> entities) {
        foreach (var e in entities) {
            // The component is read once per entity, so every listener of that entity receives
            // fields from the same component object.
            var component = e.playerUIButtonSelectConfirm;
            _listenerBuffer.Clear();
            // The buffer is cleared for each entity so listeners of an earlier entity are never
            // called for this one.
            _listenerBuffer.AddRange(e.playerUIButtonSelectConfirmListener.value);
            foreach (var listener in _listenerBuffer) {
                listener.OnPlayerUIButtonSelectConfirm(e, component.playerID, component.button, component.isMouseInput, component.denied);
            }
        }
    }
}
