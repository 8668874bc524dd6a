/*
 * Shrinks each entity's shipExitSensorRange by about a third of a unit per second and removes the
 * component once it reaches 1 or less; a starting value of 2 lasts about three seconds.
 */
using System.Collections.Generic;
using Entitas;
using UnityEngine;

public class UpdateShipExitSensorRange : IExecuteSystem
{
    private readonly IGroup<GameEntity> entities;
    private List<GameEntity> buffer = new List<GameEntity>(2);

    public UpdateShipExitSensorRange(Contexts contexts)
    {
        entities = contexts.game.GetGroup(GameMatcher.AllOf(GameMatcher.ShipExitSensorRange));
    }

    public void Execute()
    {
        if (entities.count <= 0) return;

        // Works on a copied list, so removing components during the loop does not change what is
        // iterated.
        entities.GetEntities(buffer);
        for (int i = buffer.Count - 1; i >= 0; i--)
        {
            var entity = buffer[i];
            entity.shipExitSensorRange.value -= Time.deltaTime * 0.333333f;
            if (entity.shipExitSensorRange.value <= 1f)
            {
                entity.RemoveShipExitSensorRange();
            }
        }
    }
}
