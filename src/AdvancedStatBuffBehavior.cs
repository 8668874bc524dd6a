/*
 * Buff behavior that adds the buff's percentageEffectiveness as a modifier to one advanced stat
 * when the buff starts and removes the same amount when it ends. It also attaches and detaches the
 * buff's VFX through the base helpers.
 */
using UnityEngine;

[HideBuffStart]
[HideBuffEnd]
[BuffHasPercentageParam]
[BuffHasVfx]
public class AdvancedStatBuffBehavior : BuffBehavior, IBuffStart, IBuffEnd
{
    public AdvancedStatType statType;
    public virtual void OnBuffStart(CombatTimedBuff buff, GameEntity target)
    {
        if (target.hasAdvancedStatModifiers)
        {
            target.advancedStatModifiers.value.AddModifier(statType, buff.percentageEffectiveness);
        }

        AttachBuffVfx(buff, target);
    }

    public virtual void OnBuffEnd(CombatTimedBuff buff, GameEntity target)
    {   
        if (target.hasAdvancedStatModifiers)
        {
            // This removes exactly the value that was added at start, so percentageEffectiveness
            // must not change while the buff is active.
            target.advancedStatModifiers.value.RemoveModifier(statType, buff.percentageEffectiveness);
        }

        DetachBuffVfx(buff, target);
    }
}
