/*
 * Ages every projectile that has a lifetime and is not in hit stop, and runs its despawn once the
 * lifetime expires. The despawn calls the destroy callback, resets the scale and plays hit VFX and
 * sound if the projectile hit a target. It then plays the despawn sound, stops the movement sound,
 * unlinks the projectile from its owner's spell tracker and starts the death animation or a
 * delayed despawn. Finally it disables the collider, marks the projectile inactive, reparents
 * attached projectiles to their pool and dispatches the death event; the inactive flag keeps this
 * from repeating.
 */
using Entitas;
using System.Collections.Generic;
using Gardaro;
using UnityEngine;
using ProjectStar;

public class ProjectileLifetimeHandler : IExecuteSystem
{    
    GameContext context;
    AudioContext audioContext;
    IGroup<GameEntity> entities;

    List<GameEntity> buffer = new List<GameEntity>(8);
    public ProjectileLifetimeHandler(Contexts contexts)
    {
        context = contexts.game;
        audioContext = contexts.audio;
        entities = context.GetGroup(GameMatcher
            .AllOf(GameMatcher.ProjectileInfo, GameMatcher.Lifetime)
            .NoneOf(GameMatcher.HitStop));
    }

    public void Execute()
    {
        var entityCount = entities.count;
        if(entityCount == 0) return;

        // Fills the buffer and walks it backwards, so callbacks that change group membership do
        // not disturb this pass.
        entities.GetEntities(buffer);
        for(int i = buffer.Count - 1; i >= 0; i--)
        {
            var e = buffer[i];
            
            var projInfo = e.projectileInfo.value;
            var lifetimeComp = e.lifetime;

            // Update the Lifetime
            lifetimeComp.elapsed += Time.deltaTime;

            // Let's check if the lifetime is Done
            var done = false;
            // Example: value 2, elapsed 1.99 and a frame of 0.02 give 2.01, so done is true;
            // setting elapsed to value elsewhere, as homing loss or arcing arrival do, ends the
            // lifetime on the next pass.
            if (lifetimeComp.elapsed >= lifetimeComp.value)
            {
                done = true;
            }

            if (done && !e.isInactive)
            {
                if(projInfo.hitBehavior is IProjectileDestroy destroy)
                    destroy.OnProjectileDestroy(projInfo.source, e);
                    
                if(e.hasOriginalLocalScale)
                {
                    e.transform.value.localScale = e.originalLocalScale.value;
                }

                // if lifetime ended due to dead or disappear, no explosion.
                if (e.isHitTarget)
                {
                    e.isMoving = false;
                    // Create Last Hit vfx
                    if (e.hasProjectileVfxReference)
                    {
                        VFXFactory.CreateVFX(e.projectileVfxReference.value.name, e.transform.value.position);
                    }

                    // play SFX
                    var EXPLOSION_SOUND = e.soundStatesReference.value.hitSoundData;
					// A missing per-projectile hit sound falls back to the audio config's
					// projectileExplode sound, using Unity's object truth test.
					SoundData hitSoundData = EXPLOSION_SOUND ? EXPLOSION_SOUND : GameConfig.Instance.audioConfig.projectileExplode;
                    audioContext.PlaySound(hitSoundData, e.transform.value.position);
                }

                // On despawn sfx
                var DESPAWN_SOUND = e.soundStatesReference.value.endSoundData;
                if (DESPAWN_SOUND != null)
                {
                    audioContext.PlaySound(DESPAWN_SOUND, e.transform.value.position);
                }

                // Stop projectile movement sfx
                var movementSoundData = e.soundStatesReference.value.movementSoundData;
                if (movementSoundData != null)
                {
                    audioContext.StopSound(e.id.value, movementSoundData);
                }

                // remove spell reference container
                if(e.hasSpellReference)
                {
                    var spellOwnerEntity = e.spellReference.owner;
                    var spell = e.spellReference.spell;
                    // The spell is removed from the owner's tracker only when the owner exists,
                    // has a tracker and the tracker holds this spell; the reference component is
                    // removed either way.
                    if(spellOwnerEntity?.hasSpellTracker == true && spellOwnerEntity.spellTracker.value.ContainsKey(spell))
                    {
                        spellOwnerEntity.spellTracker.value[spell].Remove(e);
                    }
                    e.RemoveSpellReference();
                }

                // Despawning logic
                if(e.hasAnimator)
                    e.animator.value.SetBool("Dead",true);
                else
                    e.projectileBehaviour.value.StartCoroutine(e.projectileBehaviour.value.DelayBeforeDespawn(1f, e));

                // Elapsed keeps growing after expiry because the group does not exclude inactive
                // projectiles, so this flag is what stops the block from running again.
                e.collider.value.enabled = false;
                e.isInactive = true;
                if (e.isAttachedProjectile)
                {
                    // An attached projectile is found by its GameObject instance id in the spawn
                    // collector and moved back under its pool's parent transform.
                    var spawnInfo = GameObjectManager.Instance.SpawnedCollector[e.transform.value.gameObject.GetInstanceID()];
                    var pool = spawnInfo.pool;
                    e.transform.value.SetParent(pool.parentTransform);
                }

                if (e.hasOnDeathEvent) e.onDeathEvent.value.Dispatch();
            }
        }
    }
}
