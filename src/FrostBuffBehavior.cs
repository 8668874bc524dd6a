/*
 * Frost buff that tints the target, shortens the duration by ice resistance and applies a -50
 * overall speed adjustment; on end it undoes the tint and the adjustment. After each change it
 * retimes the target transform's playing tweens to the entity's new speed modifier, so running
 * movement slows and then recovers.
 */
using DG.Tweening;
using System.Collections.Generic;
using UnityEngine;

[HideBuffStart]
[HideBuffEnd]
public class FrostBuffBehavior : BuffBehavior, IBuffStart, IBuffEnd
{
    public Color frostTintColor;

    /// <summary>
    /// Reused buffer for tween lookups, shared across every target this asset handles.
    /// </summary>
    private List<Tween> tmpTweens = new List<Tween>(4);

    public void OnBuffStart(CombatTimedBuff buff, GameEntity target)
    {
        GameplayHelper.ApplyBuffTintToTarget(target, frostTintColor);

        // Apply the ice resistance
        if (target.hasAdvancedStatModifiers)
        {
            int mod = target.advancedStatModifiers.value.GetModifier(AdvancedStatType.ICE_RESISTANCE_PERCENTAGE);
            // The duration is scaled by the unresisted share. With 20% ice resistance, a 5 s
            // freeze becomes 5 * 80 / 100 = 4 s.
            buff.duration *= ((float)(100 - mod)) / 100;
        }

        if (target.hasAdvancedStatModifiers)
            target.advancedStatModifiers.value.AddModifier(AdvancedStatType.OVERALLSPEED_PERCENTAGE_ADJUSTMENT, -50);        


        UpdateTargetTweens(target);
    }

    public void OnBuffEnd(CombatTimedBuff buff, GameEntity target)
    {
        GameplayHelper.RemoveBuffTintFromTarget(target, frostTintColor);

        if (target.hasAdvancedStatModifiers)
            target.advancedStatModifiers.value.RemoveModifier(AdvancedStatType.OVERALLSPEED_PERCENTAGE_ADJUSTMENT, -50);

        UpdateTargetTweens(target);
    }

    private void UpdateTargetTweens(GameEntity target)
    {
        // Fills the buffer with the tweens on the target's transform that are playing.
        DOTween.TweensByTarget(target.transform.value, true, tmpTweens);

        var mod = GameplayHelper.GetEntitySpeedModifier(target);

        foreach (var t in tmpTweens)
        {
            t.DOTimeScale(mod, 0);
        }
    }
}
