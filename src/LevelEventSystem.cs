/*
 * Delivers a gameState entity's Level value to the listeners attached to that entity whenever the
 * Level component is added. Several entities collected in one batch are handled one after another,
 * and each gets its own fresh fill of the shared listener buffer.
 */
using Entitas;
using Entitas.CodeGeneration.Attributes;
using System.Collections.Generic;

public sealed class LevelEventSystem : ReactiveSystem<GameStateEntity> {

    readonly List<ILevelListener> _listenerBuffer;

    public LevelEventSystem(Contexts contexts) : base(contexts.gameState) {
        _listenerBuffer = new List<ILevelListener>();
    }

    protected override ICollector<GameStateEntity> GetTrigger(IContext<GameStateEntity> context) {
        return context.CreateCollector(GameStateMatcher.Level.Added());
    }

    protected override bool Filter(GameStateEntity entity) {
        // Both Level and LevelListener are needed; one without the other yields no call.
        return entity.hasLevel && entity.hasLevelListener;
    }

    protected override void Execute(List<GameStateEntity> entities) {
        foreach (var e in entities) {
                var component = e.level;
                _listenerBuffer.Clear();
                _listenerBuffer.AddRange(e.levelListener.value);
                foreach (var listener in _listenerBuffer) {
                    listener.OnLevel(e, component.value);
                }
        }
    }
}
