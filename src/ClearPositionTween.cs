/*
 * Ends finished position tweens at cleanup time and runs their completion callbacks, such as
 * CheckInWall's arrival callback.
 */
using System.Collections.Generic;
using Entitas;

public class ClearPositionTween : ICleanupSystem
{
    readonly GameContext gameContext;
    readonly IGroup<GameEntity> entities;
    readonly List<GameEntity> workingSet = new();

    public ClearPositionTween(Contexts contexts)
    {
        gameContext = contexts.game;
        entities = gameContext.GetGroup(GameMatcher.AllOf(GameMatcher.PositionTween).NoneOf(GameMatcher.Destroyed));
    }

    public void Cleanup()
    {
        entities.GetEntities(workingSet);

        foreach (var e in workingSet)
        {
            var posTween = e.positionTween;
            // The delay is subtracted first: with delay 0.2 and duration 0.5, the tween finishes
            // once elapsed passes 0.7.
            if (posTween.elapsed - posTween.delay > e.positionTween.duration)
            {
                // The callback is read before removal and runs after it, so a callback can start a
                // new tween; it is skipped when the transform is gone or the entity is destroyed.
                var action = e.positionTween.completeCallback;

                e.RemovePositionTween();
                if (e.transform != null && e.transform.value != null && !e.isDestroyed)
                {
                    action?.Invoke();
                }
            }
        }
    }
}
