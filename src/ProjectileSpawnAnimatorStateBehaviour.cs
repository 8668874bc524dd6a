/*
 * When an animator state is entered, this marks the object's entity active and turns its visuals
 * back on. A trail is restored to width 1, cleared and set emitting again, and particle emission
 * is enabled. Leaving the state does nothing.
 */
using ProjectStar;
using UnityEngine;

public class ProjectileSpawnAnimatorStateBehaviour : StateMachineBehaviour
{
    override public void OnStateEnter(Animator animator, AnimatorStateInfo stateInfo, int layerIndex)
    {
        GameEntity e = animator.gameObject.GetSpecificEntity<GameEntity>();
        e.isInactive = false;
        SetTrailRendererWidth(e);
        SetParticleEmission(e);
        if (e.hasTrailRenderer)
        {
            // Clear runs before emitting resumes, so points left from an earlier run are dropped
            // instead of being joined to the new ones.
            e.trailRenderer.value.Clear();
            e.trailRenderer.value.emitting = true;
        }
    }

    void SetTrailRendererWidth(GameEntity e)
    {
        if (!(e).hasTrailRenderer) {
            return;
        }
        e.trailRenderer.value.widthMultiplier = 1;
    }

    void SetParticleEmission(GameEntity e)
    {
        if (!(e).hasParticleEffect) {
            return;
        }
        var emission = e.particleEffect.value.emission;
        emission.enabled = true;
    }

    override public void OnStateExit(Animator animator, AnimatorStateInfo stateInfo, int layerIndex)
    {
    }
}
