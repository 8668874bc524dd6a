/*
 * Removes a speed tween once its elapsed time exceeds its duration; unlike the position and
 * rotation clears, no delay is subtracted and no callback runs.
 */
using System.Collections.Generic;
using Entitas;
using UnityEngine;

public class ClearSpeedTween : IExecuteSystem
{
    readonly GameContext gameContext;
    readonly IGroup<GameEntity> entities;
    readonly List<GameEntity> workingSet = new();

    public ClearSpeedTween(Contexts contexts)
    {
        gameContext = contexts.game;
        entities = gameContext.GetGroup(GameMatcher.AllOf(GameMatcher.SpeedTween));
    }

    public void Execute()
    {
        // The snapshot keeps removal from disturbing the loop.
        entities.GetEntities(workingSet);

        float dt = Time.deltaTime;
        foreach (var e in workingSet)
        {
            if (e.speedTween.elapsed > e.speedTween.duration)
            {
                e.RemoveSpeedTween();
            }
        }
    }
}
