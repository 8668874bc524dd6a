/*
 * Heals the attack's source when played, by an attack stat, a fixed amount or a fraction of its
 * maximum health, as healEffectType selects.
 */
using UnityEngine;

public class HealSelfEffect : EffectConfigBase, IPlayableEffect
{
    public HealEffectCalcType healEffectType;

    public AttackStat attackStat;
    public int fixedValue;
    public float maxHpRatio;

    public bool IsAttackStatType => healEffectType == HealEffectCalcType.ATTACK_STAT;
    public bool IsFlatValueType => healEffectType == HealEffectCalcType.FLAT_VALUE;
    public bool IsMaxHpPercentageType => healEffectType == HealEffectCalcType.MAX_HEALTH_PERCENTAGE;

    public void Play(AttackEventInfo attackEventInfo)
    {
        Heal(attackEventInfo.source);
    }

    private void Heal(GameEntity e)
    {
        int healAmount = 0;
        switch (healEffectType)
        {
            case HealEffectCalcType.ATTACK_STAT:
                CombatHelper.CombatSelfHeal(e, attackStat);
                // Uses the attack-stat overload and returns, skipping the integer heal below.
                return;
            case HealEffectCalcType.FLAT_VALUE:
                healAmount = fixedValue;
                break;
            case HealEffectCalcType.MAX_HEALTH_PERCENTAGE:
                // Rounded up: max health 95 with ratio 0.1 gives 9.5, so 10.
                healAmount = Mathf.CeilToInt(e.combatAgent.value.health.maxValue * maxHpRatio);
                break;
        }

        // A calc type not handled above arrives here with 0.
        CombatHelper.CombatSelfHeal(e, healAmount);
    }
}
