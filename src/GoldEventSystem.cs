/*
 * Sends a gameState entity's Gold value to its own listeners each time the Gold component is added
 * to that entity. Only listeners stored on the same entity receive it; there is no group of global
 * listeners here.
 */
using Entitas;
using Entitas.CodeGeneration.Attributes;
using System.Collections.Generic;

public sealed class GoldEventSystem : ReactiveSystem<GameStateEntity> {

    readonly List<IGoldListener> _listenerBuffer;

    public GoldEventSystem(Contexts contexts) : base(contexts.gameState) {
        _listenerBuffer = new List<IGoldListener>();
    }

    protected override ICollector<GameStateEntity> GetTrigger(IContext<GameStateEntity> context) {
        return context.CreateCollector(GameStateMatcher.Gold.Added());
    }

    protected override bool Filter(GameStateEntity entity) {
        return entity.hasGold && entity.hasGoldListener;
    }

    protected override void Execute(List<GameStateEntity> entities) {
        foreach (var e in entities) {
                // The value is read once per entity, and the same value goes to each listener of
                // that entity.
                var component = e.gold;
                _listenerBuffer.Clear();
                _listenerBuffer.AddRange(e.goldListener.value);
                foreach (var listener in _listenerBuffer) {
                    listener.OnGold(e, component.value);
                }
        }
    }
}
