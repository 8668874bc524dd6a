/*
 * Shows all player ship UI when a game entity gains a health-update, passenger-update, combat-mode
 * or heal-region component. Filter rejects everything while the ship is killed, or while a scene
 * change is pending and the ship is alive. Health and heal-region entities pass only when health
 * is below max. Passenger events pass when the ship is occupied, and other triggers pass when the
 * ship is in combat. Handled event entities are destroyed, and Cleanup clears the unique
 * health-updated flag.
 */
using System.Collections.Generic;
using Entitas;
using UnityEngine;


public class PlayerShipHealthUIShowHandler : ReactiveSystem<GameEntity>, ICleanupSystem {
    public PlayerShipHealthUIShowHandler(Contexts contexts) : base(contexts.game) { }

    protected override void Execute(List<GameEntity> entities) {
        foreach (var e in entities) {
            GameplayHelper.ShowAllPlayerShipUI();

            if (e.hasShipPassengerUpdatedEvent || e.isPlayerShipHealthUpdatedEvent) {
                e.isDestroyed = true;
            }
        }
    }

    protected override bool Filter(GameEntity entity) {
        if (Contexts.sharedInstance.game.playerShipEntity != null) {
            if (Contexts.sharedInstance.game.playerShipEntity.isKilled) {
                return false;
            }
        }
        
        // A pending scene change blocks showing while the ship lives. A killed ship was already
        // rejected above.
        if (Contexts.sharedInstance.framework.hasChangeSceneCommand) {
            var playerShipEntity = Contexts.sharedInstance.game.playerShipEntity;
            if (playerShipEntity != null && !playerShipEntity.isKilled) {
                return false;
            }
        }

        // These entities are decided here alone. For example, health 80 of 100 passes, 100 of 100
        // does not, and a missing ship entity gives false.
        if (entity.isPlayerShipHealthUpdatedEvent || entity.hasInHealRegion) {
            return ShipHealthNotAtMax();
        }

        // show player ship UI if occupied at least by one
        if (entity.hasShipPassengerUpdatedEvent && !GameplayHelper.IsPlayerShipEmpty()) {
            return true;
        }

        // Any other trigger, such as an entity that just gained combat mode, passes only while the
        // ship is in combat.
        if (GameplayHelper.IsPlayerShipInCombat()) {
            return true;
        }

        if (GameplayHelper.IsPlayerShipEmpty() && entity.hasInHealRegion) {
            return true;
        }

        return false;
    }
    
    bool ShipHealthNotAtMax() {
        var playerShipEntity = Contexts.sharedInstance.game.playerShipEntity;
        if (playerShipEntity != null) {
            var combatAgent = playerShipEntity.combatAgent.value;
            return combatAgent.health.currValue < combatAgent.health.maxValue;
        }

        return false;
    }

    protected override ICollector<GameEntity> GetTrigger(IContext<GameEntity> context) {
        return context.CreateCollector(GameMatcher.AnyOf(
            GameMatcher.PlayerShipHealthUpdatedEvent, 
            GameMatcher.ShipPassengerUpdatedEvent, 
            GameMatcher.InCombatMode,
            GameMatcher.InHealRegion
            ));
    }

    /// <summary>
    /// Cleared each cycle so a health update is handled by the reactive pass of the same cycle
    /// only.
    /// </summary>
    public void Cleanup() {
        Contexts.sharedInstance.game.isPlayerShipHealthUpdatedEvent = false;
    }
}
