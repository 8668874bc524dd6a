/*
 * Counts every block-effect cooldown down by the frame time in Execute. Cleanup then removes the
 * component once the remaining time is zero or below, in the same frame it expires.
 */
using System.Collections.Generic;
using UnityEngine;
using Entitas;

public class ShieldEffectCooldownTimerUpdater: IExecuteSystem, ICleanupSystem
{
    IGroup<GameEntity> entities;
    List<GameEntity> buffer;
    public ShieldEffectCooldownTimerUpdater(Contexts contexts)
    {
        entities = contexts.game.GetGroup(GameMatcher.BlockEffectCooldown);
        this.buffer = new List<GameEntity>(4);
    }

    public void Execute()
    {
        foreach (var e in entities)
        {
            e.blockEffectCooldown.durationRemaining -= Time.deltaTime;
        }
    }

    public void Cleanup()
    {
        // The group is copied to a buffer first because removing the component takes the entity
        // out of the group that is being walked.
        entities.GetEntities(buffer);
        for (int i = buffer.Count - 1; i >= 0; i--)
        {
            var entity = buffer[i];
            if (entity.blockEffectCooldown.durationRemaining <= 0)
            {
                entity.RemoveBlockEffectCooldown();
            }
        }
    }
}
