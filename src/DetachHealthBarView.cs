/*
 * Hides and tears down the GUI health bars of enemy ships and monsters once they are killed or
 * leave combat mode. The collector gathers game entities that gained Killed or lost InCombatMode.
 * Filter keeps enemy-ship or monster entities that are still in one of those states. Execute finds
 * each entity's GUI entities through the game-entity-id index. For each health bar it removes the
 * health-change listeners from the attached combat agent, then hides the bar and flags its GUI
 * entity destroyed, fading it out first for bosses.
 */
using Entitas;
using Sigtrap.Relays;
using System.Collections.Generic;
using UnityEngine;

public class DetachHealthBarView : ReactiveSystem<GameEntity> {
    GUIContext gUIContext;

    public DetachHealthBarView( Contexts contexts ) : base(contexts.game ) {
        this.gUIContext = contexts.gUI;
    }

    protected override void Execute( List<GameEntity> entities ) {
        foreach ( var e in entities ) {
            foreach ( var guiEntity in Contexts.sharedInstance.gUI.GetEntitiesWithGameEntityId(e.id.value) ) {
                if ( !guiEntity.hasHealthBarView ) {
                    // This skips only this GUI entity, so the remaining GUI entities and game
                    // entities in this batch are still processed.
                    continue;
                }

                if ( guiEntity.hasAttachedCombatAgent ) {
                    // The generic handler is always removed. Then exactly one type-specific
                    // handler is removed, chosen by the game entity's flags: boss comes before
                    // player ship, which comes before other enemies.
                    guiEntity.attachedCombatAgent.value.health.onValueChangedEvent.RemoveListener(guiEntity.healthBarView.value.OnCombatAgentHealthChange);

                    if ( e.isBossTrait ) {
                        guiEntity.attachedCombatAgent.value.health.onValueChangedEvent.RemoveListener(guiEntity.healthBarView.value.OnCombatAgentHealthChangeBoss);
                    } else if ( e.isPlayerShip ) {
                        guiEntity.attachedCombatAgent.value.health.onValueChangedEvent.RemoveListener(guiEntity.healthBarView.value.OnCombatAgentHealthChangeShip);
                    } else {
                        guiEntity.attachedCombatAgent.value.health.onValueChangedEvent.RemoveListener(guiEntity.healthBarView.value.OnCombatAgentHealthChangeEnemies);
                    }
                }

                // Boss bars fade out and are deactivated and flagged destroyed only in the fade's
                // completion callback. A boss bar that is already inactive in the hierarchy is
                // neither hidden nor flagged destroyed here.
                if ( e.isBossTrait ) {
                    if ( guiEntity.healthBarView.value.gameObject.activeInHierarchy ) {
                        guiEntity.healthBarView.value.FadeOut(1, true,()=> {
                            guiEntity.healthBarView.value.gameObject.SetActive(false);
                            guiEntity.isDestroyed = true;
                        });
                    }
                } else {
                    guiEntity.healthBarView.value.gameObject.SetActive(false);
                    guiEntity.isDestroyed = true;
                }
            }
        }
    }

    /// <summary>
    /// The state is checked again at execution time, so an entity whose Killed flag was removed, or
    /// that re-entered combat before this system ran, is skipped.
    /// </summary>
    protected override bool Filter( GameEntity entity ) {
        return (  entity.hasEnemyShipBehaviour || entity.isMonster ) &&
               ( entity.isKilled || !entity.isInCombatMode
               );
    }

    protected override ICollector<GameEntity> GetTrigger( IContext<GameEntity> context ) {
        return context.CreateCollector(
            GameMatcher.Killed.Added(),
            GameMatcher.InCombatMode.Removed()
        );
    }
}
