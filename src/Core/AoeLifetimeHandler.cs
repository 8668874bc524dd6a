/*
 * Ages every AOE that has a lifetime and deactivates it once the elapsed time reaches the limit.
 * On deactivation it is unlinked from its owner's spell tracker, its death animation or immediate
 * despawn hook runs, and its movement sound is stopped while its end sound plays. AoeTickHandler's
 * group excludes inactive entities, so deactivation here also stops ticks. Cleanup despawns at
 * once every AOE that carries a despawn delay.
 */
using UnityEngine;
using Entitas;
using System.Collections.Generic;

namespace Core
{
    public class AoeLifetimeHandler : IExecuteSystem, ICleanupSystem
    {
        private GameContext context;
        private IGroup<GameEntity> entities;
        private IGroup<GameEntity> cleanupEntities;
        private AudioContext audioContext;
        
        private List<GameEntity> buffer;

        public AoeLifetimeHandler(Contexts contexts)
        {
            context = contexts.game;
            audioContext = contexts.audio;
            
            entities = context.GetGroup(GameMatcher.AllOf(GameMatcher.AoeInfo, GameMatcher.Lifetime));
            cleanupEntities = context.GetGroup(GameMatcher.AllOf(GameMatcher.AoeInfo, GameMatcher.DespawnDelay));
            buffer = new List<GameEntity>(4);
        }
        #region Execute

        public void Execute()
        {
            foreach (var e in entities)
            {
                var lifetime = e.lifetime;

                // Elapsed is changed in place on the component with no Replace call. Example: a
                // value of 2.0 with steps of about 0.033 s is reached near the sixtieth frame.
                lifetime.elapsed += Time.deltaTime;

                // The isInactive check makes the teardown run only once, while elapsed keeps
                // growing afterwards.
                if (lifetime.elapsed >= lifetime.value && !e.isInactive)
                {
                    e.isInactive = true;

                    //remove links to owner spell tracker
                    if (e.hasSpellReference)
                    {
                        var owner = e.spellReference.owner;
                        var spell = e.spellReference.spell;

                        // The owner may be null or may no longer track this spell, so both are
                        // checked before the entry is removed.
                        if (owner?.hasSpellTracker == true && owner.spellTracker.value.ContainsKey(spell))
                        {
                            owner.spellTracker.value[spell].Remove(e);
                        }
                        
                        e.RemoveSpellReference();
                    }
                    // With an animator, setting the Dead parameter leaves the despawn to the
                    // animation. Without one, the AoeBehaviour despawn callback runs now.
                    if (e.hasAnimator && e.animator.value != null)
                    {
                        e.animator.value.SetBool("Dead", true);
                    }
                    else
                    {
                        e.transform.value.GetComponent<AoeBehaviour>().OnFullyDespawned();
                    }

                    if (e.hasSoundStatesReference)
                    {
                        var states = e.soundStatesReference.value;
                        audioContext.StopSound(e.id.value, states.movementSoundData, 0.5f);
                        audioContext.PlaySound(states.endSoundData, e.transform.value.position);
                    }
                }
            }
        }
        
        #endregion

        public void Cleanup()
        {
            // GetEntities copies the group into buffer first, so despawning cannot disturb the
            // walk.
            cleanupEntities.GetEntities(buffer);
            for (var i = buffer.Count - 1; i >= 0; i--)
            {
                var aoe = buffer[i];
                aoe.transform.value.GetComponent<AoeBehaviour>().DespawnImmediate();
            }
        }
    }
}
