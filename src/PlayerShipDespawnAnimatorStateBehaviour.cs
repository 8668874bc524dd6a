using Entitas.Unity;
using Sigtrap.Relays;
using UnityEngine;

/// <summary>
/// Hides the player ship's visuals when despawning ends. Enemies only get the transition bool and
/// the callback.
/// </summary>
public class PlayerShipDespawnAnimatorStateBehaviour : StateMachineBehaviour
{
    public Relay onStateExitCallback = new Relay();

    public override void OnStateEnter(Animator animator, AnimatorStateInfo stateInfo, int layerIndex)
    {
        if (!UnityEntitasHelper.GetSpecificEntity(animator.gameObject, out GameEntity e))
        {
            return;
        }

        if (e.isEnemy)
        {
            animator.SetBool(AnimatorHash.IsTransitioning, true);
            return;
        }

        if (e.hasAnimationFlags)
        {
            // Attack and casting stay blocked until the spawn state clears them.
            e.animationFlags.value |= AnimationFlags.CannotAttack | AnimationFlags.CannotCastSpell;
        }

        animator.SetBool(AnimatorHash.IsTransitioning, true);
    }

    public override void OnStateExit(Animator animator, AnimatorStateInfo stateInfo, int layerIndex)
    {
        if (!UnityEntitasHelper.GetSpecificEntity(animator.gameObject, out GameEntity e) || e.isEnemy)
        {
            // Ship despawn behaviour is only applied on player ship
            onStateExitCallback.Dispatch();
            return;
        }

        if (e.hasGraphicObjContainer)
        {
            GameObject shipModel = e.graphicObjContainer.graphic;

            // Disable spawn particle VFX (if it has one)
            SpawnVFX vfx = shipModel.GetComponentInChildren<SpawnVFX>(true);

            // Disable ship model mesh renderer (if it has one)
            MeshRenderer meshRenderer = shipModel.GetComponentInChildren<MeshRenderer>(true);
            if (meshRenderer != null)
            {
                meshRenderer.gameObject.SetActive(false);
            }
            // Disable materialise material alpha effect (if it has one)
            if (vfx != null)
            {
                vfx.enabled = false;
            }
        }

        if (e.hasShipSailInfo)
        {
            e.shipSailInfo.cloth.enabled = false;
        }

        if (e.hasFoam)
        {
            e.foam.value.SetActive(false);
        }

        if (e.hasShadow)
        {
            e.shadow.value.SetActive(false);
        }

        if (e.hasWaterRipplesParticles)
        {
            e.waterRipplesParticles.value.Stop();
        }

        // Player ship should be invincible while in spawn animation
        e.isInvincible = true;

        onStateExitCallback.Dispatch();
    }
}
