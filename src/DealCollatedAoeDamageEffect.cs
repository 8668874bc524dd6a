/*
 * Deals no damage itself. Each Play adds one to a per-source count keyed by this asset, creating
 * the source's dictionary on first use, and copies the multiplier into this asset's attack info.
 * GetAllegiance turns the source's side and the two targeting switches into allegiance flags.
 */
using System.Collections.Generic;
using UnityEngine;

public class DealCollatedAoeDamageEffect : EffectConfigBase, IPlayableEffect
{
    public AttackStat multiplier;
    public ProxyAttackInfo attackInfo;
    public float aoeRadius;
    public bool targetEnemies = true;
    public bool targetAllies;

    [SerializeField]
    private bool _ignoreTargetSelf;

    /// <summary>
    /// Self is always ignored unless allies are targeted; only then does the serialized setting
    /// apply.
    /// </summary>
    public bool ignoreTargetSelf => targetAllies ? _ignoreTargetSelf : true;

    public void Play(AttackEventInfo attackEventInfo)
    {
        GameEntity source = attackEventInfo.source;
        if (!source.hasCollatedAoeAttacks)
        {
            source.AddCollatedAoeAttacks(new Dictionary<DealCollatedAoeDamageEffect, int>());
        }

        var attacks = source.collatedAoeAttacks.value;
        // The copy goes into this asset's attackInfo, so every source playing it shares the latest
        // value.
        attackInfo.attackStat.Copy(multiplier);

        if (attacks.ContainsKey(this))
        {
            attacks[this] += 1;
        }
        else
        {
            attacks[this] = 1;
        }
    }

    /// <summary>
    /// For example, a player-aligned source with both switches on gets PLAYER | ENEMY; with both
    /// off the target allegiance is NONE.
    /// </summary>
    public void GetAllegiance(GameEntity source, out CombatAllegiance sourceAllegiance, out CombatAllegiance targetAllegiance)
    {
        var isSourcePlayer = source.IsPlayerAligned();
        sourceAllegiance = isSourcePlayer ? CombatAllegiance.PLAYER : CombatAllegiance.ENEMY;

        targetAllegiance = CombatAllegiance.NONE;
        if (targetEnemies)
        {
            targetAllegiance |= isSourcePlayer ? CombatAllegiance.ENEMY : CombatAllegiance.PLAYER;
        }

        if (targetAllies)
        {
            targetAllegiance |= isSourcePlayer ? CombatAllegiance.PLAYER : CombatAllegiance.ENEMY;
        }
    }
}
