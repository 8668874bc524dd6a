/*
 * Shuts down enemies once they are marked killed. Entitas collects entities when Killed is added,
 * Filter keeps only those that are also enemies, and Execute turns off their behaviour tree,
 * collider and movement, fires an immediate loot drop and kills tweens on their art. Ships then
 * lose their nav mesh agent. Other enemies stop their VFX spawners, expire a linked attack object
 * and end every timed buff. Behaviour tree, collider, nav mesh agent, unit config, transform and
 * unit level are all read without checks, so each entity must carry them.
 */
using System;
using System.Collections.Generic;
using DG.Tweening;
using Entitas;
using UnityEngine;

public class MonsterKilled : ReactiveSystem<GameEntity>
{
    public MonsterKilled(Contexts contexts) : base(contexts.game)
    {
    }

    protected override void Execute(List<GameEntity> entities)
    {
        foreach (GameEntity entity in entities)
        {
            // Disable Behavior Tree.
            entity.behaviourTree.value.PauseWhenDisabled = false;
            entity.behaviourTree.value.enabled = false;
            entity.RemoveBehaviourTree();

            // Disable Collider.
            entity.collider.value.enabled = false;
            entity.RemoveCollider();

            // Stop Navmesh Agent
            entity.navMeshAgent.value.velocity = Vector3.zero;

            // Handle Loot Drop
            UnitConfig unitConfig = entity.unitConfig.value;
            if (unitConfig.lootTable != null)
            {
                // Only the IMMEDIATE drop type spawns loot here; other loot table types create no
                // event in this system.
                if (unitConfig.lootTable.lootDropType == LootTable.LootDropType.IMMEDIATE)
                {
                    Contexts.sharedInstance.game.CreateLootDropEvent(
                        entity.transform.value.position,
                        unitConfig.lootTable,
                        entity.unitLevel.value
                    );
                }
            }

            // Kill Tweens
            if (entity.hasArtPrefabReference)
            {
                entity.artPrefabReference.value.transform
                    .DOKill();
            }

            if (entity.isShip)
            {
                entity.navMeshAgent.value.enabled = false;
                entity.RemoveNavMeshAgent();
            }
            else
            {
                SpawnVFX spawnVFXScript = entity.transform.value.gameObject.GetComponentInChildren<SpawnVFX>(true);
                if (spawnVFXScript != null)
                {
                    // The spawner is stopped only when it is event driven or has no VFX object
                    // assigned; otherwise it is left running.
                    if (spawnVFXScript.eventDriven || spawnVFXScript.vfxObj == null)
                    {
                        spawnVFXScript.StopVFXSpawn();   
                    }
                }
                
                SpawnVFXAnimationEvent spawnVFXAnimationEvent = entity.transform.value.gameObject.GetComponentInChildren<SpawnVFXAnimationEvent>(true);
                if (spawnVFXAnimationEvent != null)
                {
                    spawnVFXAnimationEvent.StopVFXSpawn();
                }
                
                // Attack Object related
                if (entity.hasAttackReference)
                {
                    GameEntity refEntity = entity.attackReference.value;
                    if (refEntity.hasLifetime)
                    {
                        // Adding the full lifetime to elapsed brings elapsed to at least the
                        // lifetime, as long as it was not negative, so the attack object's
                        // remaining time is used up.
                        entity.attackReference.value.lifetime.elapsed += refEntity.lifetime.value;
                    }
                }

                
                // Handle Disable Buffs
                List<CombatTimedBuff> buffsList = entity.timedBuff.list;
                // Walking from the end keeps the remaining indices valid even if ending a buff
                // removes entries from this list.
                for (int i = buffsList.Count - 1; i >= 0; i--)
                {
                    CombatTimedBuff oldBuff = buffsList[i];
                    if (oldBuff.behavior is IBuffEnd buffEnd)
                    {
                        buffEnd.OnBuffEnd(oldBuff, entity);
                    }
                    // Each buff goes back to the pool after its end callback, so nothing may keep
                    // it once the component is removed below.
                    AddressableSingletonScriptableObject<GenericPoolHandler>.Instance.ReturnObjToPool(oldBuff);
                }

                entity.RemoveTimedBuff();
            }
        }
    }

    protected override bool Filter(GameEntity entity)
    {
        return entity.isEnemy && 
               entity.isKilled;
    }

    protected override ICollector<GameEntity> GetTrigger(IContext<GameEntity> context)
    {
        return context.CreateCollector(GameMatcher.Killed);
    }
}
