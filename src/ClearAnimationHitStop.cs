/*
 * Counts down hit stop on entities driven by legacy Animation components. When it runs out, every
 * animation state is set back to speed 1; an entity carrying HitStopEvent is then destroyed, and
 * the others just lose HitStop.
 */
using System.Collections.Generic;
using Entitas;
using UnityEngine;

public class ClearAnimationHitStop : IExecuteSystem
{
    readonly GameContext gameContext;
    readonly IGroup<GameEntity> entities;
    readonly List<GameEntity> workingSet = new();

    public ClearAnimationHitStop(Contexts contexts)
    {
        gameContext = contexts.game;
        entities = contexts.game.GetGroup(GameMatcher.AllOf(GameMatcher.Animation, GameMatcher.HitStop));
    }

    public void Execute()
    {
        // Copying the group into workingSet lets RemoveHitStop change the group during the loop.
        entities.GetEntities(workingSet);

        float dt = Time.deltaTime;
        foreach (var e in workingSet)
        {

            // Example: 0.1 s of hit stop at dt 0.016 ends on the seventh frame.
            e.hitStop.value -= dt;
            if (e.hitStop.value <= 0)
            {
                // Every state is released, so a frozen one that stopped playing meanwhile runs again too.
                foreach (AnimationState state in e.animation.value)
                {
                    state.speed = 1;
                }

                if (e.hasHitStopEvent)
                {
                    e.isDestroyed = true;
                }
                else
                {
                    e.RemoveHitStop();
                }
            }
        }
    }
}
