/*
 * Each frame, sets the Animator speed of every entity with stat modifiers that is neither culled
 * nor in hit stop. The same speed becomes the time scale of the DOTween tweens whose id is the art
 * prefab's instance id.
 */
using System.Collections.Generic;
using DG.Tweening;
using Entitas;
using Tween = DG.Tweening.Tween;

public class UpdateAnimatorSpeeds : IExecuteSystem
{
    private IGroup<GameEntity> entities;
    private List<Tween> buffer;

    public UpdateAnimatorSpeeds(Contexts contexts)
    {
        entities = contexts.game.GetGroup(GameMatcher
            .AllOf(GameMatcher.Animator, GameMatcher.AdvancedStatModifiers)
            .NoneOf(GameMatcher.CulledVisuals, GameMatcher.HitStop));

        buffer = new List<Tween>(4);
    }

    public void Execute()
    {
        foreach (var e in entities)
        {
            var animator = e.animator.value;
            var speed = 1f;

            // A block freeze stops the animation entirely. A transitioning entity plays at speed 1
            // regardless of modifiers. Otherwise the entity's speed modifier applies.
            if (e.hasBlockFreezeDuration)
            {
                speed = 0f;
            }
            else if (!e.hasTransitioning)
            {
                speed = GameplayHelper.GetEntitySpeedModifier(e);
            }

            animator.speed = speed;

            if (e.hasArtPrefabReference)
            {
                // Only playing tweens, selected by the true argument, are collected into the
                // reused buffer.
                DOTween.TweensById(e.artPrefabReference.value.gameObject.GetInstanceID(), true, buffer);

                foreach (var tween in buffer)
                {
                    tween.timeScale = speed;
                }
            }
        }
    }
}
