/*
 * Turns queued area-of-effect hits into attack events. For each entity that holds a dictionary of
 * collated AoE effects, every entry overlaps a sphere of its radius around the entity and splits
 * the hits into player, enemy and combined lists. It then picks the list that matches the effect's
 * target allegiance and sends one attack event whose multiplier is built from the entry's int
 * value. Handled entries are removed from the dictionary afterwards, so each collated hit fires
 * once.
 */
using Entitas;
using UnityEngine;
using System.Collections.Generic;

public class DealCollatedAoeDamage : IExecuteSystem
{
    private CombatContext combatContext;
    private IGroup<GameEntity> entities;

    /// <summary>
    /// The overlap fills at most 16 colliders; any further hits inside the sphere are not returned.
    /// </summary>
    private Collider[] colliderBuffer = new Collider[16];
    /// <summary>
    /// These lists are reused for every entry and are filled by SortByAllegiance, which clears them
    /// first; the capacities are only starting sizes.
    /// </summary>
    private List<GameEntity> playerAllegiance = new List<GameEntity>(4);
    private List<GameEntity> enemyAllegiance = new List<GameEntity>(12);
    private List<GameEntity> bothAllegiance = new List<GameEntity>(16);

    /// <summary>
    /// Entries are collected here and removed after the loop, because removing from the dictionary
    /// while enumerating it would throw.
    /// </summary>
    private List < DealCollatedAoeDamageEffect > processedEntries = new List<DealCollatedAoeDamageEffect>(4);

    public DealCollatedAoeDamage(Contexts contexts)
    {
        this.combatContext = contexts.combat;
        this.entities = contexts.game.GetGroup(GameMatcher.CollatedAoeAttacks);
    }
    public void Execute()
    {
        foreach(var e in entities)
        {
            Dictionary <DealCollatedAoeDamageEffect, int> collatedAoeAttacks = e.collatedAoeAttacks.value;
            if(collatedAoeAttacks.Count != 0)
            {
                Debug.Log($"Aoe attacks count: {collatedAoeAttacks.Count}");
                processedEntries.Clear();
                foreach (var kvp in collatedAoeAttacks)
                {
                    Debug.Log($"entry has value of {kvp.Value}");
                    DealCollatedAoeDamageEffect entry = kvp.Key;
                    float range = entry.aoeRadius;
                    // Only the non-destructible attackable layers of both sides are queried; which
                    // side gets hit is decided afterwards by allegiance.
                    int indices = Physics.OverlapSphereNonAlloc(e.transform.value.position, range, colliderBuffer, Constants.LayerMask.PlayerAttackablesNonDestructible | Constants.LayerMask.EnemyAttackablesNonDestructible);
                    SortByAllegiance(colliderBuffer, indices, playerAllegiance, enemyAllegiance, bothAllegiance);

                    CombatAllegiance aoeAttackAllegiance, aoeTargetAllegiance;
                    entry.GetAllegiance(e, out aoeAttackAllegiance, out aoeTargetAllegiance);

                    List<GameEntity> targetList;
                    switch(aoeTargetAllegiance)
                    {
                        case CombatAllegiance.PLAYER:
                            targetList = playerAllegiance;
                            break;
                        case CombatAllegiance.ENEMY:
                            targetList = enemyAllegiance;
                            break;
                        case CombatAllegiance.BOTH:
                            targetList = bothAllegiance;
                            break;
                        default:
                            targetList = null;
                            break;
                    }

                    AttackEventInfo attackEventInfo = entry.attackInfo.GetAttackEventInfo();
                    GenericPoolHandler.Instance.GetObjFromPool<DamageMultiplier>();
                    DamageMultiplier damageMultiplier = GenericPoolHandler.Instance.GetObjFromPool<DamageMultiplier>();
                    damageMultiplier.Init(kvp.Value);

                    attackEventInfo.Init(e);
                    attackEventInfo.attackInfo.sourceStats = e.combatAgent.value.stats;
                    // The multiplier is appended to this event's own multiplier list, so it
                    // carries the entry's value into the attack.
                    attackEventInfo.attackInfo.multipliers.Add(damageMultiplier);
                    CombatContextExtensions.CreateAttackEventWithTargetList(combatContext, attackEventInfo, targetList.ToArray());
                    processedEntries.Add(entry);
                }

                foreach(DealCollatedAoeDamageEffect entry in processedEntries)
                {
                    collatedAoeAttacks.Remove(entry);
                }
            }
        }
    }

    /// <summary>
    /// Each collider that has a linked GameEntity goes into bothAllegiance and into exactly one of
    /// the player or enemy lists; colliders without an entity are skipped. Example: two player
    /// colliders and three enemy colliders, each with its own entity, give lists of 2, 3 and 5.
    /// </summary>
    private void SortByAllegiance(Collider[] array, int count, List<GameEntity> playerAllegiance, List<GameEntity> enemyAllegiance, List<GameEntity> bothAllegiance)
    {
        playerAllegiance.Clear();
        enemyAllegiance.Clear();
        bothAllegiance.Clear();

        for(int i = 0; i < count; i++)
        {
            if(array[i].gameObject.GetSpecificEntity(out GameEntity entity))
            {
                bothAllegiance.Add(entity);
                if(entity.IsPlayerAligned())
                {
                    playerAllegiance.Add(entity);
                } else
                {
                    enemyAllegiance.Add(entity);
                }
            }
        }
    }
}
