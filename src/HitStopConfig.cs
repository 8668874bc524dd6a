/*
 * Applies a hit stop of the configured duration to attackers and targets after an attack, on each
 * hit, and when played.
 */
using System;
using UnityEngine;

[Serializable]
public class HitStopConfig : EffectConfigBase, IPostAttackEffect, ICombatEffect, IPlayableEffect
{
    public float duration;

    #region Effects
    public void ProcessPostAttackEffect(CombatContext context, AttackEventInfo attack)
    {
        // A missed or ranged attack leaves the attacker unstopped; otherwise its source or proxy
        // is stopped.
        if (attack.targetsHit == 0)
        {
            return;
        }
        else
        {
            if (attack.attackInfo.eventRangeType == RangeType.RANGED)
            {
                return;
            }
            attack.GetSourceOrProxy().ReplaceHitStop(duration);
        }
    }

    public void ProcessCombatEffect(CombatContext context, GameEntity source, GameEntity target, CombatLog combatLog)
    {
        target.ReplaceHitStop(duration);

        GameEntity src = combatLog.attackEventInfo.GetSourceOrProxy();

        // A source already in hit stop keeps its current stop, while the target's stop is replaced
        // on every hit.
        if (src == null || src.hasHitStop)
        {
            return;
        }

        src.ReplaceHitStop(duration);
    }

    public void Play(AttackEventInfo attackEventInfo)
    {
        attackEventInfo.source.ReplaceHitStop(duration);
    }
    #endregion
}
