/*
 * Handles every take-damage event entity. When its target is a player ship that is revivable and
 * already killed, the linked revive beacon's progress drops by the configured decay, never below
 * zero. Every event entity is marked destroyed afterwards, whether or not it hit such a ship.
 */
using Entitas;
using UnityEngine;

public class PlayerShipReviveTakeDamageHandler : IExecuteSystem
{
    private IGroup<GameEntity> entities;

    public PlayerShipReviveTakeDamageHandler(Contexts contexts)
    {
        entities = contexts.game.GetGroup(GameMatcher.TakeDamageEvent);
    }

    public void Execute()
    {
        foreach (GameEntity reactiveEntity in entities)
        {
            GameEntity entity = reactiveEntity.takeDamageEvent.target;
            if (entity.isPlayerShip &&
                entity.isRevivable &&
                entity.isKilled)
            {
                GameEntity shipBeaconEntity = Contexts.sharedInstance.game.GetEntityWithReviveBeacon(entity);
                if (shipBeaconEntity != null)
                {
                    ReviveBeaconComponent revive = shipBeaconEntity.reviveBeacon;
                    if (revive != null)
                    {
                        ShipConfig config = AddressableSingletonScriptableObject<GameConfig>.Instance.player.shipConfig;
                        revive.currentReviveProgress -= config.playerShipTakeDmgReviveDecayAmt;
                        // E.g. progress 0.3 with a decay of 0.5 ends at 0, not -0.2.
                        revive.currentReviveProgress = Mathf.Max(revive.currentReviveProgress, 0);
                    }
                }
            }
            
            reactiveEntity.isDestroyed = true;
        }
    }
}
