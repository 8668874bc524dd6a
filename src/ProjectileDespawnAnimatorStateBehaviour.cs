/*
 * When the despawn animation state begins, marks the projectile entity inactive and winds down its
 * visuals. It stops trail emission and tweens the trail width to zero over the clip's length,
 * disables particle emission, and calls OnDisable on the constant VFX spawner. Each step is
 * skipped when the entity lacks that part.
 */
using DG.Tweening;
using UnityEngine;


public class ProjectileDespawnAnimatorStateBehaviour : StateMachineBehaviour {
    float originalEmissionDistanceMultiplier;
    float originalEmissionTimeMultiplier;

    public override void OnStateEnter(Animator animator, AnimatorStateInfo stateInfo, int layerIndex) {
        GameEntity e = animator.gameObject.GetSpecificEntity<GameEntity>();

        e.isInactive = true;

        FadeOutTrail(animator, layerIndex, e);
        StopParticleEmission(e);
        StopSpawnVfx(e);
    }

    void FadeOutTrail(Animator animator, int layerIndex, GameEntity e) {
        if (!e.hasTrailRenderer) {
            return;
        }
        float despawnLength = animator.GetCurrentAnimatorClipInfo(layerIndex)[0].clip.length;
        TrailRenderer trailRenderer = e.trailRenderer.value;
        trailRenderer.emitting = false;
        // Example: a 0.5 s despawn clip shrinks the trail width to 0 over 0.5 s.
        DOTween.To(() => trailRenderer.widthMultiplier, x => trailRenderer.widthMultiplier = x, 0.0f, despawnLength);
    }

    void StopParticleEmission(GameEntity e) {
        if (!e.hasParticleEffect) {
            return;
        }
        // The emission module writes through to the particle system, so setting enabled on the
        // local copy takes effect.
        var emission = e.particleEffect.value.emission;
        emission.enabled = false;
    }

    void StopSpawnVfx(GameEntity e) {
        var spawner = e.projectileBehaviour.value.constantVfxSpawner;
        if (spawner == null) return;

        spawner.OnDisable();
    }
}
