/*
 * Shows the ship when its spawn state begins and unlocks it when the state ends. Entering
 * re-enables the model's mesh renderer object, spawn VFX, foam, shadow and water ripples. Exit
 * turns the sail cloth back on, lifts the attack and cast blocks, ends invincibility and fires
 * onStateExitCallback. Enemy entities, and objects with no linked entity, skip the player-specific
 * work, and IsTransitioning is cleared on every entry path.
 */
using Entitas.Unity;
using Sigtrap.Relays;
using UnityEngine;

public class PlayerShipSpawnAnimatorStateBehaviour : StateMachineBehaviour
{
    /// <summary>
    /// Listeners run when the state exits for a player ship or an unlinked object; an enemy's exit
    /// returns before dispatching.
    /// </summary>
    public Relay onStateExitCallback = new Relay();

    public override void OnStateEnter(Animator animator, AnimatorStateInfo stateInfo, int layerIndex)
    {
        if (!UnityEntitasHelper.GetSpecificEntity(animator.gameObject, out GameEntity e))
        {
            animator.SetBool(AnimatorHash.IsTransitioning, false);
            return;
        }

        if (e.isEnemy)
        {
            animator.SetBool(AnimatorHash.IsTransitioning, false);
            return;
        }

        if (e.hasGraphicObjContainer)
        {
            GameObject shipModel = e.graphicObjContainer.graphic;

            // Activate spawn particle VFX (if it has one)
            SpawnVFX vfx = shipModel.GetComponentInChildren<SpawnVFX>(true);

            // Activate ship model mesh renderer (if it has one)
            MeshRenderer meshRenderer = shipModel.GetComponentInChildren<MeshRenderer>(true);
            if (meshRenderer != null)
            {
                meshRenderer.gameObject.SetActive(true);
            }
            // Activate materialise material alpha effect (if it has one)
            if (vfx != null)
            {
                vfx.enabled = true;
            }
        }

        if (e.hasFoam)
        {
            e.foam.value.SetActive(true);
        }

        if (e.hasShadow)
        {
            e.shadow.value.SetActive(true);
        }

        if (e.hasWaterRipplesParticles)
        {
            e.waterRipplesParticles.value.Play();
        }

        animator.SetBool(AnimatorHash.IsTransitioning, false);
    }

    public override void OnStateExit(Animator animator, AnimatorStateInfo stateInfo, int layerIndex)
    {
        if (!UnityEntitasHelper.GetSpecificEntity(animator.gameObject, out GameEntity e))
        {
            onStateExitCallback.Dispatch();
            return;
        }

        if (e.isEnemy)
        {
            // Ship spawn behaviour is only applied on player ship
            return;
        }

        if (e.hasShipSailInfo)
        {
            e.shipSailInfo.cloth.enabled = true;
        }

        if (e.hasAnimationFlags)
        {
            // Clears the two blocks the despawn state adds on entry.
            e.animationFlags.value &= ~AnimationFlags.CannotAttack;
            e.animationFlags.value &= ~AnimationFlags.CannotCastSpell;
        }

        // Player ship is no longer invincible since spawn animation has ended
        e.isInvincible = false;

        onStateExitCallback.Dispatch();
    }
}
