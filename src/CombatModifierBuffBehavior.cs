/*
 * On start this adds percentageEffectiveness to one ability parameter in the target's combat-agent
 * modifiers. On end it removes the same value. The buff's VFX is attached and detached alongside.
 */
using System.Collections.Generic;
using UnityEngine;

[HideBuffStart]
[HideBuffEnd]
[BuffHasPercentageParam]
[BuffHasVfx]
public class CombatModifierBuffBehavior : BuffBehavior, IBuffStart, IBuffEnd
{
    public AbilityParameterType abilityParameterType;

    public void OnBuffStart(CombatTimedBuff buff, GameEntity target)
    {
        if (target.hasCombatAgent)
        {
            target.combatAgent.value.modifiers.Add(abilityParameterType, buff.percentageEffectiveness);
        }

        AttachBuffVfx(buff, target);
    }

    public void OnBuffEnd(CombatTimedBuff buff, GameEntity target)
    {
        if (target.hasCombatAgent)
        {
            // A target without a combat agent gets no change at either start or end, so the add
            // and the remove stay paired.
            target.combatAgent.value.modifiers.Remove(abilityParameterType, buff.percentageEffectiveness);
        }

        DetachBuffVfx(buff, target);
    }
}
