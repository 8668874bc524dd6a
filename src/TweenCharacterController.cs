/*
 * Moves CharacterController entities along their position tween. Each frame the controller is
 * moved by that frame's eased step, or the step is added to the entity's velocity buffer if it has
 * one, and the entity is held at height zero.
 */
using Entitas;
using UnityEngine;

public class TweenCharacterController : IExecuteSystem
{
    private readonly IGroup<GameEntity> entities;

    public TweenCharacterController(Contexts contexts)
    {
        entities = contexts.game.GetGroup(GameMatcher.AllOf(GameMatcher.CharacterController, GameMatcher.PositionTween));
    }

    public void Execute()
    {
        foreach (var e in entities)
        {
            var position = e.transform.value.position;

            // Only positions above EPSILON are pulled down to zero; a negative y is left as it is.
            if (position.y > Constants.EPSILON)
            {
                e.transform.value.position = new Vector3(position.x, 0f, position.z);
            }

            var tween = e.positionTween;

            if (tween.elapsed < tween.delay)
            {
                continue;
            }

            // A tween with zero length applies the whole from-to offset in one move, then sets
            // elapsed past delay plus duration.
            if (tween.duration < Constants.EPSILON)
            {
                e.characterController.value.Move(tween.to - tween.from + Vector3.down * 0.01f);
                tween.elapsed = tween.duration + tween.delay + 0.1f;
            }
            else
            {
                var easing = EasingFunction.GetEasingFunctionFromCache(e.positionTween.ease);

                // Progress is eased twice: at the current time and one frame earlier, with that
                // frame scaled by the entity's speed modifier. For example, with duration 1, delay
                // 0, elapsed 0.5, delta time 0.1, modifier 1 and a linear ease, the two values are
                // 0.5 and 0.4, so the step is a tenth of to minus from.
                var current = easing.Invoke(0f, 1f, (tween.elapsed - tween.delay) / tween.duration);
                var previous = easing.Invoke(0f, 1f,
                    Mathf.Clamp((tween.elapsed - tween.delay - Time.deltaTime * GameplayHelper.GetEntitySpeedModifier(e)) / tween.duration, 0f, 1f));

                var currentPosition = Vector3.Lerp(tween.from, tween.to, current);
                var previousPosition = Vector3.Lerp(tween.from, tween.to, previous);
                var delta = currentPosition - previousPosition;

                // With a velocity buffer, the step is only accumulated and the controller is not
                // moved here.
                if (e.hasVelocityBuffer)
                {
                    e.velocityBuffer.value += delta;
                }
                else
                {
                    // Every direct move includes a 0.01 downward component, and the height is
                    // forced back to zero afterwards.
                    e.characterController.value.Move(delta + Vector3.down * 0.01f);
                    e.transform.value.position = new Vector3(e.transform.value.position.x, 0f, e.transform.value.position.z);
                }
            }
        }
    }
}
