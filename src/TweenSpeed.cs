/*
 * Each frame, sets every entity's move speed from its speed tween.
 */
using Entitas;
using UnityEngine;

public class TweenSpeed : IExecuteSystem
{
    private readonly IGroup<GameEntity> entities;

    public TweenSpeed(Contexts contexts)
    {
        entities = contexts.game.GetGroup(GameMatcher.AllOf(GameMatcher.MoveSpeed, GameMatcher.SpeedTween));
    }

    public void Execute()
    {
        foreach (var e in entities)
        {
            var tween = e.speedTween;

            // Unlike the position tweens, there is no delay: progress is elapsed over duration
            // from the start. The result is written to moveSpeed directly, without a Replace.
            var t = EasingFunction.GetEasingFunctionFromCache(e.speedTween.ease).Invoke(0f, 1f, tween.elapsed / tween.duration);
            var speed = Mathf.Lerp(tween.from, tween.to, t);

            e.moveSpeed.value = speed;
        }
    }
}
