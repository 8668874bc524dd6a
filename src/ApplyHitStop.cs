/*
 * Pauses the Animator of any entity that gains or changes an Animator and HitStop pair while its
 * hit-stop value is positive.
 */
using Entitas;
using System.Collections.Generic;
using UnityEngine;

public class ApplyHitStop : ReactiveSystem<GameEntity> {
    public ApplyHitStop(Contexts contexts) : base(contexts.game) {
    }

    protected override void Execute(List<GameEntity> entities) {
        foreach (var iter in entities) {
            iter.animator.value.speed = 0;
            if (iter.hasAnimationFlags) {
                // The flag is OR-ed in, so existing animation flags stay set; entities without the
                // flags component are only paused and gain no component.
                iter.animationFlags.value |= AnimationFlags.CannotRoll;
            }
        }
    }

    protected override bool Filter(GameEntity entity) {
        return entity.hitStop.value > 0;
    }

    protected override ICollector<GameEntity> GetTrigger(IContext<GameEntity> context) {
        return context.CreateCollector(GameMatcher.AllOf(GameMatcher.Animator, GameMatcher.HitStop));
    }
}
