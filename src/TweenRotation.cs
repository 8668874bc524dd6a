/*
 * Sets the rotation of plain transform entities from their rotation tween. Entities with a
 * CharacterController or NavMeshAgent are excluded, as are inactive and destroyed ones.
 */
using Entitas;
using UnityEngine;

public class TweenRotation : IExecuteSystem
{
    private readonly IGroup<GameEntity> entities;

    public TweenRotation(Contexts contexts)
    {
        entities = contexts.game.GetGroup(GameMatcher
            .AllOf(GameMatcher.Transform, GameMatcher.RotationTween)
            .NoneOf(GameMatcher.Inactive, GameMatcher.Destroyed, GameMatcher.CharacterController, GameMatcher.NavMeshAgent));
    }

    public void Execute()
    {
        foreach (var e in entities)
        {
            var tween = e.rotationTween;

            // Skips tweens still in their delay, paused tweens, and entities whose transform is
            // gone.
            if (tween.elapsed < tween.delay || tween.isPaused || e.transform.value == null)
            {
                continue;
            }

            var t = EasingFunction.GetEasingFunctionFromCache(e.rotationTween.ease).Invoke(0f, 1f, (tween.elapsed - tween.delay) / tween.duration);
            // Euler angles are blended per axis, so a turn from 350 to 10 degrees sweeps back
            // through 180 rather than crossing 0.
            var euler = Vector3.Lerp(tween.from, tween.to, t);

            e.transform.value.rotation = Quaternion.Euler(euler);
        }
    }
}
