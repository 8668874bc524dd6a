/*
 * Pushes boosting ships along the direction stored when the boost began, then removes the boost
 * component later. Execute adds velocity into the velocity buffer and advances lifetime; the push
 * ramps up linearly over boostTime and back down over boostDecayTime. Cleanup removes the
 * component once both that curve and the configured cooldown have elapsed.
 */
using System.Collections.Generic;
using Entitas;
using UnityEngine;

public class UpdateShipBoost : IExecuteSystem, ICleanupSystem
{
    private IGroup<GameEntity> entities;
    private List<GameEntity> buffer = new();
    private PlayerConfig config;

    public UpdateShipBoost(Contexts contexts)
    {
        entities = contexts.game.GetGroup(GameMatcher.AllOf(GameMatcher.Ship, GameMatcher.ShipBoost, GameMatcher.VelocityBuffer));
        config = AddressableSingletonScriptableObject<GameConfig>.Instance.player;
    }

    public void Execute()
    {
        foreach (var entity in entities)
        {
            var dt = Time.deltaTime;
            var boostComp = entity.shipBoost;
            var lifetime = boostComp.lifetime;

            // Ramp-up strength is lifetime / boostTime, so boostTime 0.2 and lifetime 0.1 give
            // half the multiplier.
            if (lifetime < boostComp.boostTime)
            {
                entity.velocityBuffer.value += boostComp.initialDirection * boostComp.boostAmountMultiplier * (lifetime / boostComp.boostTime) * dt;
            }
            else if (lifetime < boostComp.boostTime + boostComp.boostDecayTime)
            {
                var decayTime = lifetime - boostComp.boostTime;
                // Decay strength falls from full to zero, so halfway through boostDecayTime it is
                // 0.5.
                entity.velocityBuffer.value += boostComp.initialDirection * boostComp.boostAmountMultiplier * (1 - (decayTime / boostComp.boostDecayTime)) * dt;
            }

            boostComp.lifetime += dt;
        }
    }

    public void Cleanup()
    {
        // Iterates a snapshot held in buffer because RemoveShipBoost drops the entity from the
        // group being read.
        foreach (var entity in entities.GetEntities(buffer))
        {
            var boostComp = entity.shipBoost;

            // Both conditions must hold, so the component lasts until the later of the curve's end
            // and shipBoostCooldown.
            if (boostComp.lifetime > (boostComp.boostTime + boostComp.boostDecayTime) &&
                boostComp.lifetime > config.shipBoostCooldown)
            {
                entity.RemoveShipBoost();
            }
        }
    }
}
