/*
 * Applies a configured timed buff to combat entities from several entry points. On hit it buffs
 * the struck enemy. Before an attack, when played or when spawned it works around the attack's
 * source. Each path goes through CastBuff, which may buff the initial target and then finds extra
 * targets in a sphere around it, using physics layers chosen from the source's side and the target
 * flags. DoCastBuff refreshes matching copies already on a target and, below the stack limit, adds
 * a pooled copy that carries this config's damage stat. Spawning produces no objects and reports a
 * count of 0.
 */
using ProjectStar;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using UnityEngine.Serialization;

public class BuffConfig : SpawningEffectConfigBase, ICombatEffect, IPreAttackEffect, IPlayableEffect
{
    public CombatTimedBuff buff;

    [SerializeField, FormerlySerializedAs("dmgMultiplier")]
    private AttackStat _dmgMultiplier;
    /// <summary>
    /// Yields AttackStat.Zero unless the behaviour's type carries BuffDealsDamageAttribute
    /// (inherited attributes count), so a non-damaging buff never gets a damage stat.
    /// </summary>
    public AttackStat dmgMultiplier 
    {
        get
        {
            if (!BuffBehaviourDealsDamage)
            {
                return AttackStat.Zero;
            }

            return _dmgMultiplier;
        }
    }

    public BuffTargetType buffTargetType;

    [Tooltip("Note that the AOE is centered around either the source or the target, depending on the buff target type.")]
    public BuffAdditionalTargetsType additionalTargetsType;

    [SerializeField]
    private int _numberOfAdditionalTargets;
    /// <summary>
    /// Only limits the count for RANDOM_TARGETS_IN_AOE; any other type reports int.MaxValue, which
    /// would leave a Mathf.Min unchanged.
    /// </summary>
    public int numberOfAdditionalTargets 
    {
        get 
        {
            if (!IsRandomAdditionalTargets)
            {
                return int.MaxValue;
            }

            return _numberOfAdditionalTargets;
        }
    }
    [SerializeField]
    private float _aoeRadius;
    /// <summary>
    /// 0 when additionalTargetsType is NONE, though CastBuff already returns before using it in
    /// that case.
    /// </summary>
    public float aoeRadius 
    {
        get
        {
            if (!HasAdditionalTargets)
            {
                return 0f;
            }

            return _aoeRadius;
        }
    }

    /// <summary>
    /// Returned by Spawn; nothing is ever added to it.
    /// </summary>
    private List<GameObject> emptyList = new List<GameObject>();
    public override int spawnCount => 0;

    private bool HasAdditionalTargets => additionalTargetsType != BuffAdditionalTargetsType.NONE;
    private bool IsRandomAdditionalTargets => additionalTargetsType == BuffAdditionalTargetsType.RANDOM_TARGETS_IN_AOE;
    /// <summary>
    /// Checked by reflection on every read, so buff and buff.behavior must be set.
    /// </summary>
    private bool BuffBehaviourDealsDamage => buff.behavior.GetType().IsDefined(typeof(BuffDealsDamageAttribute), true);

    /// <summary>
    /// The source is buffed only when ALLIES is set, but the sphere pass around it still runs
    /// unless additionalTargetsType is NONE.
    /// </summary>
    public void Play(AttackEventInfo attackEventInfo)
    {
        CastBuff(attackEventInfo.source, attackEventInfo.source, attackEventInfo.attackInfo.sourceStats, buffTargetType.HasFlag(BuffTargetType.ALLIES));
    }

    public void ProcessCombatEffect(CombatContext context, GameEntity source, GameEntity target, CombatLog combatLog)
    {
        // Ally-only configs do nothing on hit.
        if (!buffTargetType.HasFlag(BuffTargetType.ENEMIES))
        {
            return;
        }

        if (combatLog.combatEventInfo.attackInfo.eventFlags.HasFlag(CombatEventFlags.HIT_SHIELD) && buff.behavior.blockable)
        {
            // Cancel buff applications if shielded.
            return;
        }

        // Here the struck target is the initial target and is always buffed.
        CastBuff(source, target, combatLog.attackEventInfo.attackInfo.sourceStats);
    }

    public void ProcessPreAttackEffect(CombatContext context, AttackEventInfo attack)
    {
        if (buffTargetType.HasFlag(BuffTargetType.ALLIES))
        {
            Play(attack);
        }
    }

    /// <summary>
    /// Behaves exactly like Play and returns the empty list.
    /// </summary>
    public override IEnumerable<GameObject> Spawn(Vector3 pos, AttackEventInfo attack)
    {
        CastBuff(attack.source, attack.source, attack.attackInfo.sourceStats, buffTargetType.HasFlag(BuffTargetType.ALLIES));

        return emptyList;
    }

    private void CastBuff(GameEntity source, GameEntity initialTarget, CombatAgent.CombatStats sourceStats, bool castOnInitialTarget = true)
    {
        if (castOnInitialTarget)
        {
            DoCastBuff(source, initialTarget, sourceStats);
        }

        if (additionalTargetsType == BuffAdditionalTargetsType.NONE)
        {
            return;
        }

        // A source on neither side leaves the mask at 0, so the sphere query finds nothing and
        // only the initial target can be buffed.
        int physLayer = 0;
        bool isSourcePlayer = source.isPlayerCharacter || source.isPlayerShip || source.isPlayerAllegiance;
        bool isSourceEnemy = source.isEnemy || source.isEnemyAllegiance;
        if (isSourcePlayer)
        {
            // Allies of a player-side source share a mask with enemies of an enemy-side source,
            // and the reverse.
            if (buffTargetType.HasFlag(BuffTargetType.ALLIES))
            {
                physLayer |= Constants.LayerMask.EnemyAttackablesNonDestructible;
            }

            if (buffTargetType.HasFlag(BuffTargetType.ENEMIES))
            {
                physLayer |= Constants.LayerMask.PlayerAttackablesNonDestructible;
            }
        }
        else if (isSourceEnemy)
        {
            if (buffTargetType.HasFlag(BuffTargetType.ALLIES))
            {
                physLayer |= Constants.LayerMask.PlayerAttackablesNonDestructible;
            }

            if (buffTargetType.HasFlag(BuffTargetType.ENEMIES))
            {
                physLayer |= Constants.LayerMask.EnemyAttackablesNonDestructible;
            }
        }

        // Results land in the shared PhysicsUtility.TemporaryResults buffer and must be read
        // before any other query reuses it; for Play and Spawn the sphere is centred on the
        // source.
        int numTargets = Physics.OverlapSphereNonAlloc(initialTarget.transform.value.position, aoeRadius,
            PhysicsUtility.TemporaryResults, physLayer, QueryTriggerInteraction.Collide);
        // Moving the initial target's collider past the counted range keeps the sphere pass from
        // buffing it a second time; only its first matching collider is removed.
        for (int i = 0; i < numTargets; i++)
        {
            // We do not have to differentiate between including and excluding the initial target as they are handled separately.
            if (PhysicsUtility.TemporaryResults[i].transform == initialTarget.transform.value)
            {
                // We swap the target with the end of the results then decrement.
                (PhysicsUtility.TemporaryResults[i], PhysicsUtility.TemporaryResults[numTargets - 1], PhysicsUtility.TemporaryResults[numTargets - 1], PhysicsUtility.TemporaryResults[i])
                    = (PhysicsUtility.TemporaryResults[numTargets - 1], PhysicsUtility.TemporaryResults[i], PhysicsUtility.TemporaryResults[i], PhysicsUtility.TemporaryResults[numTargets - 1]);
                numTargets--;
                break;
            }
        }

        if (additionalTargetsType == BuffAdditionalTargetsType.RANDOM_TARGETS_IN_AOE)
        {
            // Keeps the first N results in query order: 5 hits with numberOfAdditionalTargets 2
            // buff only results 0 and 1.
            numTargets = Mathf.Min(numTargets, numberOfAdditionalTargets);
        }

        for (int i = 0; i < numTargets; i++)
        {
            // Colliders with no GameEntity behind them are skipped.
            if (UnityEntitasHelper.GetSpecificEntity(PhysicsUtility.TemporaryResults[i].gameObject, out GameEntity agent))
            {
                DoCastBuff(source, agent, sourceStats);
            }
        }
    }


    private void DoCastBuff(GameEntity source, GameEntity target, CombatAgent.CombatStats sourceStats)
    {
        // An entity without a timed-buff component cannot hold buffs, so nothing happens.
        if (!target.hasTimedBuff)
        {
            return;
        }

        var buffs = target.timedBuff.list;
        // Copies are matched by behaviour reference; the deferred query runs again for Count and
        // for the loop below, before buffs changes.
        var existingBuffs = buffs.Where(i => i.behavior == buff.behavior);
        int numOfExistingBuffs = existingBuffs.Count();
        if (numOfExistingBuffs > 0)
        {
            // For a non-stacking or refresh-all behaviour, every existing copy keeps the longer of
            // its own and the new duration. For every behaviour a new copy is still added while the
            // count is below MaxStacks.
            if (!buff.behavior.stackable || (buff.behavior.stackable && buff.behavior.refreshAllDurationOnStack))
            {
                foreach (var existingBuff in existingBuffs)
                {
                    existingBuff.duration = Mathf.Max(existingBuff.duration, buff.duration);
                    if (existingBuff.behavior is IBuffRefresh bRef)
                    {
                        bRef.OnBuffRefresh(existingBuff, target);
                    }
                }

                target.timedBuff.buffRelay.Dispatch(BuffEventType.REFRESHED);
            }

            // For example, a stackable, non-refreshing behaviour with MaxStacks 3 and two copies
            // present gets a third copy; with three present, nothing changes at all.
            if (numOfExistingBuffs >= buff.behavior.MaxStacks)
            {
                return;
            }
        }

        // The start, tick and end damage stats are set after Init, so all three come from this
        // config's dmgMultiplier.
        CombatTimedBuff newBuff = AddressableSingletonScriptableObject<GenericPoolHandler>.Instance.GetObjFromPool<CombatTimedBuff>();
        newBuff.Init(buff);
        newBuff.buffStartInfo.attackStat = this.dmgMultiplier;
        newBuff.buffTickInfo.attackStat = this.dmgMultiplier;
        newBuff.buffEndInfo.attackStat = this.dmgMultiplier;
        newBuff.source = source;
        newBuff.sourceStats = sourceStats;
        // The copy is in the target's list before OnBuffStart runs and before ADDED is dispatched.
        buffs.Add(newBuff);

        if (newBuff.behavior is IBuffStart beginningBehaviour)
        {
            beginningBehaviour.OnBuffStart(newBuff, target);
        }

        target.timedBuff.buffRelay.Dispatch(BuffEventType.ADDED);
    }
}
