using System.Collections.Generic;
using UnityEngine;
using Entitas;

/// <summary>
/// Counts invincibility frames down each frame and removes each one once it reaches zero or less,
/// so the entity can be hit again.
/// </summary>
public class IFrameTimerUpdater : IExecuteSystem, ICleanupSystem
{
    IGroup<GameEntity> entities;
    List<GameEntity> buffer;
    public IFrameTimerUpdater(Contexts contexts)
    {
        entities = contexts.game.GetGroup(GameMatcher.IFrame);
        this.buffer = new List<GameEntity>(4);
    }

    public void Execute()
    {
        foreach (var e in entities)
        {
            e.iFrame.durationRemaining -= Time.deltaTime;
        }
    }

    public void Cleanup()
    {
        entities.GetEntities(buffer);
        for (int i = buffer.Count - 1; i >= 0; i--)
        {
            var entity = buffer[i];
            if (entity.iFrame.durationRemaining <= 0)
            {
                entity.RemoveIFrame();
            }
        }
    }
}
