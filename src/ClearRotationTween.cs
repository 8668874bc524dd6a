/*
 * Runs the same end-of-tween step as ClearPositionTween, but for rotation tweens and as an execute
 * system. A tween ends once elapsed minus delay exceeds duration, and its callback runs after
 * removal only if the entity still has a live transform and is not destroyed.
 */
using System.Collections.Generic;
using Entitas;

public class ClearRotationTween : IExecuteSystem
{
    readonly GameContext gameContext;
    readonly IGroup<GameEntity> entities;
    readonly List<GameEntity> workingSet = new();

    public ClearRotationTween(Contexts contexts)
    {
        gameContext = contexts.game;
        entities = gameContext.GetGroup(GameMatcher.AllOf(GameMatcher.RotationTween).NoneOf(GameMatcher.Destroyed));
    }

    public void Execute()
    {
        entities.GetEntities(workingSet);
        foreach (var e in workingSet)
        {
            var rotTween = e.rotationTween;
            if (rotTween.elapsed - rotTween.delay > e.rotationTween.duration)
            {
                var action = e.rotationTween.completeCallback;

                e.RemoveRotationTween();
                if (e.transform != null && e.transform.value != null && !e.isDestroyed)
                {
                    action?.Invoke();
                }
            }
        }
    }
}
