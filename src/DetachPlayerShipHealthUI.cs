/*
 * When PlayerShip is removed from a game entity, detaches the player ship health UI. It unhooks
 * the UI from that entity's combat agent health event and flags the unique health UI entity
 * destroyed. Filter accepts every entity, so any removal of the flag triggers the teardown while
 * the health UI view is set.
 */
using Entitas;
using UnityEngine;

public class DetachPlayerShipHealthUI : ReactiveSystem<GameEntity> {
    public DetachPlayerShipHealthUI( Contexts contexts ) : base(contexts.game ) {

    }

    protected override void Execute( System.Collections.Generic.List<GameEntity> entities ) {
        foreach ( var e in entities ) {
            if ( Contexts.sharedInstance.gUI.playerShipHealthUI.value != null &&
                 e != null
                ) {
                if ( e.hasCombatAgent ) {
                    e.combatAgent.value.health.onValueChangedEvent.RemoveListener(Contexts.sharedInstance.gUI.playerShipHealthUI.value.OnCombatAgentHealthChange);
                }

                // The UI entity is destroyed even when the game entity has no combat agent.
                Contexts.sharedInstance.gUI.playerShipHealthUIEntity.isDestroyed = true;
            }
        }
    }

    protected override bool Filter( GameEntity entity ) {
        return ( true );
    }

    protected override ICollector<GameEntity> GetTrigger( IContext<GameEntity> context ) {
        return context.CreateCollector(GameMatcher.PlayerShip.Removed());
    }
}
