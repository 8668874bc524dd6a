/*
 * Moves NavMeshAgent entities toward the eased point of their position tween, using the agent's
 * Move call.
 */
using Entitas;
using UnityEngine;

public class TweenNavMeshAgent : IExecuteSystem
{
    private readonly IGroup<GameEntity> entities;

    public TweenNavMeshAgent(Contexts contexts)
    {
        entities = contexts.game.GetGroup(GameMatcher.AllOf(GameMatcher.Transform, GameMatcher.NavMeshAgent, GameMatcher.PositionTween));
    }

    public void Execute()
    {
        foreach (var e in entities)
        {
            var tween = e.positionTween;

            if (tween.elapsed < tween.delay)
            {
                continue;
            }

            var t = EasingFunction.GetEasingFunctionFromCache(e.positionTween.ease).Invoke(0f, 1f, tween.duration > 0f ? (tween.elapsed - tween.delay) / tween.duration : 1f);
            // The offset is measured from where the transform is now, so each frame closes the gap
            // to the absolute tween point rather than adding a step. A zero duration gives t = 1,
            // which jumps straight to the end.
            var delta = Vector3.Lerp(tween.from, tween.to, t) - e.transform.value.position;

            // Agents that are inactive, or that have updatePosition turned off, are not moved.
            if (e.navMeshAgent.value.isActiveAndEnabled && e.navMeshAgent.value.updatePosition)
            {
                e.navMeshAgent.value.Move(delta);
            }
        }
    }
}
