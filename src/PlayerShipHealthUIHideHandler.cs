/*
 * Hides all player ship UI after relevant game-context changes: combat mode or heal region
 * removed, or a passenger event, player reference or ship health event added. Filter passes an
 * entity only if the ship is not in combat, the health UI exists, and the ship is empty for
 * passenger events. Health events also require full health. Handled event entities are destroyed,
 * and Cleanup clears the unique health-updated flag each cycle.
 */
using System.Collections.Generic;
using Entitas;
using UnityEngine;


public class PlayerShipHealthUIHideHandler : ReactiveSystem<GameEntity>, ICleanupSystem {
    public PlayerShipHealthUIHideHandler(Contexts contexts) : base(contexts.game) { }

    public void Cleanup() {
        Contexts.sharedInstance.game.isPlayerShipHealthUpdatedEvent = false;
    }

    protected override void Execute(List<GameEntity> entities) {
        foreach (var e in entities) {
            // Tested through Unity object truthiness. The hide call repeats once per collected
            // entity.
            if (Contexts.sharedInstance.gUI.playerShipHealthUI.value) {
                GameplayHelper.HideAllPlayerShipUI();
            }

            // Only event entities are destroyed. An entity that triggered through combat-mode or
            // heal-region removal is left alone.
            if (e.hasShipPassengerUpdatedEvent || e.isPlayerShipHealthUpdatedEvent) {
                e.isDestroyed = true;
            }
        }
    }

    protected override bool Filter(GameEntity entity) {
        if (entity.hasShipPassengerUpdatedEvent && !GameplayHelper.IsPlayerShipEmpty()) {
            return false;
        }
        
        if (GameplayHelper.IsPlayerShipInCombat()) {
            return false;
        }

        if (!Contexts.sharedInstance.gUI.hasPlayerShipHealthUI) {
            return false;
        }

        // A health event passes only when current health has reached max, e.g. 100 of 100. If the
        // ship entity is missing, the check falls through and the entity passes.
        if (entity.isPlayerShipHealthUpdatedEvent) {
            var playerShipEntity = Contexts.sharedInstance.game.playerShipEntity;
            if (playerShipEntity != null) {
                var combatAgent = playerShipEntity.combatAgent.value;
                return combatAgent.health.currValue >= combatAgent.health.maxValue;
            }
        }
        
        return true;
    }

    protected override ICollector<GameEntity> GetTrigger(IContext<GameEntity> context) {
        return context.CreateCollector(
            GameMatcher.InCombatMode.Removed(),
            GameMatcher.ShipPassengerUpdatedEvent.Added(),
            GameMatcher.PlayerReference.Added(), 
            GameMatcher.PlayerShipHealthUpdatedEvent.Added(), 
            GameMatcher.InHealRegion.Removed()
        );
    }
}
