/*
 * For each GUI entity that gains AttachedCombatAgent, subscribes its health bar view to the
 * agent's health change event. The handler is chosen from the linked game entity: boss first, then
 * player ship, otherwise enemies.
 */
using System.Collections.Generic;
using Entitas;

public class RegisterCombatAgentUIHealthListeners : ReactiveSystem<GUIEntity> {
    public RegisterCombatAgentUIHealthListeners(Contexts contexts) : base(contexts.gUI) {
    }

    /// <summary>
    /// Each entity also needs gameEntityRef and healthBarView. Every addition of the component adds
    /// one more listener, and none is removed here.
    /// </summary>
    protected override void Execute(List<GUIEntity> entities) {
        foreach (var e in entities) {
            var combatAgent = e.attachedCombatAgent.value;
            var gameEntity = e.gameEntityRef.value;
            
            if (gameEntity.isBossTrait) {
                combatAgent.health.onValueChangedEvent.AddListener(e.healthBarView.value.OnCombatAgentHealthChangeBoss);
            }
            else if (gameEntity.isPlayerShip) {
                combatAgent.health.onValueChangedEvent.AddListener(e.healthBarView.value.OnCombatAgentHealthChangeShip);
            }
            else {
                combatAgent.health.onValueChangedEvent.AddListener(e.healthBarView.value.OnCombatAgentHealthChangeEnemies);
            }
        }
    }

    protected override bool Filter(GUIEntity entity) {
        return true;
    }

    protected override ICollector<GUIEntity> GetTrigger(IContext<GUIEntity> context) {
        return context.CreateCollector(GUIMatcher.AttachedCombatAgent.Added());
    }
}
