/*
 * Passes a gameState entity's new Crystal value to the listeners stored on that same entity
 * whenever the Crystal component is added. Each entity clears and refills the one reused listener
 * buffer, so the buffer never holds listeners from two entities at once.
 */
using Entitas;
using Entitas.CodeGeneration.Attributes;
using System.Collections.Generic;

public sealed class CrystalEventSystem : ReactiveSystem<GameStateEntity> {

    readonly List<ICrystalListener> _listenerBuffer;

    public CrystalEventSystem(Contexts contexts) : base(contexts.gameState) {
        _listenerBuffer = new List<ICrystalListener>();
    }

    protected override ICollector<GameStateEntity> GetTrigger(IContext<GameStateEntity> context) {
        return context.CreateCollector(GameStateMatcher.Crystal.Added());
    }

    protected override bool Filter(GameStateEntity entity) {
        // An entity whose Crystal or CrystalListener component was removed after collection gets
        // no callback.
        return entity.hasCrystal && entity.hasCrystalListener;
    }

    protected override void Execute(List<GameStateEntity> entities) {
        foreach (var e in entities) {
                var component = e.crystal;
                _listenerBuffer.Clear();
                _listenerBuffer.AddRange(e.crystalListener.value);
                foreach (var listener in _listenerBuffer) {
                    listener.OnCrystal(e, component.value);
                }
        }
    }
}
