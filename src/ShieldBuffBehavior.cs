/*
 * Advanced-stat buff that also adds one COSMETIC_SHIELD_STACKS modifier to the combat agent's
 * stats per active shield. Unlike the base class, it requires the target to have a combat agent.
 */
using UnityEngine;

public class ShieldBuffBehavior : AdvancedStatBuffBehavior
{
    public override void OnBuffStart(CombatTimedBuff buff, GameEntity target)
    {
        base.OnBuffStart(buff, target);
        target.combatAgent.value.advancedStats.AddModifier(AdvancedStatType.COSMETIC_SHIELD_STACKS, 1);
    }

    public override void OnBuffEnd(CombatTimedBuff buff, GameEntity target)
    {
        base.OnBuffEnd(buff, target);
        target.combatAgent.value.advancedStats.RemoveModifier(AdvancedStatType.COSMETIC_SHIELD_STACKS, 1);
    }
}
