/*
 * Freezes legacy Animation playback on entities entering hit stop. When an entity with both
 * Animation and HitStop has either component added or replaced, and its hit-stop value is
 * positive, every state that is currently playing has its speed set to zero.
 */
using Entitas;
using System.Collections.Generic;
using UnityEngine;

public class ApplyAnimationHitStop : ReactiveSystem<GameEntity>
{
    public ApplyAnimationHitStop(Contexts contexts) : base(contexts.game) {
    }

    protected override void Execute(List<GameEntity> entities) {
        foreach (var iter in entities) {
            foreach (AnimationState state in iter.animation.value) {
                if (iter.animation.value.IsPlaying(state.name)) {
                    state.speed = 0;
                }
            }
        }
    }

    protected override bool Filter(GameEntity entity) {
        return entity.hitStop.value > 0;
    }

    protected override ICollector<GameEntity> GetTrigger(IContext<GameEntity> context) {
        return context.CreateCollector(GameMatcher.AllOf(GameMatcher.Animation, GameMatcher.HitStop));
    }
}
