/*
 * Heals the attacker by a percentage of a successful hit's damage, adding any lifesteal modifier
 * the source carries.
 */
using UnityEngine;

public class LifestealEffect : EffectConfigBase, ICombatEffect
{
    public int lifestealPercentage;

    public void ProcessCombatEffect(CombatContext context, GameEntity source, GameEntity target, CombatLog combatLog)
    {
        var percentage = lifestealPercentage;
        if (source.hasAdvancedStatModifiers)
        {
            // extra lifesteal from modifier;
            percentage += source.advancedStatModifiers.value.GetModifier(AdvancedStatType.LIFESTEAL_PERCENTAGE_OF_DAMAGE);
        }
        // With a base of 10 and a modifier of 5, a successful hit applies 15, and an unsuccessful
        // one applies nothing.
        if (combatLog.IsSuccessfulAttack())
        {
            CombatHitPostAttackHandler.ApplyLifesteal(combatLog, source, percentage);
        }
    }
}
