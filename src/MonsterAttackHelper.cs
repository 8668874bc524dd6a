using System.Collections.Generic;
using System.Linq;
using ProjectStar;
using ProjectStar.Triggers;
using UnityEngine;
using Gardaro;

/// <summary>
/// Decides whether a monster may start one of its main attacks and picks one at random among those
/// that qualify.
/// </summary>
public static class MonsterAttackHelper
{
    /// <summary>
    /// Static buffers reused every call, so CanAttack is not reentrant and must run on the main
    /// thread only.
    /// </summary>
    static List<EnemyMainAttack> attacks = new List<EnemyMainAttack>();
    /// <summary>
    /// The sphere cast keeps at most three hits; anything past three is ignored.
    /// </summary>
    static RaycastHit[] sphereResults = new RaycastHit[3];
    static float playerRadius = 0.2f;

    /// <summary>
    /// With justChecking the first qualifying attack returns true and nothing is selected;
    /// otherwise a random qualifying attack is stored.
    /// </summary>
    public static bool CanAttack(AIEntity aiState, GameEntity e, bool justChecking)
    {
        bool ret = false;
        AIContext aIContext = Contexts.sharedInstance.aI;
        // No attack while recovering or already mid-attack.
        if (aiState == null || aiState.targetGameEntity.value == null || e.recovery.elapsed < e.recovery.stat.Value || e.isAttacking)
        {
            return false;
        }

        bool fleeMonster = e.unitConfig.value.fleeRadius > 0;

        // While a path is being computed, only a partial existing path lets a non-fleeing monster
        // go on; monsters that flee skip this wait.
        if (e.navMeshAgent.value.pathPending && !fleeMonster)
        {
            if (e.navMeshAgent.value.hasPath)
            {
                if (e.navMeshAgent.value.path.status != UnityEngine.AI.NavMeshPathStatus.PathPartial)
                {
                    return false;
                }
            }
            else
            {
                return false;
            }
        }
        // Cleared on every return path except the early return for an executing attack state
        // below.
        aiState.isCurrentlyExecuting = true;
        attacks.Clear();
        System.Collections.Generic.HashSet<AIEntity> mainAttackEntities = aIContext.GetEntitiesWithAIEntity(aiState);

        bool hasUnreachableCondition = HasAttackWithUnreachableCondition(mainAttackEntities, out AIEntity unreachableAttackEntity);

        bool pathIncomplete = false;
        bool outOfNavMesh = false;

        UnityEngine.AI.NavMeshAgent navMeshAgent = e.navMeshAgent.value;

        // Reachability counts as failed on a partial or invalid path, when the target is over 0.5
        // units from the navmesh, or when a mobile agent's destination has moved from the stored
        // one.
        if (navMeshAgent.pathStatus != UnityEngine.AI.NavMeshPathStatus.PathComplete)
        {
            pathIncomplete = true;
        }
        else
        {
            UnityEngine.AI.NavMeshQueryFilter navMeshQueryFilter = new UnityEngine.AI.NavMeshQueryFilter()
            {
                agentTypeID = navMeshAgent.agentTypeID,
                areaMask = navMeshAgent.areaMask
            };
            UnityEngine.AI.NavMeshHit navMeshHit;
            bool result = UnityEngine.AI.NavMesh.SamplePosition(aiState.targetGameEntity.value.transform.value.position, out navMeshHit, 0.5f, navMeshQueryFilter);
            if (!result)
            {
                pathIncomplete = true; 
            }

            if (e.unitConfig.value.movementType != MonsterMovementType.STATIONARY && !navMeshAgent.hasPath)
            {
                // Squared distance, so this threshold is about 0.71 units.
                if ((navMeshAgent.destination - e.agentDestination.value).sqrMagnitude > 0.5f)
                {
                    pathIncomplete = true;
                }
            }
        }

        foreach (var aiAttack in mainAttackEntities)
        {
            // An attack with a cooldown component is still recharging and is skipped.
            if (!aiAttack.hasCooldown)
            {
                EnemyMainAttack attack = aiAttack.monsterMainAttack.value;
                bool within_attack_range = false;

                bool isFlying = e.isFlyingTrait;

                switch (attack.type)
                {
                    case AttackConditions.DistanceToTarget:
                        within_attack_range = CalcPrimaryAttack(attack, aiState, isFlying);
                        break;

                    case AttackConditions.TargetOnShipOrWaterOrUnreachable:
                        within_attack_range = GetTargetOnShipOrWaterOrUnreachable(attack.op, attack.distance, aiState, pathIncomplete);
                        if (within_attack_range && attack.WithinSight)
                        {
                            within_attack_range = CheckWithinSight(attack, aiState, e.unitConfig.value, true, isFlying);
                        }
                        break;

                    case AttackConditions.WithinSight:
                        // Only the first attack config decides melee versus ranged.
                        var firstConfig = attack.configs[0];
                        bool isRanged = true;
                        if (firstConfig.attackConfigType == AttackType.MELEE)
                        {
                            isRanged = false;
                        }
                        within_attack_range = CheckWithinSight(attack, aiState, e.unitConfig.value, isRanged, isFlying);
                        break;
                }

                if (attack.AttackOnLand)
                {
                    if (aiState.targetGameEntity.value.isInShip || aiState.targetGameEntity.value.isinWater)
                    {
                        within_attack_range = false;
                    }
                }

                if (attack.healthRangeCondition)
                {
                    var gEntity = aiState.gameEntity.value;
                    int currentHealth = gEntity.combatAgent.value.health.currValue;
                    int maxHealth = gEntity.combatAgent.value.health.maxValue;

                    // The window is open below and closed above: min 0.5, max 1.0 lets 60% qualify
                    // but not exactly 50%. A maxValue of 0 gives NaN or infinity, so the check
                    // fails.
                    float percent = (float)currentHealth / (float)maxHealth;
                    if (!(percent > attack.minHealthCondition && percent <= attack.maxHealthCondition))
                    {
                        within_attack_range = false;
                    }
                }

                // When the target is unreachable and the monster has an unreachable-type attack,
                // only that attack type may be used, judged by distance alone; earlier checks are
                // overridden.
                if (pathIncomplete)
                {
                    if (hasUnreachableCondition)
                    {
                        if (attack.type == AttackConditions.TargetOnShipOrWaterOrUnreachable)
                        {
                            if (CalcDistance(attack.op, attack.distance, aiState))
                            {
                                within_attack_range = true;
                            }
                            else
                            {
                                within_attack_range = false;
                            }
                        }
                        else
                        {
                            within_attack_range = false;
                        }
                    }
                }

                if (attack.DisableAttack)
                {
                    within_attack_range = false;
                }

                if (within_attack_range)
                {
                    if (justChecking)
                    {
                        aiState.isCurrentlyExecuting = false;
                        return true;
                    }
                    attacks.Add(attack);
                }
            }
        }

        // Returns without clearing isCurrentlyExecuting.
        if (aiState.isExecutingAttackState)
        {
            return false;
        }

        // outOfNavMesh is never set, so this adds nothing beyond the block below, which makes the
        // same pick again.
        if (pathIncomplete && !outOfNavMesh && attacks.Count > 0)
        {
            if (justChecking)
            {
                aiState.isCurrentlyExecuting = false;
                return true;
            }
            EnemyMainAttack mainAttack = attacks[UnityEngine.Random.Range(0, attacks.Count)];
            aiState.ReplaceSelectedMainAttack(mainAttack, 0);
            ret = true;
        }

        if (attacks.Count > 0)
        {
            EnemyMainAttack mainAttack = attacks[UnityEngine.Random.Range(0, attacks.Count)];
            aiState.ReplaceSelectedMainAttack(mainAttack, 0);
            ret = true;
        }
        aiState.isCurrentlyExecuting = false;
        return ret;
    }

    public static bool HasAttackWithUnreachableCondition(AIEntity aiEntity, out AIEntity unreachableAttackEntity)
    {
        AIContext aIContext = Contexts.sharedInstance.aI;
        return HasAttackWithUnreachableCondition(aIContext.GetEntitiesWithAIEntity(aiEntity), out unreachableAttackEntity);
    }

    /// <summary>
    /// Returns the first attack of the unreachable type; which one is first depends on hash set
    /// order.
    /// </summary>
    public static bool HasAttackWithUnreachableCondition(HashSet<AIEntity> attackEntities, out AIEntity unreachableAttackEntity)
    {
        unreachableAttackEntity = null;
        foreach (var monsterAttack in attackEntities)
        {
            EnemyMainAttack aiAttack = monsterAttack.monsterMainAttack.value;

            if (aiAttack.type == AttackConditions.TargetOnShipOrWaterOrUnreachable)
            {
                unreachableAttackEntity = monsterAttack;
                return true;
            }
        }
        return false;
    }

    /// <summary>
    /// Jumper melee attacks shrink the cast radius to almost a ray; a per-unit override wins over
    /// both.
    /// </summary>
    static bool CheckWithinSight(EnemyMainAttack mainAttack, AIEntity aiState, UnitConfig unitConfig, bool ranged, bool isFlying)
    {
        float aggroRadius = AddressableSingletonScriptableObject<GameConfig>.Instance.globalMonsterConfig.AggroDetectionRadius;
        var b = mainAttack.configs[0];
        if (b.attackConfigType == AttackType.MELEE && b.meleeAttackType == MeleeAttackType.JUMPER)
        {
            aggroRadius = 0.01f;
        }

        if (unitConfig.overrideAggroLineOfSight)
        {
            aggroRadius = unitConfig.LineOfSightRadius;
        }
        return CalcSight(mainAttack.op, mainAttack.distance, aiState, aggroRadius, ranged, isFlying);
    }

    /// <summary>
    /// Ground-bound melee cannot reach a target on a ship or in water.
    /// </summary>
    static bool CalcPrimaryAttack(EnemyMainAttack attack, AIEntity aie, bool isFlying)
    {
        if (aie.targetGameEntity.value.isInShip || aie.targetGameEntity.value.isinWater)
        {
            if (!isFlying && attack.configs[0].attackConfigType == AttackType.MELEE)
            {
                return false;
            }
        }
        return CalcDistance(attack.op, attack.distance, aie);
    }

    static bool GetTargetOnShipOrWaterOrUnreachable(TriggerValueComparison op, float distance, AIEntity aie, bool pathIncomplete)
    {
        return (aie.targetGameEntity.value.isInShip || aie.targetGameEntity.value.isinWater || pathIncomplete) && CalcDistance(op, distance, aie);
    }
    /// <summary>
    /// Compares squared lengths to avoid a square root, e.g. distance 3 tests sqrMagnitude against
    /// 9.
    /// </summary>
    static bool CalcDistance(TriggerValueComparison op, float distance, AIEntity aie)
    {
        Vector3 pos = aie.gameEntity.value.transform.value.position;
        return TriggerHelper.Compare((aie.targetGameEntity.value.transform.value.position - pos).sqrMagnitude, distance * distance, op);
    }

    /// <summary>
    /// Within the aggro radius sight is assumed; beyond it a sphere cast toward the target must hit
    /// no wall other than one tagged Enemy.
    /// </summary>
    static bool CalcSight(TriggerValueComparison op, float distance, AIEntity aie, float aggroRadius, bool ranged, bool isFlying)
    {
        if (aie.targetGameEntity.value == null)
        { 
            return false; 
        }

        if (!isFlying)
        {
            if (aie.targetGameEntity.value.isInShip || aie.targetGameEntity.value.isinWater)
            {
                if (!ranged)
                {
                    return false;
                }
            }
        }

        Vector3 pos = aie.gameEntity.value.transform.value.position;
        Vector3 targetPos = aie.targetGameEntity.value.transform.value.position;
        Vector3 castDirection = targetPos - pos;
        float casCastDistance = castDirection.magnitude;

        bool inMaxDistance = TriggerHelper.Compare(casCastDistance, distance, op);

        if (!inMaxDistance)
        {
            return false;
        }

        if (casCastDistance <= aggroRadius)
        {
            return true;
        }

        // The cast stops short of the target by the sphere and player radii, so the target's own
        // collider is not counted as a blocker.
        casCastDistance -= (aggroRadius + playerRadius);

        int hits =
            Physics.SphereCastNonAlloc(pos, aggroRadius, castDirection.normalized, sphereResults, casCastDistance,
                Constants.LayerMask.wallMovementBlocks, QueryTriggerInteraction.Ignore);

        if (hits > 0)
        {
            bool removeSphere = false;
            for(int i = 0; i < hits; ++i)
            {
                // A single non-Enemy hit blocks sight.
                if (!sphereResults[i].collider.CompareTag("Enemy"))
                {
                    removeSphere = true;
                    break;
                }
            }
            if(removeSphere)
                return false;
        }

        return true;
    }

    public static void InitStaticFields()
    {
    }
}
