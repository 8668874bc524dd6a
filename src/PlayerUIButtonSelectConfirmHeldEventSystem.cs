/*
 * Reports each addition of a PlayerUIButtonSelectConfirmHeld component on a GUI entity to the
 * listeners stored on that entity, passing the player ID and the button.
 */
using System.Collections.Generic;
using Entitas;

public sealed class PlayerUIButtonSelectConfirmHeldEventSystem : ReactiveSystem<GUIEntity> {

    private readonly List<IPlayerUIButtonSelectConfirmHeldListener> _listenerBuffer;

    public PlayerUIButtonSelectConfirmHeldEventSystem(Contexts contexts) : base(contexts.gUI) {
        _listenerBuffer = new List<IPlayerUIButtonSelectConfirmHeldListener>();
    }

    protected override ICollector<GUIEntity> GetTrigger(IContext<GUIEntity> context) {
        return context.CreateCollector(GUIMatcher.PlayerUIButtonSelectConfirmHeld.Added());
    }

    protected override bool Filter(GUIEntity entity) {
        // Both checks are needed: the entity must still hold the held component when Execute runs,
        // and it must carry a listener list to notify.
        return entity.hasPlayerUIButtonSelectConfirmHeld && entity.hasPlayerUIButtonSelectConfirmHeldListener;
    }

    protected override void Execute(List<GUIEntity> entities) {
        foreach (var e in entities) {
            var component = e.playerUIButtonSelectConfirmHeld;
            _listenerBuffer.Clear();
            // Listeners run from a copy of the entity's list, so a listener that adds or removes a
            // listener during its callback does not disturb this loop.
            _listenerBuffer.AddRange(e.playerUIButtonSelectConfirmHeldListener.value);
            foreach (var listener in _listenerBuffer) {
                listener.OnPlayerUIButtonSelectConfirmHeld(e, component.playerID, component.button);
            }
        }
    }
}
