/*
 * Counts down hit stop on Animator entities each frame. At zero or below it resets animator speed
 * to 1 and clears the HitStop animation flag when flags exist. It then destroys HitStopEvent
 * entities and removes HitStop from the rest.
 */
using System.Collections.Generic;
using Entitas;

public class ClearHitStop : IExecuteSystem
{
    readonly GameContext gameContext;
    readonly IGroup<GameEntity> entities;
    readonly List<GameEntity> workingSet = new();

    public ClearHitStop(Contexts contexts)
    {
        gameContext = contexts.game;
        entities = contexts.game.GetGroup(GameMatcher.AllOf(GameMatcher.Animator, GameMatcher.HitStop));
    }

    public void Execute()
    {
        // The snapshot lets removals change the group while the loop runs.
        entities.GetEntities(workingSet);

        foreach (var e in workingSet)
        {

            e.hitStop.value -= UnityEngine.Time.deltaTime;
            if (e.hitStop.value <= 0)
            {
                e.animator.value.speed = 1;
                if (e.hasAnimationFlags)
                {
                    e.animationFlags.value &= ~AnimationFlags.HitStop;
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
