/*
 * Places plain transform entities on their position tween. Entities with a CharacterController or
 * NavMeshAgent are left to the systems that move those components.
 */
using Entitas;
using UnityEngine;

public class TweenTransform : IExecuteSystem
{
    private readonly IGroup<GameEntity> entities;

    public TweenTransform(Contexts contexts)
    {
        entities = contexts.game.GetGroup(GameMatcher
            .AllOf(GameMatcher.Transform, GameMatcher.PositionTween)
            .NoneOf(GameMatcher.Inactive, GameMatcher.Destroyed, GameMatcher.CharacterController, GameMatcher.NavMeshAgent));
    }

    public void Execute()
    {
        foreach (var e in entities)
        {
            var tween = e.positionTween;

            if (tween.elapsed < tween.delay || tween.isPaused || e.transform.value == null)
            {
                continue;
            }

            // The absolute eased position replaces whatever position the transform had. A zero
            // duration puts the entity straight at the end point.
            var t = EasingFunction.GetEasingFunctionFromCache(e.positionTween.ease).Invoke(0f, 1f, tween.duration > 0f ? (tween.elapsed - tween.delay) / tween.duration : 1f);
            var position = Vector3.Lerp(tween.from, tween.to, t);

            e.transform.value.position = position;
        }
    }
}
